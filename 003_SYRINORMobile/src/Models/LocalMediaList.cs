/*
 * Holds local media files keyed by their integer id; the map starts empty.
 */
using System.Collections.Generic;

namespace SYRINOR.Mobile.Models
{
    public class LocalMediaList
    {
        public LocalMediaList()
        {
            MediaList = new Dictionary<int, LocalMedia>();
        }
        public Dictionary<int, LocalMedia> MediaList { get; set; }
    }
}
