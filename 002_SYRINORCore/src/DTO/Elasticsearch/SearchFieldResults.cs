/*
 * Groups up to five name/value search-field pairs with the routing and transaction ids they belong
 * to; it has no behaviour of its own.
 */
namespace SYRINOR.Core.DTO.Elasticsearch
{
    public class SearchFieldResults
    {

        /// <summary>
        /// These two ids identify the routed transaction that the field values describe.
        /// </summary>
        public long RoutingId { get; set; }
        public long TransactionId { get; set; }

        /// <summary>
        /// Slot N's value pairs with SearchFieldNName; the two sets must stay aligned by number.
        /// </summary>
        public string SearchField1Value { get; set; }
        public string SearchField2Value { get; set; }
        public string SearchField3Value { get; set; }
        public string SearchField4Value { get; set; }
        public string SearchField5Value { get; set; }
        public string SearchField1Name { get; set; }
        public string SearchField2Name { get; set; }
        public string SearchField3Name { get; set; }
        public string SearchField4Name { get; set; }
        public string SearchField5Name { get; set; }

    }
}
