/*
 * Heads a workflow transaction: its name, type, status, a numeric document number, an optional
 * form and a template flag. Id maps to TransactionId. FormId is nullable, so a transaction need
 * not have a form. DocumentNumber is a long, unlike the string DocumentNumber in RFQTransaction.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.Models.Workflow
{
    public class Transaction : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return TransactionId; }
            set { TransactionId = value; }
        }
        public long TransactionId { get; set; }
        public string TransactionName { get; set; }
        public int TransactionTypeId { get; set; }
        public int TransactionStatusId { get; set; }
        public long DocumentNumber { get; set; }
        public int? FormId { get; set; }
        public bool IsTemplate { get; set; }
        #endregion

        #region Navigation Properties
        public virtual TransactionType TransactionType { get; set; }
        public virtual TransactionStatus TransactionStatus { get; set; }
        #endregion
    }
}
