/*
 * One holiday with a name, a description and a DateTime; Id reads and writes HolidayId.
 */
using SYRINOR.Core.Common;
using System;

namespace SYRINOR.Core.Models
{
    public class Holiday : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return HolidayId;
            }
            set {
                HolidayId = value;
            }
        }

        public int HolidayId { get; set; }
        public string HolidayName { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue when it is never set.
        /// </summary>
        public DateTime Date { get; set; }
        public string Description { get; set; }
    }
}
