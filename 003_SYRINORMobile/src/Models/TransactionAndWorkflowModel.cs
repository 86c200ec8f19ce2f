/*
 * Row model for one transaction in a workflow, holding its ids, names, dates, urgency and optional
 * JSON data. SetModel prepares a filled instance for display. It converts LitJson data into a
 * Newtonsoft JObject, passes each name field through ValueHelper.StringCutter and fills the date
 * string fields from ValueHelper.DateToString.
 */
using System;
using SYRINOR.Mobile.Helpers;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Models
{
    public class TransactionAndWorkflowModel
    {
        public long ProcessId { get; set; }

        public long RoutingId { get; set; }

        public long FormId { get; set; }

        public long TransactionId { get; set; }

        public string ProcessName { get; set; }

        public string ProcessDescription { get; set; }

        public string FormName { get; set; }

        public string TransactionName { get; set; }
        
        public string TransactionTypeName { get; set; }
        
        public string TransactionStatusName { get; set; }
        
        public string ActivityName { get; set; }
        
        public string DocumentNumber { get; set; }
        
        public int UrgencyIndicator { get; set; }

        /// <summary>
        /// Urgency values 2 and 3 each have their own colour. Every other value, including 0 and 1,
        /// falls back to the last colour.
        /// </summary>
        public Color UrgencyColor
        {
            get
            {
                if (UrgencyIndicator == 2)
                {
                    return Color.FromHex("#DB7312");
                }

                if (UrgencyIndicator == 3)
                {
                    return Color.FromHex("#A02D2D");
                }
                
                return Color.FromHex("#408B33");
            }
        }
        
        public DateTime DocumentDate { get; set; }
        
        public DateTime WhenUpdated { get; set; }
        
        public Uri Link { get; set; }
        public string DocumentDateString { get; set; }
        public string WhenUpdatedString { get; set; }
        public JObject JsonData { get; set; }

        public void SetModel(LitJson.JsonData jsonData = null)
        {
            try
            {
                if (jsonData != null)
                {
                    // Conversion goes through a JSON string round trip. A parse failure is logged
                    // and JsonData keeps its previous value; a null argument also leaves it
                    // unchanged.
                    JsonData = JObject.Parse(jsonData.ToJson());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
            
            // These lines run on every call, so calling SetModel twice passes the names through
            // StringCutter twice.
            ProcessName = ValueHelper.StringCutter(ProcessName);
            ProcessDescription = ValueHelper.StringCutter(ProcessDescription);
            FormName = ValueHelper.StringCutter(FormName);
            TransactionName = ValueHelper.StringCutter(TransactionName);
            TransactionTypeName = ValueHelper.StringCutter(TransactionTypeName);
            TransactionStatusName = ValueHelper.StringCutter(TransactionStatusName);
            ActivityName = ValueHelper.StringCutter(ActivityName);
            DocumentDateString =  ValueHelper.DateToString(DocumentDate);
            WhenUpdatedString =  ValueHelper.DateToString(WhenUpdated);
        }
        
    }
}
