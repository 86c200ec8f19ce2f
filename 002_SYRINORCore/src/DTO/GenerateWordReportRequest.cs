/*
 * Word-report counterpart of the RDL request, with the same fields: report and source ids, export
 * format, file name and parameters.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class GenerateWordReportRequest
    {
        public int ReportId { get; set; }
        public int SourceId { get; set; }
        public int ReportExportFormat { get; set; }
        public string OutputFileName { get; set; }
        public List<QueryParameter> Parameters { get; set; }
    }
}
