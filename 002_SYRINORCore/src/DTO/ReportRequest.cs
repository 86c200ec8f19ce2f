using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Asks the server for a report's data with the given parameters.
    /// </summary>
    public class ReportRequest
    {
        public int ReportId { get; set; }
        public IEnumerable<QueryParameter> Parameters { get; set; }
    }
}
