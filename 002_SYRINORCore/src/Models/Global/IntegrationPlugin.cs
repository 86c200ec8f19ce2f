/*
 * Integration plugin id, name and description, plus an IntegrationManagerId that is nullable, so a
 * plugin can have no manager; Id aliases IntegrationPluginId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class IntegrationPlugin : ModelBase<int>
    {
        public override int Id
        {
            get { return IntegrationPluginId; }
            set { IntegrationPluginId = value; }
        }

        public int IntegrationPluginId { get; set; }
        public string IntegrationPluginName { get; set; }
        public string Description { get; set; }
        public int? IntegrationManagerId { get; set; }
    }
}
