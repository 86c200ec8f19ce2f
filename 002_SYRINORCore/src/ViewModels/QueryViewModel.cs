using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region Class QueryViewModel

    /// <summary>
    /// Query editor with its categories, sources, REST types and source types.
    /// </summary>
    public class QueryViewModel
    {
        #region Public Properties

        /// <summary>
        /// Query.
        /// </summary>
        public Query Query { get; set; }

        /// <summary>
        /// List of Query Categories.
        /// </summary>
        public IEnumerable<QueryCategory> QueryCategoryList { get; set; }

        /// <summary>
        /// List of Sources.
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        /// <summary>
        /// List of Rest Types.
        /// </summary>
        public IEnumerable<RestType> RestTypeList { get; set; }

        /// <summary>
        /// List of Source Types
        /// </summary>
        public IEnumerable<SourceType> SourceTypeList { get; set; }

        #endregion
    }

    #endregion
}
