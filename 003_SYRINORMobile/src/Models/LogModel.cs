/*
 * Records one log entry: the class, method, message, an optional object, a success flag and the
 * local time it was created.
 */
using System;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Models
{
    public class LogModel
    {
        public bool IsSuccess { get; set; }
        public string Class { get; set; }
        public string Method { get; set; }
        public string Message { get; set; }
        public Object Object { get; set; }
        /// <summary>
        /// Read-only, so the timestamp is fixed when the entry is built.
        /// </summary>
        public string DateTime { get; }
        public LogModel(string _class, string method, string message, Object obj = null, bool issuccess = false)
        {
            Class = _class;
            Method = method;
            Message = message;
            IsSuccess = issuccess;
            if (obj != null)
            {
                Object = obj;
            }
            // The timestamp format has no year or seconds, only month, day, hour and minute.
            DateTime = System.DateTime.Now.ToString("MM-dd HH:mm");
        }
    }
}
