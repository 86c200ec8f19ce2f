/*
 * Places one row in a form at RowOrder, with a row type. FormId links the row to its Form, and its
 * columns are held in FormColumns. Id maps to FormRowId, an int like Form's key.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.Models.Workflow
{
    public class FormRow : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return FormRowId; }
            set { FormRowId = value; }
        }
        public int FormRowId { get; set; }
        public int FormId { get; set; }
        /// <summary>
        /// RowOrder is a plain int, and nothing here keeps the values unique or free of gaps within
        /// a form.
        /// </summary>
        public int RowOrder { get; set; }
        public int RowTypeId { get; set; }
        #endregion

        #region Navigation Properties
        public virtual SYRINOR.Core.Models.Global.RowType RowType { get; set; }
        public virtual IEnumerable<FormColumn> FormColumns { get; set; }
        #endregion
    }
}
