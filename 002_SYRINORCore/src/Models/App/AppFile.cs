/*
 * Ties an app to a stored file; FileStoreId is a long, wider than the int ids.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppFile : ModelBase<int>
    {
        public override int Id { get => AppFileId; set => AppFileId = value; }

        public int AppFileId { get; set; }

        public int AppId { get; set; }

        public long FileStoreId { get; set; }
    }
}
