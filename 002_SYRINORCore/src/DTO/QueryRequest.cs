using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Asks the server to run a stored query with the given parameters.
    /// </summary>
    public class QueryRequest
    {
        public int QueryId { get; set; }
        public string QueryName { get; set; }
        public IEnumerable<QueryParameter> QueryParameterList { get; set; }
    }
}
