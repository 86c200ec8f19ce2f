using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class ScheduleViewModel

    /// <summary>
    /// Schedule View Model.
    /// </summary>
    public class ScheduleViewModel
    {
        #region Public Properties

        /// <summary>
        /// Schedule.
        /// </summary>
        public Schedule Schedule { get; set; }

        /// <summary>
        /// List of Days.
        /// </summary>
        public IEnumerable<Day> DayList { get; set; }

        /// <summary>
        /// List of Recurrences.
        /// </summary>
        public IEnumerable<Recurrence> RecurrenceList { get; set; }

        #endregion
    }

    #endregion
}
