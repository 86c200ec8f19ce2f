/*
 * Link row pairing an AppId with an IntegrationTemplateId; the inherited Id property is another
 * name for AppIntegrationTemplateId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppIntegrationTemplate : ModelBase<int>
    {
        public override int Id { get => AppIntegrationTemplateId; set => AppIntegrationTemplateId = value; }

        public int AppIntegrationTemplateId { get; set; }

        public int AppId { get; set; }

        public int IntegrationTemplateId { get; set; }
    }
}
