using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class DataFilterViewModel

    /// <summary>
    /// Data filter editor with its datasets, sources, roles, tenants and sample results.
    /// </summary>
    public class DataFilterViewModel
    {
        #region Public Properties

        /// <summary>
        /// DataFilter
        /// </summary>
        public DataFilter DataFilter { get; set; }

        /// <summary>
        /// List of Results from DataSet.
        /// </summary>
        public IEnumerable<object> DataSetResultList { get; set; }

        /// <summary>
        /// List of Datasets related to Datafilter.
        /// </summary>
        public IEnumerable<DataSet> DataSetList { get; set; }

        /// <summary>
        /// List of Sources related to Datafilter.
        /// </summary>
        public IEnumerable<Source> SourceList { get; set; }

        /// <summary>
        /// List of Roles for Datafilter.
        /// </summary>
        public IEnumerable<Models.Workflow.Role> RoleList { get; set; }

        /// <summary>
        /// List of Tenants for Datafilter.
        /// </summary>
        public IEnumerable<Models.Tenant> TenantList { get; set; }

        #endregion
    }

    #endregion
}
