/*
 * Client authentication type id and name; Id is overridden to read and write
 * ClientAuthenticationTypeId, keeping one stored value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ClientAuthenticationType : ModelBase<int>
    {
        public override int Id
        {
            get { return ClientAuthenticationTypeId; }
            set { ClientAuthenticationTypeId = value; }
        }

        public int ClientAuthenticationTypeId { get; set; }
        public string ClientAuthenticationTypeName { get; set; }
    }
}
