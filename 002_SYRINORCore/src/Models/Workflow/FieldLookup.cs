/*
 * Maps one workflow field to the field it looks up and to the column read from that lookup. The
 * row is keyed by FieldLookupId, which the Id override reads and writes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class FieldLookup : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FieldLookupId; }
            set { FieldLookupId = value; }
        }
        public long FieldLookupId { get; set; }
        public long FieldId { get; set; }
        public long LookupFieldId { get; set; }
        public string LookupColumn { get; set; }
        #endregion
    }
}
