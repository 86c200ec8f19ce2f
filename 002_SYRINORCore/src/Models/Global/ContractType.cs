/*
 * Contract type id paired with a name; setting Id sets ContractTypeId and reading Id returns it.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ContractType : ModelBase<int>
    {
        public override int Id
        {
            get { return ContractTypeId; }
            set { ContractTypeId = value; }
        }

        public int ContractTypeId { get; set; }
        public string ContractTypeName { get; set; }
    }
}
