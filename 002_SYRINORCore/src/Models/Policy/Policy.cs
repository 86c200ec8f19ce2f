/*
 * Container pairing a list of Role definitions with a list of Permission definitions, both
 * starting empty.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.Models.Policy
{
    public class Policy
    {
        public List<Role> Roles { get; set; } = new List<Role>();
        public List<Permission> Permissions { get; set; } = new List<Permission>();
    }
}
