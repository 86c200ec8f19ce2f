/*
 * Kind of file, with a name and an extension string; FileStore records point to it through
 * FileTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class FileType : ModelBase<int>
    {
        public override int Id {
            get {
                return FileTypeId;
            }
            set {
                FileTypeId = value;
            }
        }
        public int FileTypeId { get; set; }
        public string FileTypeName { get; set; }
        public string Extension { get; set; }
    }
}
