/*
 * Same fields as the RDL and Word report requests: report and source ids, numeric export format,
 * output file name and query parameters.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class GenerateXtraReportRequest
    {
        public int ReportId { get; set; }
        public int SourceId { get; set; }
        public int ReportExportFormat { get; set; }
        public string OutputFileName { get; set; }
        public List<QueryParameter> Parameters { get; set; }
    }
}
