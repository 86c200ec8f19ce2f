/*
 * Entity for an action offered at a workflow activity, keyed by ActivityActionId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    /// <summary>
    /// Action offered at an activity.
    /// </summary>
    public class ActivityAction : ModelAuditBase<int>
    {
        #region Table Properties
        /// <summary>
        /// Id reads and writes ActivityActionId, so code on the base class and code on the named
        /// key see the same number.
        /// </summary>
        public override int Id
        {
            get { return ActivityActionId; }
            set { ActivityActionId = value; }
        }
        public int ActivityActionId { get; set; }
        #endregion
    }
}
