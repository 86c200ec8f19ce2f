/*
 * Joins an app to a role by id; Id reads and writes AppRoleId, so both stay equal.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppRole : ModelBase<int>
    {
        public override int Id { get => AppRoleId; set => AppRoleId = value; }

        public int AppRoleId { get; set; }

        public int AppId { get; set; }

        public int RoleId { get; set; }
    }
}
