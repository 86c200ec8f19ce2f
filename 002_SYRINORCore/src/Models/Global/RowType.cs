/*
 * Id-and-name lookup for row types, with Id forwarding to RowTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class RowType : ModelBase<int>
    {
        public override int Id { get => RowTypeId; set => RowTypeId = value; }

        public int RowTypeId { get; set; }

        public string RowTypeName { get; set; }
    }
}
