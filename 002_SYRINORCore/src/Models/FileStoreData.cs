/*
 * Holds one stored file's raw bytes, linked to its FileStore by FileStoreId; Id reads and writes
 * FileStoreDataId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class FileStoreData : ModelBase<long>
    {
        public override long Id {
            get {
                return FileStoreDataId;
            }
            set {
                FileStoreDataId = value;
            }
        }

        public long FileStoreDataId { get; set; }
        public long FileStoreId { get; set; }
        public byte[] FileData { get; set; }
    }
}
