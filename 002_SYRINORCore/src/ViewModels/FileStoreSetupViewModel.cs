using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.ViewModels
{
    #region class FileStoreSetupViewModel

    /// <summary>
    /// File store settings with the sources, processes, transaction types and forms they can be
    /// tied to.
    /// </summary>
    public class FileStoreSetupViewModel
    {
        #region Public Properties

        /// <summary>
        /// File Store Setup.
        /// </summary>
        public FileStoreSetup FileStoreSetup { get; set; }

        /// <summary>
        /// List of Sources
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        /// <summary>
        /// List of Processes
        /// </summary>
        public IEnumerable<Process> ProcessList { get; set; }

        /// <summary>
        /// List of Transaction Types
        /// </summary>
        public IEnumerable<TransactionType> TransactionTypeList { get; set; }

        /// <summary>
        /// List of Forms
        /// </summary>
        public IEnumerable<Form> FormList { get; set; }

        #endregion
    }

    #endregion
}
