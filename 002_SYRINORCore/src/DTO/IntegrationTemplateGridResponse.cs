/*
 * Adds display names of the plugin, query, split query and mapping XML to an integration template
 * for grid rows.
 */
using SYRINOR.Core.Models.Integration;

namespace SYRINOR.Core.DTO
{
    public class IntegrationTemplateGridResponse : IntegrationTemplate
    {
        public string IntegrationPluginName { get; set; }
        public string IntegrationQueryName { get; set; }
        public string SplitQueryName { get; set; }
        public string MappingXMLName { get; set; }
    }
}
