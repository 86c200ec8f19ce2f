/*
 * Keeps a separate copy of a transaction view model, along with a map of image ids.
 */
using SYRINOR.Core.ViewModels;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Models
{
    public class ImageExtraction
    {
        public TransactionViewModel TransactionViewModel { get; set; }
        public string ViewModelJson { get; set; }
        public Dictionary<string,string> ImageIds { get; set; }
        public ImageExtraction(TransactionViewModel transactionViewModel)
        {
            // The JSON round trip makes a deep copy, so later changes to the copy don't reach the
            // caller's object. Only members Newtonsoft serialises are carried over.
            TransactionViewModel = JsonConvert.DeserializeObject<TransactionViewModel>(JsonConvert.SerializeObject(transactionViewModel));
            ImageIds = new Dictionary<string, string>();
        }
    }
}
