/*
 * Archive type id paired with a name, exposing AppDependency-style aliasing: Id simply forwards to
 * ArchiveTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ArchiveType : ModelBase<int>
    {
        public override int Id
        {
            get { return ArchiveTypeId; }
            set { ArchiveTypeId = value; }
        }

        public int ArchiveTypeId { get; set; }
        public string ArchiveTypeName { get; set; }
    }
}
