using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;
using Entities = SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class FormViewModel

    /// <summary>
    /// Form View Model.
    /// </summary>
    public class FormViewModel
    {
        #region Public Properties

        /// <summary>
        /// The form.
        /// </summary>
        public Form Form { get; set; }

        /// <summary>
        /// List of available Row Types for Form.
        /// </summary>
        public IEnumerable<RowType> RowTypeList { get; set; }

        /// <summary>
        /// List available Column Types for Form Rows.
        /// </summary>
        public IEnumerable<ColumnType> ColumnTypeList { get; set; }

        /// <summary>
        /// List of available Control Types for Form.
        /// </summary>
        public IEnumerable<ControlType> ControlTypeList { get; set; }

        /// <summary>
        /// List of Data Types.
        /// </summary>
        public IEnumerable<DataType> DataTypeList { get; set; }

        /// <summary>
        /// List of DataSets.
        /// </summary>
        public IEnumerable<DataSet> DataSetList { get; set; }

        /// <summary>
        /// List of Global Fields.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GlobalFieldList { get; set; }

        /// <summary>
        /// List of Transaction Tables.
        /// </summary>
        public IEnumerable<TransactionTable> TransactionTableList { get; set; }

        #endregion
    }

    #endregion
}
