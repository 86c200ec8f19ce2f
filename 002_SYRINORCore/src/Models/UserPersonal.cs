using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Personal details of a user: names, id number, phones, avatar and signature file ids, and
    /// theme colours.
    /// </summary>
    public class UserPersonal : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return UserPersonalId;
            }
            set {
                UserPersonalId = value;
            }
        }
        public int UserPersonalId { get; set; }
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string LastName { get; set; }
        public string IdNumber { get; set; }
        public string WorkPhone { get; set; }
        public string Extension { get; set; }
        public string MobilePhone { get; set; }
        public string HomePhone { get; set; }
        public int AvatarId { get; set; }
        public int SignatureId { get; set; }
        public string ThemeColors { get; set; }
    }
}
