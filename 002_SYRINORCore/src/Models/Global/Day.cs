/*
 * Day id and name plus an IsWeekDay flag; the overridden Id forwards to DayId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class Day : ModelBase<int>
    {
        public override int Id
        {
            get { return DayId; }
            set { DayId = value; }
        }

        public int DayId { get; set; }
        public string DayName { get; set; }
        public bool IsWeekDay { get; set; }
    }
}
