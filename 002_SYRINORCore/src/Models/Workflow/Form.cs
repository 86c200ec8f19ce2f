/*
 * Defines a form for one transaction type, with a name, a description and active, content and
 * deleted flags. Id maps to FormId. The layout is held as FormRows; each row holds FormColumns,
 * and each column holds Fields.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.Models.Workflow
{
    public class Form : ModelAuditBase<int>
    {
        #region Table Properties
        public override int Id
        {
            get { return FormId; }
            set { FormId = value; }
        }
        public int FormId { get; set; }
        public string FormName { get; set; }
        public string FormDescription { get; set; }
        public int TransactionTypeId { get; set; }
        public bool IsActive { get; set; }
        public bool IsContent { get; set; }
        public bool IsDeleted { get; set; }
        #endregion

        #region Navigation Properties
        public virtual TransactionType TransactionType { get; set; }
        public virtual IEnumerable<FormRow> FormRows { get; set; }
        #endregion
    }
}
