/*
 * Named urgency level with a ColorCode string; Id forwards to UrgencyId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class Urgency : ModelBase<int>
    {
        public override int Id { get => UrgencyId; set => UrgencyId = value; }

        public int UrgencyId { get; set; }

        public string UrgencyName { get; set; }

        public string ColorCode { get; set; }
    }
}
