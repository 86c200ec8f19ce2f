/*
 * Carries an XML mapping's id and name and maps them to a SearchResult that opens the XML mapping
 * setup form.
 */
namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class XmlMappingDocument
    {
        public long RecordId { get; set; }
        public string MappingXMLName { get; set; }

        /// <summary>
        /// Only the title, path and key carry data; all four info slots, including the date slot
        /// Info04, are empty strings because this document has no timestamp.
        /// </summary>
        public SearchResult ToSearchResult()
        {
            return new SearchResult
            {
                CategoryResultName = this.MappingXMLName,
                CategoryResultPath = string.Format("/setup/xml-mapping/form?id={0}", this.RecordId),
                ResultKey = this.RecordId,
                Info01 = string.Empty,
                Info02 = string.Empty,
                Info03 = string.Empty,
                Info04 = string.Empty,
                Indicator = "1"
            };
        }
    }
}
