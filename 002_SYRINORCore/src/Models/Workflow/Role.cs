/*
 * Holds a role's name and description under RoleId, which the Id override shares. Other rows refer
 * to a role by its int role id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class Role : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return RoleId; }
            set { RoleId = value; }
        }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public string RoleDescription { get; set; }
        #endregion
    }
}
