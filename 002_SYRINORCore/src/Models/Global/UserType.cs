/*
 * Id-and-name lookup visible only inside its own assembly; Id forwards to UserTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    internal class UserType : ModelBase<int>
    {
        public override int Id { get => UserTypeId; set => UserTypeId = value; }

        public int UserTypeId { get; set; }

        public string UserTypeName { get; set; }
    }
}
