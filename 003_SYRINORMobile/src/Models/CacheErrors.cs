/*
 * Wraps a list of LogModel entries; both constructors leave ErrorLogs non-null.
 */
using System.Collections.Generic;

namespace SYRINOR.Mobile.Models
{
    public class CacheErrors
    {
        public CacheErrors()
        {
            ErrorLogs = new List<LogModel>();
        }
        /// <summary>
        /// A passed list is kept by reference; null gives a new empty list.
        /// </summary>
        public CacheErrors(List<LogModel> errorLogs = null)
        {
            if (errorLogs != null)
                ErrorLogs = errorLogs;
            else ErrorLogs = new List<LogModel>();
        }

        public List<LogModel> ErrorLogs { get; set; }
    }
}
