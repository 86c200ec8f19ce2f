/*
 * Per-tenant switch for event grid use, with an IsActive flag and two placeholder strings; Id
 * reads and writes EventGridSetupId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class EventGridSetup : ModelBase<int>
    {
        public override int Id {
            get {
                return EventGridSetupId;
            }
            set {
                EventGridSetupId = value;
            }
        }
        public int EventGridSetupId { get; set; }
        public int TenantId { get; set; }
        /// <summary>
        /// Defaults to false, so a new setup is inactive until this is set.
        /// </summary>
        public bool IsActive { get; set; }
        public string PlaceHolder01 { get; set; }
        public string PlaceHolder02 { get; set; }
    }
}
