/*
 * Mobile menu options for one security group: two flags that hide new transactions and new
 * workflows; Id aliases MobileMenuSettingId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class MobileMenuSetting: ModelAuditBase<int>
    {
        public override int Id {
            get {
                return MobileMenuSettingId;
            }
            set {
                MobileMenuSettingId = value;
            }
        }

        public int MobileMenuSettingId { get; set; }
        public int SecurityGroupId { get; set; }
        /// <summary>
        /// Both flags default to false, so nothing is hidden unless they are set.
        /// </summary>
        public bool HideNewTransactions { get; set; }
        public bool HideNewWorkflows { get; set; }

    }
}
