/*
 * Column of a local data table, linked by LocalDataId, with its data type id, required flag and
 * length.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class LocalDataField : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return LocalDataFieldId;
            }
            set {
                LocalDataFieldId = value;
            }
        }
        public int LocalDataFieldId { get; set; }
        public int LocalDataId { get; set; }
        public string LocalDataFieldName { get; set; }
        public int DataTypeId { get; set; }
        /// <summary>
        /// FieldLength is a string, not a number, so it is kept exactly as given.
        /// </summary>
        public string FieldLength { get; set; }
        public bool IsRequired { get; set; }
    }
}
