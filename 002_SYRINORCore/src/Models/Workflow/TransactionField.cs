/*
 * Defines one field of a transaction table with its name, data type, search flag and size limits.
 * Id maps to TransactionFieldId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class TransactionField : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return TransactionFieldId; }
            set { TransactionFieldId = value; }
        }
        public long TransactionFieldId { get; set; }
        public string TransactionFieldName { get; set; }
        public int TransactionTableId { get; set; }
        public int DataTypeId { get; set; }
        public bool IsSearchable { get; set; }
        /// <summary>
        /// MaxLength is held as a decimal while Precision and Scale are ints, so moving a value
        /// from MaxLength into either of them needs an explicit cast.
        /// </summary>
        public decimal MaxLength { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        #endregion
    }
}
