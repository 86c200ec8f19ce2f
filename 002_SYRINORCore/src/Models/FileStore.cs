/*
 * Describes a stored file by name, size, type and link, with its bytes held apart in FileStoreData
 * and its mapping given by FileStoreMappingId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class FileStore : ModelAuditBase<long>
    {
        public override long Id {
            get {
                return FileStoreId;
            }
            set {
                FileStoreId = value;
            }
        }
        public long FileStoreId { get; set; }
        public int FileTypeId { get; set; }
        public int FileStoreMappingId { get; set; }
        /// <summary>
        /// FileStoreSize is a long, so sizes past the int limit of about 2 GB can be held.
        /// </summary>
        public long FileStoreSize { get; set; }
        public string FileStoreName { get; set; }
        public string Link { get; set; }
        public virtual FileType FileType { get; set; }
        public virtual FileStoreData FileStoreData { get; set; }
    }
}
