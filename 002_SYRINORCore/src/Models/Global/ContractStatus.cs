/*
 * Contract status id and its display name; Id is an alias that reads and writes ContractStatusId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ContractStatus : ModelBase<int>
    {
        public override int Id
        {
            get { return ContractStatusId; }
            set { ContractStatusId = value; }
        }

        public int ContractStatusId { get; set; }
        public string ContractStatusName { get; set; }
    }
}
