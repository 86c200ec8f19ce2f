/*
 * Wraps an untyped list of log entries in one settable property.
 */
using System.Collections.Generic;

namespace SYRINOR.Mobile.Models
{
    public class DeviceLog
    {
        public List<object> LogList { get; set; }
    }
}
