/*
 * Maps one field, by FieldId, to a target name in ToField, grouped under a FileStoreMapping by
 * FileStoreMappingId; Id aliases FileStoreFieldMappingId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class FileStoreFieldMapping : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return FileStoreFieldMappingId;
            }
            set {
                FileStoreFieldMappingId = value;
            }
        }
        public int FileStoreFieldMappingId { get; set; }
        public int FileStoreMappingId { get; set; }
        public int FieldId { get; set; }
        public string ToField { get; set; }
    }
}
