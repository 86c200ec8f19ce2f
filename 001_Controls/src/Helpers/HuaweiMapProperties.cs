/*
 * Holds one fixed style string for a map: an array of seven entries, each pairing a map feature
 * with a geometry option and a white paint color.
 */
namespace Controls.Helpers
{
    public static class HuaweiMapProperties
    {
        /// <summary>
        /// The first five entries fill road kinds and the last two stroke landcover kinds; names
        /// and values are single-quoted, which strict JSON does not allow, so whatever reads this
        /// must accept that form.
        /// </summary>
        public static string MapProperties = @"
        [
            {
            'mapFeature': 'road.highway',
            'options': 'geometry.fill',
            'paint': {
                'color': '#ffffff'
                }
            },
            {
            'mapFeature': 'road.province',
            'options': 'geometry.fill',
            'paint': {
                'color': '#ffffff'
                }
            },
            {
            'mapFeature': 'road.city-arterial',
            'options': 'geometry.fill',
            'paint': {
                'color': '#ffffff'
                }
            },
            {
            'mapFeature': 'road.minor-road',
            'options': 'geometry.fill',
            'paint': {
                'color': '#ffffff'
                }
            },
            {
            'mapFeature': 'road.national',
            'options': 'geometry.fill',
            'paint': {
                'color': '#ffffff'
                }
            },
            {
            'mapFeature': 'landcover.human-made',
            'options': 'geometry.stroke',
            'paint': {
                'color': '#ffffff'
                }
            },
            {
            'mapFeature': 'landcover.business',
            'options': 'geometry.stroke',
            'paint': {
                'color': '#ffffff'
                }
            }
        ]";
    }
}
