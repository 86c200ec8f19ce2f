/*
 * Runs server queries and caches their rows per query id in
 * CacheService.CacheTransactions.QueryResults, stamped with StaticValues.LastSyncDate. During a
 * sync, a result already stamped with the current sync date is served from the cache, so a query
 * refreshed in this sync is not run again. GetQueriesFromForm derives query and report requests
 * from a form and routes them here or to the report service. GetChartData lists the Dashboard
 * category's queries and runs three named ones for the current user.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SYRINOR.Core.Enums;

namespace SYRINOR.Mobile.Services
{
    public class QueryService : ServiceBase, IQueryService
    {
        private IQueryHandler<GetQueryResult, string> GetQueryResult { get;}
        private IReportService ReportService { get; }

        public QueryService()
        {
            GetQueryResult = App.GetService<IQueryHandler<GetQueryResult, string>>();
            ReportService = App.GetService<IReportService>();
        }

        /// <summary>
        /// The incoming QueryResult carries both the request and the flags: IsSuccess gates the
        /// call, and SaveQueryResult decides whether rows go to the cache. Unsaved results return
        /// the fresh object on success and the error on failure. Saved results return the cached
        /// entry; when none exists, the indexer throws and the catch returns the message.
        /// </summary>
        public async Task<ServiceResult<QueryResult>> GetQueryResultAsync(QueryResult queryResult)
        {
            try
            {
                if (StaticValues.IsSyncing)
                {
                    if (CacheService.CacheTransactions.QueryResults.ContainsKey(queryResult.QueryRequest.QueryId))
                    {
                        // A WhenUpdated equal to the current sync date means this query was
                        // already refreshed during this sync.
                        if (CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId].WhenUpdated == StaticValues.LastSyncDate)
                        {
                            return new ServiceResult<QueryResult>
                            {
                                Value = CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId]
                            };
                        }
                    }
                }

                if (queryResult.IsSuccess)
                {
                    var result = await GetQueryResult.Handle(new GetQueryResult(queryResult.QueryRequest));
                    if (result.IsSuccess)
                    {
                        var apiWrapper = JsonConvert.DeserializeObject<ApiWrapper<List<Dictionary<string, object>>>>(result.Value);
                        queryResult.QueryData = apiWrapper.Data;
                        if (queryResult.SaveQueryResult)
                        {
                            if (CacheService.CacheTransactions.QueryResults.ContainsKey(queryResult.QueryRequest.QueryId))
                            {
                                CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId].QueryData = apiWrapper.Data;
                                // The rows are kept with the request that gave them (the charts
                                // re-run it, e.g. for the user of a newly chosen tenant).
                                CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId].QueryRequest = queryResult.QueryRequest;
                            }
                            else
                            {
                                // The caller's own object is stored, so the stamp below and any
                                // later change to it show in the cache.
                                CacheService.CacheTransactions.QueryResults.Add(queryResult.QueryRequest.QueryId,
                                    queryResult);
                            }

                            CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId].WhenUpdated =
                                StaticValues.LastSyncDate;
                        }
                        else
                        {
                            return new ServiceResult<QueryResult>
                            {
                                Value = queryResult
                            };
                        }
                    }
                    else
                    {
                        // During a sync, this exact error text counts as an empty answer. The
                        // entry is stored or reset with no rows and stamped, so it counts as
                        // refreshed.
                        if (StaticValues.IsSyncing && result.Error == "Could not find anything useful")
                        {
                            if (!CacheService.CacheTransactions.QueryResults.ContainsKey(queryResult.QueryRequest.QueryId))
                            {
                                queryResult.WhenUpdated = StaticValues.LastSyncDate;
                                queryResult.QueryData = new List<Dictionary<string, object>>();
                                CacheService.CacheTransactions.QueryResults.Add(queryResult.QueryRequest.QueryId,
                                    queryResult);
                            }
                            else
                            {
                                CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId].WhenUpdated = StaticValues.LastSyncDate;
                                CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId].QueryData = new List<Dictionary<string, object>>();
                            }
                        }
                        else if(!queryResult.SaveQueryResult)
						{
                            // Outside that case, an unsaved query reports the error, while a saved
                            // one falls through and returns its cached entry with its older rows.
                            return new ServiceResult<QueryResult>(result.Error);
                        }
                    }

                    await CacheService.SaveCacheTransactions();
                    
                    return new ServiceResult<QueryResult>
                    {
                        Value = CacheService.CacheTransactions.QueryResults[queryResult.QueryRequest.QueryId]
                    };
                }
                else
                {
                    // A QueryResult whose IsSuccess is false is rejected without calling the
                    // handler.
                    return new ServiceResult<QueryResult>("Invalid QueryRequest");
                }
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<QueryResult>(e.Message);
            }
        }

        /// <summary>
        /// Errors and exceptions both yield an empty list, so a failure looks the same as a
        /// category with no queries.
        /// </summary>
        public async Task<List<SYRINOR.Core.Models.Query>> GetQueriesByCategoryNameAsync(string categoryName = "Dashboard")
        {
            try
            {
                var result = await GetQueryResult.Handle(new GetQueryResult(categoryName));
                if (result.IsSuccess)
                {
                    var apiWrapper =
                        JsonConvert.DeserializeObject<ApiWrapper<List<SYRINOR.Core.Models.Query>>>(result.Value);
                    return apiWrapper.Data;
                }

                return new List<SYRINOR.Core.Models.Query>();
            }
            catch (Exception e)
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new List<SYRINOR.Core.Models.Query>();
            }
        }

        public async Task GetQueriesFromForm(Form form)
        {
            // The helper returns mixed objects that are routed by exact type checks. Subclasses of
            // either type match neither check and are skipped.
            var resultList = QueryHelper.GetQueryResultFromForm(form, CacheService.CacheData.User.UserId);

            if (resultList.Count > 0)
            {
                foreach (var obj in resultList)
                {
                    if (obj.GetType() == typeof(QueryResult))
                        await GetQueryResultAsync((QueryResult)obj);
                    else if (obj.GetType() == typeof(ReportResult))
                        await ReportService.GetReportDataAsync((ReportResult)obj);
                }
            }
        }

		/// <summary>
		/// Only three Dashboard queries, picked by exact QueryName, are run, each with a single
		/// decimal UserId parameter for the cached user. The request from
		/// GenerateQueryRequestWithUserId only decides whether to run. The QueryResult built
		/// alongside it is what GetQueryResultAsync receives.
		/// </summary>
		public async Task GetChartData()
		{
            var querylist = await GetQueriesByCategoryNameAsync();
            foreach (var query in querylist)
            {
                if(query.QueryName == "Dashboard - User action performance"
					|| query.QueryName == "Dashboard - Transactions Actioned"
					|| query.QueryName == "Dashboard - My actions")
				{
					var queryRequest = QueryHelper.GenerateQueryRequestWithUserId(query, CacheService.CacheData.User.UserId);
					var queryResult = new QueryResult(
						new List<QueryParameter> { new QueryParameter { Name = "UserId", Value = CacheService.CacheData.User.UserId, Type = DataType.Decimal } }, query);

					if (queryRequest != null)
					{
						var result = await GetQueryResultAsync(queryResult);
						// The row count is blank when the call failed and Value is null.
						VisualHelper.Toast($"{query.QueryName}-{query.QueryId}: {result.Value?.QueryData?.Count}: ", true);
					}
				}
			}
		}
    }
}
