using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    /// <summary>
    /// Field whose value a column parameter's query takes.
    /// </summary>
    public class ColumnParameterField : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return ColumnParameterFieldId; }
            set { ColumnParameterFieldId = value; }
        }
        public long ColumnParameterFieldId { get; set; }
        public long FieldId { get; set; }
        #endregion
    }
}
