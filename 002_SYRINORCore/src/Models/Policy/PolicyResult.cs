/*
 * Result shape holding a user id, a tenant id and sequences of role names and permission names.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Policy
{
    public class PolicyResult
    {
        public int UserId { get; set; }
        public int TenantId { get; set; }
        public IEnumerable<string> Roles { get; set; }
        public IEnumerable<string> Permissions { get; set; }
    }
}
