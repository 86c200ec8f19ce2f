using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    /// <summary>
    /// Link from one activity of a process to the next.
    /// </summary>
    public class ActivityLink : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return ActivityLinkId; }
            set { ActivityLinkId = value; }
        }
        public int ActivityLinkId { get; set; }
        #endregion
    }
}
