/*
 * Recurrence id and name, where Id is an alias that reads and writes RecurrenceId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class Recurrence : ModelBase<int>
    {
        public override int Id
        {
            get { return RecurrenceId; }
            set { RecurrenceId = value; }
        }

        public int RecurrenceId { get; set; }
        public string RecurrenceName { get; set; }
    }
}
