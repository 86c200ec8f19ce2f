/*
 * Describes a table behind a transaction type: its name and schema, a column type and a source.
 * Its fields are held in TransactionFields, and each of them points back by TransactionTableId. Id
 * maps to TransactionTableId, an int key that FormColumn and RFQItem also hold.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class TransactionTable : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return TransactionTableId; }
            set { TransactionTableId = value; }
        }
        public int TransactionTableId { get; set; }
        public string TransactionTableName { get; set; }
        public string SchemaName { get; set; }
        public int ColumnTypeId { get; set; }
        public int TransactionTypeId { get; set; }
        public int SourceId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual IEnumerable<TransactionField> TransactionFields { get; set; }
        #endregion
    }
}
