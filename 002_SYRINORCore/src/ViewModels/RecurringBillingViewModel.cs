using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.RecurringBilling;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Core.DTO.RecurringBilling;

namespace SYRINOR.Core.ViewModels
{
    /// <summary>
    /// Recurring billing screen data; supplies the transaction-based document number required by
    /// BaseTransactionViewModel.
    /// </summary>
    public class RecurringBillingViewModel : BaseTransactionViewModel
    {
        /// <summary>
        /// List of Recurring Billing.
        /// </summary>
        public IEnumerable<RecurringBilling> RecurringBillingList { get; set; }

        /// <summary>
        /// The main transaction record.
        /// </summary>
        public Transaction Transaction { get; set; }

        /// <summary>
        /// Current Activity.
        /// </summary>
        public Activity Activity { get; set; }

        /// <summary>
        /// List of Vendors.
        /// </summary>
        public IEnumerable<Vendor> VendorList { get; set; }

        /// <summary>
        /// List of Banks.
        /// </summary>
        public IEnumerable<Bank> BankList { get; set; }

        /// <summary>
        /// Document Number appended with transaction prefix.
        /// </summary>
        public override string DocumentNumberFormatted
        {
            get
            {
                // Empty string is returned when there is no transaction or no transaction type, so
                // callers always get a non-null string.
                string result = string.Empty;
                if (Transaction != null && Transaction.TransactionType != null)
                {
                    // A null Prefix concatenates as empty, so the result is then just the padded
                    // number.
                    result = Transaction.TransactionType.Prefix;
                    // "D9" left-pads the number with zeros to at least nine digits: prefix "RB"
                    // with number 42 gives "RB000000042". Numbers longer than nine digits are not
                    // cut.
                    return result + Transaction.DocumentNumber.ToString("D9");
                }
                return result;
            }
        }

        /// <summary>
        /// Contract comments.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Urgency ID.
        /// </summary>
        public int UrgencyId { get; set; }

        /// <summary>
        /// List of Attachments.
        /// </summary>
        public IList<long> Attachments { get; set; }

        /// <summary>
        /// List of Contract Types.
        /// </summary>
        public IEnumerable<ContractType> ContractTypeList { get; set; }

        /// <summary>
        /// List of Document Types.
        /// </summary>
        public IEnumerable<DocumentType> DocumentTypeList { get; set; }

        /// <summary>
        /// List of Account Types.
        /// </summary>
        public IEnumerable<AccountType> AccountTypeList { get; set; }

        /// <summary>
        /// List of Routing History for this transaction.
        /// </summary>
        public IEnumerable<object> RoutingHistory { get; set; }

        /// <summary>
        /// Represents ERP Source from application settings for RB Report.
        /// </summary>
        public Source ERPSource { get; set; }

        /// <summary>
        /// Represents RB Report.
        /// </summary>
        public Report Report { get; set; }

        /// <summary>
        /// Current query with parameters.
        /// </summary>
        public Query UniqueERPDocumentsQuery { get; set; }
    }
}
