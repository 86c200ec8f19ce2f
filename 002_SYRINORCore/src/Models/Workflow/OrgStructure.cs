/*
 * Names an org structure. Its nodes are listed flat in OrgNodes, and RootNode is the top of the
 * tree, from which ChildNodes lead downward. Id maps to OrgStructureId.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Workflow
{
    public class OrgStructure : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return OrgStructureId; }
            set { OrgStructureId = value; }
        }
        public int OrgStructureId { get; set; }
        public string OrgStructureName { get; set; }
        #endregion

        #region Navigation Properties
        public virtual OrgNode RootNode { get; set; }
        public virtual IEnumerable<OrgNode> OrgNodes { get; set; }
        #endregion
    }
}
