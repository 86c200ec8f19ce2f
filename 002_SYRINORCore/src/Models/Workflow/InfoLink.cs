/*
 * Links one field to an info field. Each row is a single InfoFieldId and FieldId pair, keyed by
 * InfoLinkId through Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class InfoLink : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return InfoLinkId; }
            set { InfoLinkId = value; }
        }
        public long InfoLinkId { get; set; }
        public long InfoFieldId { get; set; }
        public long FieldId { get; set; }
        #endregion
    }
}
