/*
 * Recurring frequency id and its name; the overridden Id forwards every get and set to
 * RecurringFrequencyId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RecurringFrequency : ModelBase<int>
    {
        public override int Id
        {
            get { return RecurringFrequencyId; }
            set { RecurringFrequencyId = value; }
        }

        public int RecurringFrequencyId { get; set; }
        public string RecurringFrequencyName { get; set; }
    }
}
