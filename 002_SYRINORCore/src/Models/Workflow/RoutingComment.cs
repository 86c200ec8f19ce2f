/*
 * Holds the comment text for one routing history entry, found through RoutingHistoryId.
 * RoutingHistory reaches it as its single RoutingComment.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class RoutingComment : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return RoutingCommentId; }
            set { RoutingCommentId = value; }
        }
        public long RoutingCommentId { get; set; }
        public long RoutingHistoryId { get; set; }
        public string Comment { get; set; }
        #endregion
    }
}
