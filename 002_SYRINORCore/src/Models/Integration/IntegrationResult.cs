/*
 * Holds a result payload string for one integration, linked by IntegrationId; Id aliases the long
 * IntegrationResultId key.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Integration
{
    public class IntegrationResult : ModelBase<long>
    {
        public override long Id
        {
            get { return IntegrationResultId; }
            set { IntegrationResultId = value; }
        }

        public long IntegrationResultId { get; set; }
        public long IntegrationId { get; set; }
        public string Data { get; set; }
    }
}
