/*
 * Joins an app to a report by id, exposing AppReportId through the base type's Id.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppReport : ModelBase<int>
    {
        public override int Id { get => AppReportId; set => AppReportId = value; }

        public int AppReportId { get; set; }

        public int AppId { get; set; }

        public int ReportId { get; set; }
    }
}
