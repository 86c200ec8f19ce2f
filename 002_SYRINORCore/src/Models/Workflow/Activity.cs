/*
 * Workflow activity entity with a name, keyed by ActivityId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    /// <summary>
    /// Step of a process.
    /// </summary>
    public class Activity : ModelAuditBase<int>
    {
        #region Table Properties
        /// <summary>
        /// Id maps straight onto ActivityId, so the generic base key and the named key are one
        /// value.
        /// </summary>
        public override int Id
        {
            get { return ActivityId; }
            set { ActivityId = value; }
        }
        public int ActivityId { get; set; }
        public string ActivityName { get; set; }
        #endregion
    }
}
