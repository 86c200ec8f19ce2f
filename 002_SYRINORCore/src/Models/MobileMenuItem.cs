/*
 * Entry in a mobile menu setting that points to a form and a routing by long ids, with a name and
 * a description.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class MobileMenuItem: ModelAuditBase<int>
    {
        public override int Id {
            get {
                return MobileMenuItemId;
            }
            set {
                MobileMenuItemId = value;
            }
        }
        public int MobileMenuItemId { get; set; }
        public int MobileMenuSettingId { get; set; }
        /// <summary>
        /// FormId is a long here, while other models hold FormId as an int.
        /// </summary>
        public long FormId { get; set; }
        public long RoutingId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
