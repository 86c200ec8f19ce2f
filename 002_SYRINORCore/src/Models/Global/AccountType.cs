/*
 * Pairs an account type id with its name; the overridden Id reads and writes AccountTypeId, so the
 * two never differ.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class AccountType : ModelBase<int>
    {
        public override int Id
        {
            get { return AccountTypeId; }
            set { AccountTypeId = value; }
        }

        public int AccountTypeId { get; set; }
        public string AccountTypeName { get; set; }
    }
}
