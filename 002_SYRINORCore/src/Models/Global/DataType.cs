/*
 * Data type id and name; Id reads and writes DataTypeId, so both always carry the same value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class DataType : ModelBase<int>
    {
        public override int Id
        {
            get { return DataTypeId; }
            set { DataTypeId = value; }
        }

        public int DataTypeId { get; set; }
        public string DataTypeName { get; set; }
    }
}
