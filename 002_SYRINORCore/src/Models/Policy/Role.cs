/*
 * Role that admits a user either by user id listed in Subjects or by a role claim matching
 * IdentityRoles; Evaluate checks the two in that order.
 */
using SYRINOR.Core.GuardClauses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace SYRINOR.Core.Models.Policy
{
    public class Role 
    {
        public Role()
        {
        }

        public Role(string name, List<string> subjects)
        {
            Name = name;
            Subjects = subjects;
        }

        public string Name { get; set; }

        public List<string> Subjects { get; set; } = new List<string>();

        public List<string> IdentityRoles { get; set; } = new List<string>();

        public bool Evaluate(ClaimsPrincipal user)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));

            // The first NameIdentifier claim value is looked up in Subjects; a missing, empty or
            // blank value skips this test instead of matching.
            var userIdClaim = user.FindFirst(ClaimTypes.NameIdentifier)?.Value;

            if (!string.IsNullOrWhiteSpace(userIdClaim))
                if (Subjects.Contains(userIdClaim)) return true;

            // Only claims whose type is exactly "role" are read; e.g. claims [ops] with
            // IdentityRoles [ops, audit] return true, and neither match returns false.
            var roles = from claim in user.FindAll("role")
                        select claim.Value;

            if (roles.Any())
                if (IdentityRoles.Any(x => roles.Contains(x))) return true;

            return false;
        }
    }
}
