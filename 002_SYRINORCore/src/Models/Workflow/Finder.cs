/*
 * Configures how a field looks up values. It names a query and a source, a filter data set and the
 * column it filters on, the column that supplies display text, and whether the value is validated
 * or overwritten. Id maps to FinderId. FinderParameters lists the fields passed in, and each of
 * them points back through FinderId.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class Finder : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FinderId; }
            set { FinderId = value; }
        }
        public long FinderId { get; set; }
        public long FieldId { get; set; }
        public int QueryId { get; set; }
        public int SourceId { get; set; }
        public int FilterDataSetId { get; set; }
        public string ColumnForText { get; set; }
        public bool ValidateValue { get; set; }
        public bool OverwriteValue { get; set; }
        public string ColumnToFilter { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Query Query { get; set; }
        public virtual Source Source { get; set; }
        public virtual DataSet FilterDataSet { get; set; }
        public virtual IEnumerable<FinderParameter> FinderParameters { get; set; }
        #endregion
    }
}
