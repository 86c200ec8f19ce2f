/*
 * Column type id and name; the base Id is overridden so it stores into ColumnTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ColumnType : ModelBase<int>
    {
        public override int Id
        {
            get { return ColumnTypeId; }
            set { ColumnTypeId = value; }
        }

        public int ColumnTypeId { get; set; }
        public string ColumnTypeName { get; set; }
    }
}
