/*
 * Pairs a field with another field that acts as its parameter. A field with several parameters has
 * one row per pair, each keyed by FieldParameterId through Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class FieldParameter : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FieldParameterId; }
            set { FieldParameterId = value; }
        }
        public long FieldParameterId { get; set; }
        public long FieldId { get; set; }
        public long ParameterFieldId { get; set; }
        #endregion
    }
}
