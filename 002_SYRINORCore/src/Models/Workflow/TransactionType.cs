/*
 * Defines a transaction type with a name, a prefix, an owning module and a long SequenceNumber. Id
 * maps to TransactionTypeId. Module navigates through ModuleId, and Form, Transaction and
 * TransactionTable refer back by TransactionTypeId.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.Models.Workflow
{
    public class TransactionType : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return TransactionTypeId; }
            set { TransactionTypeId = value; }
        }
        public int TransactionTypeId { get; set; }
        public string TransactionTypeName { get; set; }
        public string Prefix { get; set; }
        public int ModuleId { get; set; }
        public long SequenceNumber { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Module Module { get; set; }
        #endregion
    }
}
