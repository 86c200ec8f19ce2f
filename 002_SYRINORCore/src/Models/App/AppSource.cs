/*
 * Pairs an app with a source by id; Id forwards both ways to AppSourceId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppSource : ModelBase<int>
    {
        public override int Id { get => AppSourceId; set => AppSourceId = value; }

        public int AppSourceId { get; set; }

        public int AppId { get; set; }

        public int SourceId { get; set; }
    }
}
