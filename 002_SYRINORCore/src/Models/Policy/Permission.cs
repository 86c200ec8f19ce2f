/*
 * Named permission granted to a list of role names, tested against a caller's role names through
 * Evaluate.
 */
using SYRINOR.Core.GuardClauses;
using System.Collections.Generic;
using System.Linq;
namespace SYRINOR.Core.Models.Policy
{
    public class Permission
    {
        public Permission()
        {
        }



        /// <summary>
        /// The given list becomes Roles itself, replacing the empty default list rather than being
        /// copied.
        /// </summary>
        public Permission(string permission, List<string> roles)
        {
            Name = permission;
            this.Roles = roles;
        }

        public string Name { get; set; }


        public List<string> Roles { get; set; } = new List<string>();

        /// <summary>
        /// True when any of this permission's Roles appears in roles, e.g. Roles [Admin, Editor]
        /// with roles [Editor] gives true; an empty Roles list always gives false.
        /// </summary>
        public bool Evaluate(IEnumerable<string> roles)
        {

            Guard.Against.Null(roles, nameof(roles));
            return this.Roles.Any(role => roles.Contains(role));
        }
    }
}
