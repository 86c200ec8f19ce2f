/*
 * Flat pair naming a permission and a role that carries it.
 */
namespace SYRINOR.Core.Models.Policy
{
    public class UserPermission
    {
        public string PermissionName { get; set; }
        public string RoleName { get; set; }
    }
}
