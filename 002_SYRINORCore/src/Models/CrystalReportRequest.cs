/*
 * Carries what is needed to ask for a report to be run and exported: which report, its parameters,
 * the server address, the source, the export format and the output file name.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class CrystalReportRequest : ModelAuditBase<int>
    {
        /// <summary>
        /// Id is an alias of CrystalReportId, so a request carries the report's id rather than an
        /// id of its own.
        /// </summary>
        public override int Id {
            get {
                return CrystalReportId;
            }
            set {
                CrystalReportId = value;
            }
        }
        public int CrystalReportId { get; set; }
        public IEnumerable<QueryParameter> ReportParameters { get; set; }
        public string CrystalReportName { get; set; }
        public string CrystalReportServerUrl { get; set; }
        public int QueryForParametersId { get; set; }
        public string ReportPath { get; set; }
        public Source Source { get; set; }
        public int ReportExportFormatId { get; set; }
        public string ReportFileName { get; set; }
    }
}
