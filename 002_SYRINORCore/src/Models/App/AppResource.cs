/*
 * Pairs an app with a resource by id; Id and AppResourceId are two names for one key.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppResource : ModelBase<int>
    {
        public override int Id { get => AppResourceId; set => AppResourceId = value; }

        public int AppResourceId { get; set; }

        public int AppId { get; set; }

        public int ResourceId { get; set; }
    }
}
