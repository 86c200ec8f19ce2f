/*
 * Saves an integration template by name with plugin, query and mapping XML ids; the split query id
 * alone may be null.
 */
namespace SYRINOR.Core.DTO
{
    public class IntegrationTemplateSaveRequest
    {
        public int IntegrationTemplateId { get; set; }
        public string IntegrationTemplateName { get; set; }
        public int IntegrationPluginId { get; set; }
        public int IntegrationQueryId { get; set; }
        public int? SplitQueryId { get; set; }
        public int MappingXmlId { get; set; }
    }
}
