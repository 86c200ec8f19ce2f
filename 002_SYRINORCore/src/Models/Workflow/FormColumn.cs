/*
 * Describes one column of a form row: its type, order, row count, add and delete row rights, its
 * required and visible regex strings, and the transaction table it binds to. Id maps to
 * FormColumnId. ParentColumnId lets one column sit inside another. A column with HasNestedFields
 * set takes its NestedFields from NestedTransactionTable.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.Models.Workflow
{
    public class FormColumn : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FormColumnId; }
            set { FormColumnId = value; }
        }
        public long FormColumnId { get; set; }
        /// <summary>
        /// ParentColumnId, TransactionTableId and NestedTransactionTableId are nullable, so a
        /// top-level or unbound column holds null instead of a zero id.
        /// </summary>
        public long? ParentColumnId { get; set; }
        /// <summary>
        /// FormRowId is an int to match FormRow's int key, while the column's own key is long.
        /// </summary>
        public int FormRowId { get; set; }
        public string FormColumnName { get; set; }
        public int ColumnTypeId { get; set; }
        public int? TransactionTableId { get; set; }
        public bool ShowName { get; set; }
        public bool CanDeleteRow { get; set; }
        public bool CanAddRow { get; set; }
        public int ColumnOrder { get; set; }
        public string RequiredRegex { get; set; }
        public string VisibleRegex { get; set; }
        public bool HasNestedFields { get; set; }
        public int? NestedTransactionTableId { get; set; }
        public int RowCount { get; set; }
        #endregion

        #region Navigation Properties
        public virtual SYRINOR.Core.Models.Global.ColumnType ColumnType { get; set; }
        public virtual TransactionTable TransactionTable { get; set; }
        public virtual TransactionTable NestedTransactionTable { get; set; }
        public virtual IEnumerable<Field> Fields { get; set; }
        public virtual IEnumerable<Field> NestedFields { get; set; }
        public virtual IEnumerable<ColumnParameter> ColumnParameters { get; set; }
        #endregion
    }
}
