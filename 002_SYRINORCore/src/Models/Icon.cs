/*
 * Names an icon; the inherited Id reads and writes IconId, so both give the same number.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class Icon : ModelBase<int>
    {
        public override int Id {
            get {
                return IconId;
            }
            set {
                IconId = value;
            }
        }
        public int IconId { get; set; }
        public string IconName { get; set; }
    }
}
