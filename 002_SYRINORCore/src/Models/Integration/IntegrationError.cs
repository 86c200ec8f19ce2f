/*
 * Audited record of one error message and its stack trace text, tied to an integration by
 * IntegrationId; Id aliases IntegrationErrorId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Integration
{
    public class IntegrationError : ModelAuditBase<long>
    {
        public override long Id
        {
            get { return IntegrationErrorId; }
            set { IntegrationErrorId = value; }
        }

        public long IntegrationErrorId { get; set; }
        public long IntegrationId { get; set; }
        public string Error { get; set; }
        public string StackTrace { get; set; }
    }
}
