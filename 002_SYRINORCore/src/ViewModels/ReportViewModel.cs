/*
 * Holds one Report with the choices used to set it up: report types, categories, queries, Power BI
 * report types, sources and roles.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class ReportViewModel

    /// <summary>
    /// Report View Model.
    /// </summary>
    public class ReportViewModel
    {
        #region Public Properties

        public Report Report { get; set; }
        public IEnumerable<ReportType> ReportTypeList { get; set; }
        public IEnumerable<ReportCategory> ReportCategoryList { get; set; }
        public IEnumerable<Query> QueriesList { get; set; }
        public IEnumerable<PowerBiReportType> PowerBiReportTypeList { get; set; }
        /// <summary>
        /// The report-role links, kept separate from RolesList below, which holds the workflow
        /// roles themselves.
        /// </summary>
        public IEnumerable<ReportRole> ReportRoles { get; set; }
        public IEnumerable<Models.Workflow.Role> RolesList { get; set; }
        public IEnumerable<Source> SourcesList { get; set; }

        #endregion
    }

    #endregion
}
