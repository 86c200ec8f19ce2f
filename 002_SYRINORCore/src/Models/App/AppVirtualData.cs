/*
 * Joins an app to a virtual data record by id; Id forwards to AppVirtualDataId in both directions.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppVirtualData : ModelBase<int>
    {
        public override int Id { get => AppVirtualDataId; set => AppVirtualDataId = value; }

        public int AppVirtualDataId { get; set; }

        public int AppId { get; set; }

        public int VirtualDataId { get; set; }
    }
}
