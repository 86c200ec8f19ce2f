/*
 * Integration status id and name; the overridden Id reads and writes IntegrationStatusId, so the
 * two never differ.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class IntegrationStatus : ModelBase<int>
    {
        public override int Id
        {
            get { return IntegrationStatusId; }
            set { IntegrationStatusId = value; }
        }

        public int IntegrationStatusId { get; set; }
        public string IntegrationStatusName { get; set; }
    }
}
