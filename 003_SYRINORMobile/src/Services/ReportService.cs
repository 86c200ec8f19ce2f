/*
 * Loads the data for a report request, either from the persisted cache or from the report query
 * handler, and decides by report type whether the fetched data is cached. GetReportDataAsync
 * returns the cached entry straight away while a sync is running, provided that entry carries the
 * current sync date. Otherwise it calls the handler, deserializes the API wrapper and branches on
 * ReportTypeId. Cached entries are keyed by report id and stamped with StaticValues.LastSyncDate,
 * which is the value the sync-time check compares against. Any exception is logged and returned as
 * an error result carrying the exception message.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Services
{
    public class ReportService : ServiceBase, IReportService
    {
        /// <summary>
        /// The handler comes from App's service lookup when the service is built, so it has to be
        /// registered before any ReportService is created.
        /// </summary>
        public ReportService()
        {
            GetReportResult = App.GetService<IQueryHandler<GetReportResult, string>>();
        }
        public IQueryHandler<GetReportResult, string> GetReportResult { get; }

        public async Task<ServiceResult<ReportData>> GetReportDataAsync(ReportResult reportResult)
        {
            try
            {
                // All three conditions must hold to skip the request. If a report was cached under
                // an earlier sync date, it is fetched again even during a sync.
                if (StaticValues.IsSyncing && CacheService.CacheData.ReportData.ContainsKey(reportResult.ReportRequest.ReportId) && CacheService.CacheData.ReportData[reportResult.ReportRequest.ReportId].WhenUpdated == StaticValues.LastSyncDate)
                {
                    return new ServiceResult<ReportData>() { Value = CacheService.CacheData.ReportData[reportResult.ReportRequest.ReportId].ReportData };
                }


                // The handler's successful value is raw JSON text, which is deserialized below.
                var result = await GetReportResult.Handle(new GetReportResult(reportResult.ReportRequest));
                if (result.IsSuccess)
                {
                    // If Data is null, the switch below throws, and the catch turns that into an
                    // error result.
                    var wrapper = JsonConvert.DeserializeObject<ApiWrapper<ReportData>>(result.Value);
                    // Only type 4 reports are cached; types 2 and 3 are returned directly, and any
                    // other type falls through to the final read from the cache, which throws if the
                    // report id was never cached and is then turned into an error result.
                    switch (wrapper.Data.ReportTypeId)
                    {
                        case 2:
                        case 3:
                            return new ServiceResult<ReportData>()
                            {
                                Value = wrapper.Data
                            };
                        case 4:
                            // With SaveData set, the data is stored and not returned here. Control
                            // reaches the save at the end, which returns what was just written to
                            // the cache.
                            if (reportResult.SaveData)
                            {
                                if (CacheService.CacheData.ReportData.ContainsKey(reportResult.ReportRequest.ReportId))
                                {
                                    CacheService.CacheData.ReportData[reportResult.ReportRequest.ReportId].ReportData = wrapper.Data;
                                    CacheService.CacheData.ReportData[reportResult.ReportRequest.ReportId].WhenUpdated = StaticValues.LastSyncDate;
                                }
                                else
                                {
                                    // A new entry reuses the caller's ReportResult object as the
                                    // cache value, after filling in its data and sync date.
                                    reportResult.ReportData = wrapper.Data;
                                    reportResult.WhenUpdated = StaticValues.LastSyncDate;
                                    CacheService.CacheData.ReportData.Add(reportResult.ReportRequest.ReportId, reportResult);
                                }
                            }
                            else
                            {
                                return new ServiceResult<ReportData>()
                                {
                                    Value = wrapper.Data
                                };
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // A failed request with SaveData set falls through to the cached copy. If that
                    // report id has no cached entry, the final lookup throws and is reported as an
                    // error.
                    if (!reportResult.SaveData)
                    {
                        return new ServiceResult<ReportData>(result.Error);
                    }
                }

                // The cache is persisted on every path that reaches here, including the
                // failed-request fallback where nothing changed.
                await CacheService.SaveCacheData();
                return new ServiceResult<ReportData>()
                {
                    Value = CacheService.CacheData.ReportData[reportResult.ReportRequest.ReportId].ReportData
                };
            }
            catch (Exception ex)
            {
                App.Log(MethodBase.GetCurrentMethod(), ex.Message ?? "", true);
                return new ServiceResult<ReportData>(ex.Message);
            }
        }
    }
}
