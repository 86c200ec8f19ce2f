/*
 * Holds a payload string for one integration, linked by IntegrationId; Id aliases the long
 * IntegrationDataId key.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Integration
{
    public class IntegrationData : ModelBase<long>
    {
        public override long Id
        {
            get { return IntegrationDataId; }
            set { IntegrationDataId = value; }
        }

        public long IntegrationDataId { get; set; }
        public long IntegrationId { get; set; }
        public string Data { get; set; }
    }
}
