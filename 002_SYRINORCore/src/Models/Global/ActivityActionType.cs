/*
 * Holds an activity action type id and name, where the overridden Id is only an alias for
 * ActivityActionTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ActivityActionType : ModelBase<int>
    {
        public override int Id
        {
            get { return ActivityActionTypeId; }
            set { ActivityActionTypeId = value; }
        }

        public int ActivityActionTypeId { get; set; }
        public string ActivityActionTypeName { get; set; }
    }
}
