/*
 * Names one field as a parameter of an info field, one row per pair, with InfoParameterId serving
 * as the base Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class InfoParameter : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return InfoParameterId; }
            set { InfoParameterId = value; }
        }
        public long InfoParameterId { get; set; }
        public long InfoFieldId { get; set; }
        public long FieldId { get; set; }
        #endregion
    }
}
