/*
 * Requests report rendering: report and source ids, a numeric export format, an output file name
 * and query parameters.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class GenerateRDLReportRequest
    {
        public int ReportId { get; set; }
        public int SourceId { get; set; }
        public int ReportExportFormat { get; set; }
        public string OutputFileName { get; set; }
        public List<QueryParameter> Parameters { get; set; }
    }
}
