/*
 * Activity type id and name, with the inherited Id mapped onto ActivityTypeId for both get and
 * set.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ActivityType : ModelBase<int>
    {
        public override int Id
        {
            get { return ActivityTypeId; }
            set { ActivityTypeId = value; }
        }

        public int ActivityTypeId { get; set; }
        public string ActivityTypeName { get; set; }
    }
}
