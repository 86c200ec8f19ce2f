/*
 * Audited template that picks an integration plugin and query by id; SplitQueryId and MappingXMLId
 * are nullable, so a template may set neither. Id aliases IntegrationTemplateId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Integration
{
    public class IntegrationTemplate : ModelAuditBase<int>
    {
        public override int Id
        {
            get { return IntegrationTemplateId; }
            set { IntegrationTemplateId = value; }
        }

        public int IntegrationTemplateId { get; set; }
        public string IntegrationTemplateName { get; set; }
        public int IntegrationPluginId { get; set; }
        public int IntegrationQueryId { get; set; }
        public int? SplitQueryId { get; set; }
        public int? MappingXMLId { get; set; }
    }
}
