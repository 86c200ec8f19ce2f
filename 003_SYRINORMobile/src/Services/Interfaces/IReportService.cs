/*
 * Declares one asynchronous call that turns a ReportResult into ReportData, wrapped in a
 * ServiceResult.
 */
using System.Threading.Tasks;
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IReportService
    {
        Task<ServiceResult<ReportData>> GetReportDataAsync(ReportResult reportResult);
    }
}
