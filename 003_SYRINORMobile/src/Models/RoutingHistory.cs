/*
 * One entry of a transaction's routing history: activity, user, role, action, comment, device,
 * signature, timestamp, attachment count and urgency.
 */
using System;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Models
{
    public class RoutingHistory
    {


        public long RoutingHistoryId { get; set; }
        public string Activity { get; set; }
        public int UrgencyIndicator { get; set; }
        public string User { get; set; }
        public string Role { get; set; }
        public string Action { get; set; }
        public string Comment { get; set; }
        public string Device { get; set; }
        public string Signature { get; set; }
        public DateTime WhenUpdated { get; set; }
        /// <summary>
        /// DateString and UrgencyColor are stored separately from WhenUpdated and UrgencyIndicator;
        /// nothing here keeps them in step.
        /// </summary>
        public string DateString { get; set; }
        public int HasAttachment { get; set; }
        public Color UrgencyColor { get; set; }


    }
}
