/*
 * Request body for saving a transaction's form data, with its status, template and admin flags,
 * the global query parameters and a sync flag.
 */
using System;
using System.Collections.Generic;
using SYRINOR.Core.DTO;

namespace SYRINOR.Core.DTO
{
    public class TransactionSaveRequest
    {
        public int FormId { get; set; }

        public long TransactionId { get; set; }

        public int TransactionStatusId { get; set; }

        public bool IsTemplate { get; set; }
        
        public string TemplateName { get; set; }
        
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Each string key maps to a list of rows, and each row is a name-to-value dictionary.
        /// </summary>
        public Dictionary<string, List<Dictionary<string, object>>> TransactionData { get; set; }
        
        public IEnumerable<QueryParameter> GlobalParameterList { get; set; }
        
        public DateTime WhenUpdated { get; set; }

        public bool DidSync { get; set; }
    }
}
