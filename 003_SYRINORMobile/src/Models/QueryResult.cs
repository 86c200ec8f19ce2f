/*
 * Wraps a query request, its returned rows and success and save flags. Both building constructors
 * mark the result successful and savable, while the empty constructor leaves both false.
 */
using System;
using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;

namespace SYRINOR.Mobile.Models
{
    public class QueryResult
    {

        public QueryResult()
        {
        }

        public QueryResult(List<QueryParameter> globalParameters = null, Query query = null)
        {
            QueryRequest = new QueryRequest();

            if (query != null)
            {
                QueryRequest.QueryId = query.QueryId;
                QueryRequest.QueryName = query.QueryName;
            }

            if (globalParameters == null)
            {
                // A null list of globals still yields an empty, non-null parameter list.
                QueryRequest.QueryParameterList =
                    new List<QueryParameter>();
            }
            else
            {
                try
                {
                    // Only the global parameter named userid, in any case, is kept; for example,
                    // [UserId, Region] keeps just UserId. If none matches, QueryParameterList
                    // stays as QueryRequest created it. A parameter with a null name throws, and
                    // the exception is logged.
                    var parameter = globalParameters.Find(x=>x.Name.ToLower() == "userid");
                    if (parameter != null)
                    {
                        QueryRequest.QueryParameterList =
                            new List<QueryParameter> {parameter};
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message ?? "");
                }
            }
            
            IsSuccess = true;
            SaveQueryResult = true;
        }

        public QueryResult(QueryRequest queryRequest)
        {
            QueryRequest = queryRequest;
            IsSuccess = true;
            SaveQueryResult = true;
        }

        public QueryRequest QueryRequest { get; set; }

        public List<Dictionary<string, object>> QueryData { get; set; }

        public bool IsSuccess { get; set; }
        
        public bool SaveQueryResult { get; set; }

        public DateTime WhenUpdated { get; set; }
    }
}
