using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region Class QueryRestViewModel

    /// <summary>
    /// REST query settings; RestType is also held apart from the list.
    /// </summary>
    public class QueryRestViewModel
    {
        #region Public Properties

        /// <summary>
        /// QueryRest.
        /// </summary>
        public QueryRest QueryRest { get; set; }

        /// <summary>
        /// Query Rest Rest Type.
        /// </summary>
        public virtual RestType RestType { get; set; }

        /// <summary>
        /// List of Rest Types.
        /// </summary>
        public IEnumerable<RestType> RestTypeList { get; set; }

        #endregion
    }

    #endregion
}
