/*
 * Places a role at one node of an org structure tree. ParentNodeId points to the parent node, and
 * ChildNodes holds the nodes beneath it. Id maps to OrgNodeId.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Workflow
{
    public class OrgNode : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return OrgNodeId; }
            set { OrgNodeId = value; }
        }
        public int OrgNodeId { get; set; }
        /// <summary>
        /// ParentNodeId is a non-nullable int, so a root node must still hold some number rather
        /// than null.
        /// </summary>
        public int ParentNodeId { get; set; }
        public int OrgStructureId { get; set; }
        public int RoleId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual IEnumerable<OrgNode> ChildNodes { get; set; }
        #endregion
    }
}
