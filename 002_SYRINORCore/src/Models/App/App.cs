/*
 * Describes one app: its identity, version strings, licensing flags, help and policy links, a logo
 * file and link lists that tie it by id to modules, forms, processes, reports and other items. The
 * constructor gives every collection except AppDependencyList an empty list. Id is an alias for
 * AppId, for code that works through the base type.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models.App
{
    public class App : ModelAuditBase<int>
    {
        /// <summary>
        /// Pre-creating the lists lets callers add to them at once without null checks. Logo starts
        /// as a new FileStore while LogoId stays 0 until it is set.
        /// </summary>
        public App()
        {
            Logo = new FileStore();
            AppModuleList = new List<AppModule>();
            AppTransactionTypeList = new List<AppTransactionType>();
            AppRoleList = new List<AppRole>();
            AppSourceList = new List<AppSource>();
            AppQueryList = new List<AppQuery>();
            AppFormList = new List<AppForm>();
            AppProcessList = new List<AppProcess>();
            AppDashboardList = new List<AppDashboard>();
            AppMappingXmlList = new List<AppMappingXml>();
            AppNotificationTemplateList = new List<AppNotificationTemplate>();
            AppOrgStructureList = new List<AppOrgStructure>();
            AppReportList = new List<AppReport>();
            AppDataFilterList = new List<AppDataFilter>();
            AppHistoryList = new List<AppHistory>();
            AppDataSetList = new List<AppDataSet>();
            AppImageList = new List<AppImage>();
            AppScheduleList = new List<AppSchedule>();
            AppLocalDataList = new List<AppLocalData>();
            AppVirtualDataList = new List<AppVirtualData>();
            AppFileList = new List<AppFile>();
            AppResourceList = new List<AppResource>();
            AppTransactionTableList = new List<AppTransactionTable>();
            AppTransactionFieldList = new List<AppTransactionField>();
            AppIntegrationTemplateList = new List<AppIntegrationTemplate>();
        }

        /// <summary>
        /// Getter and setter both forward to AppId, so Id = 7 makes AppId read 7 and the reverse
        /// holds too.
        /// </summary>
        public override int Id { get => AppId; set => AppId = value; }

        public int AppId { get; set; }

        public string AppName { get; set; }

        public string AppDescription { get; set; }

        public string AppIdentifier { get; set; }

        /// <summary>
        /// AppVersion and ProductVersion are plain strings, and no format is checked in this class.
        /// </summary>
        public string AppVersion { get; set; }

        public string ProductVersion { get; set; }

        public string Publisher { get; set; }

        /// <summary>
        /// These flags are independent; nothing here ties them together, so IsFree and IsLicensed
        /// can both be true.
        /// </summary>
        public bool IsActive { get; set; }

        public bool IsFree { get; set; }

        public bool IsLicensed { get; set; }

        public bool IsCreated { get; set; }

        /// <summary>
        /// Kept separately from the Logo navigation property; assigning one does not update the
        /// other in this class.
        /// </summary>
        public long LogoId { get; set; }

        public string HelpLink { get; set; }

        public string AboutLink { get; set; }

        public string PrivacyLink { get; set; }

        public string TermsLink { get; set; }

        public int AppDependencyId { get; set; }

        public string WriteUp { get; set; }

        /// <summary>
        /// As a non-nullable DateTime it reads DateTime.MinValue until it is assigned, never null.
        /// </summary>
        public DateTime WhenValidated { get; set; }

        public string AppData { get; set; }

        public virtual FileStore Logo { get; set; }

        public virtual List<AppModule> AppModuleList { get; set; }

        public virtual List<AppTransactionType> AppTransactionTypeList { get; set; }

        public virtual List<AppSource> AppSourceList { get; set; }

        public virtual List<AppQuery> AppQueryList { get; set; }

        public virtual List<AppForm> AppFormList { get; set; }

        public virtual List<AppProcess> AppProcessList { get; set; }

        public virtual List<AppDashboard> AppDashboardList { get; set; }

        public virtual List<AppRole> AppRoleList { get; set; }

        public virtual List<AppNotificationTemplate> AppNotificationTemplateList { get; set; }

        public virtual List<AppMappingXml> AppMappingXmlList { get; set; }

        public virtual List<AppOrgStructure> AppOrgStructureList { get; set; }

        public virtual List<AppReport> AppReportList { get; set; }

        public virtual List<AppDataFilter> AppDataFilterList { get; set; }

        public virtual List<AppDataSet> AppDataSetList { get; set; }

        public virtual List<AppHistory> AppHistoryList { get; set; }

        public virtual List<AppImage> AppImageList { get; set; }

        public virtual List<AppFile> AppFileList { get; set; }

        public virtual List<AppSchedule> AppScheduleList { get; set; }

        public virtual List<AppLocalData> AppLocalDataList { get; set; }

        public virtual List<AppVirtualData> AppVirtualDataList { get; set; }

        public virtual List<AppResource> AppResourceList { get; set; }

        public virtual List<AppTransactionTable> AppTransactionTableList { get; set; }

        public virtual List<AppTransactionField> AppTransactionFieldList { get; set; }

        /// <summary>
        /// Not created by the constructor, so on a new App this list is null until assigned, unlike
        /// every other list here.
        /// </summary>
        public virtual List<AppDependency> AppDependencyList { get; set; }

        public virtual List<AppIntegrationTemplate> AppIntegrationTemplateList { get; set; }
    }
}
