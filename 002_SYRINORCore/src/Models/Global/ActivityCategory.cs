/*
 * Activity category id and name; getting or setting Id goes straight through to
 * ActivityCategoryId, so they always match.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ActivityCategory : ModelBase<int>
    {
        public override int Id
        {
            get { return ActivityCategoryId; }
            set { ActivityCategoryId = value; }
        }

        public int ActivityCategoryId { get; set; }
        public string ActivityCategoryName { get; set; }
    }
}
