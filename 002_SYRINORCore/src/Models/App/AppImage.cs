/*
 * Ties an app to an image in the file store, keyed by a long FileStoreId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppImage : ModelBase<int>
    {
        public override int Id { get => AppImageId; set => AppImageId = value; }

        public int AppImageId { get; set; }

        public int AppId { get; set; }

        public long FileStoreId { get; set; }
    }
}
