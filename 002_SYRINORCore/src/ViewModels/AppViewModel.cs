/*
 * Gathers one App with the lists of everything attached to it (modules, sources, queries, forms,
 * processes, reports, data sets, schedules, resources and more) into one object with no logic. The
 * lists are concrete List<T>, so a caller can add to them in place. Each one stays null until it
 * is assigned.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.App;
using SYRINOR.Core.Models.Integration;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class AppViewModel

    public class AppViewModel
    {
        #region Properties

        public App App { get; set; }
        public List<Module> ModuleList { get; set; }
        public List<TransactionType> TransactionTypeList { get; set; }
        public List<Source> SourceList { get; set; }
        public List<Query> QueryList { get; set; }
        /// <summary>
        /// Qualified with Models.Workflow so that Form binds to the workflow form type even though
        /// several model namespaces are imported.
        /// </summary>
        public List<Models.Workflow.Form> FormList { get; set; }
        public List<Process> ProcessList { get; set; }
        public List<Dashboard> DashboardList { get; set; }
        public List<NotificationTemplate> NotificationTemplateList { get; set; }
        public List<Models.Workflow.Role> RoleList { get; set; }
        public List<MappingXml> MappingXMLList { get; set; }
        public List<OrgStructure> OrgStructureList { get; set; }
        public List<Report> ReportList { get; set; }
        public List<DataFilter> DataFilterList { get; set; }
        public List<DataSet> DataSetList { get; set; }
        public List<FileStore> FileStoreList { get; set; }
        public List<Schedule> ScheduleList { get; set; }
        public List<LocalData> LocalDataList { get; set; }
        public List<VirtualData> VirtualDataList { get; set; }
        /// <summary>
        /// The values are untyped object rows, so consumers must cast or serialize them. What the
        /// int key identifies is set by whoever fills the dictionary.
        /// </summary>
        public Dictionary<int, IEnumerable<object>> LocalDataEditList { get; set; }
        public List<Resource> ResourceList { get; set; }
        public List<TransactionTable> TransactionTableList { get; set; }
        public List<TransactionField> TransactionFieldList { get; set; }
        public List<IntegrationTemplate> IntegrationTemplateList { get; set; }
        #endregion
    }

    #endregion
}
