/*
 * Holds one LocalData item with its role links, plus the sources, roles, other local data entries
 * and data types offered while it is edited.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class LocalDataViewModel

    /// <summary>
    /// Local Data View Model.
    /// </summary>
    public class LocalDataViewModel
    {
        #region Public Properties

        public LocalData LocalData { get; set; }
        public IEnumerable<LocalDataRole> LocalDataRoles { get; set; }
        public IEnumerable<Source> SourceList { get; set; }
        public IEnumerable<Models.Workflow.Role> RolesList { get; set; }
        public IEnumerable<LocalData> LocalDataList { get; set; }
        /// <summary>
        /// Written as Models.Global because that namespace is not imported in this file.
        /// </summary>
        public IEnumerable<Models.Global.DataType> DataTypeList { get; set; }

        #endregion
    }

    #endregion
}
