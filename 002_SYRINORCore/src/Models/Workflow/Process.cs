/*
 * Defines a workflow process with a name, a description and flags for being active, showing system
 * activities, applying the org level in time management and hiding from the new list. Id maps to
 * ProcessId. Its steps are Activities joined by ActivityLinks, and SourceId and OrgStructureId tie
 * it to a Source and an OrgStructure.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class Process : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return ProcessId; }
            set { ProcessId = value; }
        }

        public int ProcessId { get; set; }
        public string ProcessName { get; set; }
        public string ProcessDescription { get; set; }
        public bool IsActive { get; set; }
        public bool ShowSystemActivities { get; set; }
        public bool ApplyOrgLevelInTimeManagement { get; set; }
        public bool HideFromNewList { get; set; }
        public int SourceId { get; set; }
        public int OrgStructureId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Source Source { get; set; }
        public virtual IEnumerable<Activity> Activities { get; set; }
        public virtual IEnumerable<ActivityLink> ActivityLinks { get; set; }
        public virtual OrgStructure OrgStructure { get; set; }
        #endregion
    }
}
