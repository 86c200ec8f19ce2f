/*
 * Contract timing id and name, where the overridden Id forwards both get and set to
 * ContractTimingId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ContractTiming : ModelBase<int>
    {
        public override int Id
        {
            get { return ContractTimingId; }
            set { ContractTimingId = value; }
        }

        public int ContractTimingId { get; set; }
        public string ContractTimingName { get; set; }
    }
}
