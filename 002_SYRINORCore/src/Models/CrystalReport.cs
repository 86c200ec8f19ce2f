/*
 * Describes a report by name and path, with the source and query it draws from and, in DataSet,
 * rows that have already been fetched.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class CrystalReport : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return CrystalReportId;
            }
            set {
                CrystalReportId = value;
            }
        }
        public int CrystalReportId { get; set; }
        public string CrystalReportName { get; set; }
        public string ReportPath { get; set; }
        public Source ReportSource { get; set; }
        public Query ReportQuery { get; set; }
        /// <summary>
        /// Each key holds a list of rows, and each row is a dictionary from a field name to its
        /// value.
        /// </summary>
        public Dictionary<string, List<Dictionary<string, object>>> DataSet { get; set; }
    }
}
