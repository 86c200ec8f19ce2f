using Newtonsoft.Json;

namespace SYRINOR.Core.DTO.Elasticsearch
{
    /// <summary>
    /// One site id in a search document's site list.
    /// </summary>
    public class ElasticsearchSites
    {
        [JsonProperty("SiteId")]
        public int SiteId { get; set; }
    }
}
