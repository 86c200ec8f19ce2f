/*
 * Attaches a report to a field as an info field. InfoParameters supplies the input fields and
 * InfoLinks names the linked fields, and both are matched back by InfoFieldId. Id maps to
 * InfoFieldId. Unlike most models here, its navigation properties are not virtual.
 */
using System.Collections.Generic;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class InfoField : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return InfoFieldId; }
            set { InfoFieldId = value; }
        }
        public long InfoFieldId { get; set; }
        public long FieldId { get; set; }
        public int ReportId { get; set; }
        #endregion

        #region Navigation Properties
        public Report Report { get; set; }
        public IEnumerable<InfoParameter> InfoParameters { get; set; }
        public IEnumerable<InfoLink> InfoLinks { get; set; }
        #endregion
    }
}
