/*
 * Pairs an object id with an activity action type, as a plain data holder.
 */
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Mobile.Models
{
    public class ActivityActions
    {
        public int ObjectId { get; set; }
        public ActivityActionType ActivityActionType { get; set; }
    }
}
