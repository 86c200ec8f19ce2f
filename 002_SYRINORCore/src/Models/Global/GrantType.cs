/*
 * Grant type id and name, with the overridden Id forwarding to GrantTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class GrantType : ModelBase<int>
    {
        public override int Id
        {
            get { return GrantTypeId; }
            set { GrantTypeId = value; }
        }

        public int GrantTypeId { get; set; }
        public string GrantTypeName { get; set; }
    }
}
