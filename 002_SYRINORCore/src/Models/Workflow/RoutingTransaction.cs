/*
 * Joins a routing to one further transaction, one row per pair, and navigates to that Transaction.
 * RoutingTransactionId backs the base Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingTransaction : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingTransactionId; }
            set { RoutingTransactionId = value; }
        }
        public long RoutingTransactionId { get; set; }
        public long RoutingId { get; set; }
        public long TransactionId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Transaction Transaction { get; set; }
        #endregion
    }
}
