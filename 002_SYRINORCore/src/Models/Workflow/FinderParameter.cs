/*
 * Adds one field as an input to a finder. Rows are matched to their Finder by FinderId, and
 * FinderParameterId backs the base Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class FinderParameter : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FinderParameterId; }
            set { FinderParameterId = value; }
        }
        public long FinderParameterId { get; set; }
        public long FinderId { get; set; }
        public long FieldId { get; set; }
        #endregion
    }
}
