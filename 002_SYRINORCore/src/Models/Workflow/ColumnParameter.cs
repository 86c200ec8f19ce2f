using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    /// <summary>
    /// Query bound to a form column; ColumnParameterTypeId (Enums.ColumnParameterType) says what
    /// its result does, and ColumnParameterFields name the fields it takes as parameters.
    /// </summary>
    public class ColumnParameter : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return ColumnParameterId; }
            set { ColumnParameterId = value; }
        }
        public long ColumnParameterId { get; set; }
        public int ColumnParameterTypeId { get; set; }
        public int QueryId { get; set; }
        public string BehaviourRegex { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Query Query { get; set; }
        public virtual IEnumerable<ColumnParameterField> ColumnParameterFields { get; set; }
        #endregion
    }
}
