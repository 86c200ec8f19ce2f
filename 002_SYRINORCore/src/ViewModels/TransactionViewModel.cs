/*
 * View model for one transaction, holding its form, transaction and data rows.
 * DocumentNumberFormatted joins the form's transaction-type prefix with the zero-padded document
 * number.
 */
using System;
using System.Collections.Generic;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Core.ViewModels;

namespace SYRINOR.Core.ViewModels
{
    public class TransactionViewModel : BaseTransactionViewModel
    {
        public Form Form { get; set; }

        public Transaction Transaction { get; set; }

        public Dictionary<string, List<Dictionary<string, object>>> TransactionData { get; set; }


       
        public override string DocumentNumberFormatted
        {
            get
            {
                var prefix = string.Empty;
                if (Form != null && Form.TransactionType != null)
                {
                    prefix = Form.TransactionType.Prefix;
                }
                if (Transaction != null)
                {
                    // D9 pads to nine digits, so prefix "PO" and number 42 give "PO000000042".
                    // Without a transaction, only the prefix is returned, and that prefix may be
                    // empty.
                    return prefix + Transaction.DocumentNumber.ToString("D9");
                }

                return prefix;
            }
        }
        
        public DateTime WhenUpdated { get; set; }
        
    }
}
