/*
 * Shared enumerations in which every member has an explicit number, and every enum starts at 1. A
 * zero or default value therefore matches no named member. Because the numbers are pinned,
 * reordering or inserting members does not shift existing values. Changing a number, however,
 * changes which member an existing integer maps to.
 */
namespace SYRINOR.Core.Enums
{
	public enum ActivityCategory
	{
		UserAction = 1,
		Connector = 2,
		Rule = 3,
		Notification = 4,
		Process = 5,
		System = 6,
		Integration = 7,
		Verticals = 8,
		Events = 9,
		Terminators = 10
	}
	/// <summary>
	/// Values run 1–18 with no gaps; Other is 15 rather than last, so a new member after Report
	/// would take 19.
	/// </summary>
	public enum ArchiveType
	{
		Form = 1,
		Process = 2,
		Transaction = 3,
		Query = 4,
		NotificationTemplate = 5,
		TransactionType = 6,
		Source = 7,
		SecurityGroup = 8,
		DataFilter = 9,
		Menu = 10,
		Tenant = 11,
		Schedule = 12,
		TransactionTable = 13,
		Favourite = 14,
		Other = 15,
		User = 16,
		Role = 17,
		Report = 18
	}
	public enum AuthenticationType
	{
		Web = 1,
		Windows = 2,
		Microsoft = 3,
		Google = 4,
		ForeSight = 5
	}
	public enum BatchStatus
	{
		Pending = 1,
		Completed = 2,
		Integrated = 3,
		Deleted = 4
	}
	public enum ColumnParameterType
	{
		Validation = 1,
		Info = 2,
		Selector = 3
	}

	/// <summary>
	/// Shares names with ControlType but not numbers: Grid is 2 here and 14 there. Casting an int
	/// across the two enums therefore picks a different member.
	/// </summary>
	public enum ColumnType
	{
		List = 1,
		Grid = 2,
		Info = 3,
		Attachments = 4,
		RoutingHistory = 5,
		Comments = 6,
		NestedGrid = 7
	}
	public enum ControlType
	{
		TextBox = 1,
		SpinEdit = 2,
		DatePicker = 3,
		DropDownList = 4,
		Finder = 5,
		CheckBox = 6,
		Image = 7,
		Link = 8,
		Label = 9,
		Radio = 10,
		DateTimePicker = 11,
		TimePicker = 12,
		FileUpload = 13,
		Grid = 14,
		TextArea = 15,
		Calculated = 16,
		RoutingHistory = 17,
		RoutingAttachments = 18,
		RoutingComments = 19,
		Urgency = 20,
		Signature = 21,
		Info = 22,
		Location = 23,
		LocationViewer = 24,
		Site = 25
	}
	public enum CustomTableType
	{
		VirtualData = 1,
		LocalData = 2
	}
	/// <summary>
	/// Long is 6, placed after YesNo, so the numeric order does not group the numeric types
	/// together.
	/// </summary>
	public enum DataType
	{
		Text = 1,
		Integer = 2,
		Decimal = 3,
		DateTime = 4,
		YesNo = 5,
		Long = 6
	}
	public enum DeviceType
	{
		Android = 1,
		Apple = 2,
		Microsoft = 3,
		Unknown = 4
	}
	/// <summary>
	/// Its numbering differs from LinkOperator: LessThan is 8 here but 3 there, so the two cannot
	/// be converted by value.
	/// </summary>
	public enum FilterType
	{
		Contains = 1,
		NotContains = 2,
		Equals = 3,
		NotEqual = 4,
		StartsWith = 5,
		EndsWith = 6,
		GreaterThan = 7,
		LessThan = 8,
		InRange = 9
	}

	/// <summary>
	/// None is 6, not 0, so default(GrantType) is not None. LinkOperator.None (8) and
	/// RFQVendorAttachmentsToKeep.None (1) follow the same pattern.
	/// </summary>
	public enum GrantType
	{
		AuthorizationCode = 1,
		AuthorizationCodeWithPKCE = 2,
		Implicit = 3,
		PasswordCredentials = 4,
		ClientCredentials = 5,
		None = 6,
		BasicAuthentication = 7,
		Identity4Sight = 8
	}
	public enum IntegrationStatus
	{
		Waiting = 1,
		Processing = 2,
		Complete = 3,
		Error = 4,
		Deleted = 5,
		Replaced = 6
	}
	public enum LicenseType
	{
		Users = 1,
		Transactions = 2,
		TransactionsMonthly = 3,
		PortalUsers = 4,
		PortalTransactions = 5,
		PortalMonthlyTransactions = 6,
		App = 7
	}
	/// <summary>
	/// Ok=1, Warning=2 and Error=3, so numeric comparison ranks them in that order; ResponseType
	/// also uses 2 for Warning and 3 for Error.
	/// </summary>
	public enum LicenseStatusType
	{
		Ok = 1,
		Warning = 2,
		Error = 3,
	}
	public enum LinkOperator
	{
		Equal = 1,
		BiggerThan = 2,
		LessThan = 3,
		BiggerOrEqual = 4,
		LessOrEqual = 5,
		In = 6,
		Between = 7,
		None = 8
	}
	/// <summary>
	/// Numbers match DateTime.Month, so (MonthOfYear)date.Month converts directly; for example, 3
	/// becomes March.
	/// </summary>
	public enum MonthOfYear
	{
		January = 1,
		February = 2,
		March = 3,
		April = 4,
		May = 5,
		June = 6,
		July = 7,
		August = 8,
		September = 9,
		October = 10,
		November = 11,
		December = 12
	}
	public enum QueryCategory
	{
		Finder = 1,
		Info = 2,
		Process = 3,
		Validation = 4,
		Selector = 5,
		System = 6,
		Filter = 7,
		Rule = 8,
		Generic = 9,
		TimeManagement = 10,
		Event = 11,
		Intergration = 12,
		Dashboard = 13,
		APRecon = 14,
		RFQ = 15,
		RecurringBilling = 16
	}

	public enum QueryValidationType
	{
		Test = 1,
		Execute = 2,
		Save = 3
	}
	/// <summary>
	/// Values rise from 1 to 5 in the listed order, so comparing them numerically follows that
	/// sequence.
	/// </summary>
	public enum RFQStatus
	{
		AddVendors = 1,
		SendRFQ = 2,
		SubmitResponse = 3,
		AwardOrder = 4,
		Complete = 5
	}
	public enum RFQVendorAttachmentsToKeep
	{
		None = 1,
		AwardedVendor = 2,
		All = 3
	}

	public enum RFQVendorType
	{
        ERP = 1,
        ERPPreferred = 2,
        ERPHistoric = 3,
        Transaction = 4,
        New = 5,
        CSD = 6,
    }
	public enum Recurrence
	{
		OnceOnly = 1,
		Minutes = 2,
		Hours = 3,
		Days = 4,
		Weeks = 5,
		Month = 6
	}

	public enum ReportCategoryEnum
	{
		Workflow = 1,
		Transactions = 2,
		RFQ = 3
	}
	public enum ReportExportFormat
	{
		PDF = 1,
		Excel = 2,
		Word = 3
	}

	public enum ReportType
	{
		PowerBI = 1,
		SSRS = 2,
		HTML = 3,
		Info = 4,
		Crystal = 5,
		Word = 6,
		RDL = 7,
		XtraReport = 8
	}

	public enum ResourceType
	{
		Errors = 1,
		Forms = 2,
		Process = 3,
		System = 4,
		Data = 5
	}
	public enum ResponseType
	{
		Info = 1,
		Warning = 2,
		Error = 3,
		Success = 4,
		Other = 5,
		Offline = 6
	}
	/// <summary>
	/// Values follow alphabetical order of the verb names, not any HTTP-defined numbering.
	/// </summary>
	public enum RestType
	{
		DELETE = 1,
		GET = 2,
		POST = 3,
		PUT = 4
	}
	public enum RoutingAction
	{
		Approve = 1,
		Back = 2,
		Discard = 3,
		Hold = 4,
		AdHoc = 5,
		ReturnToOriginator = 6,
		Start = 7,
		End = 8,
		Wait = 9,
		Resubmit = 10,
		ResubmitToPrevious = 11,
		Reply = 12,
		ReAllocate = 13,
		Reassign = 14,
		Save = 15
	}
	public enum RoutingStatus
	{
		MustRoute = 1,
		Routing = 2,
		Complete = 3,
		Error = 4,
		AwaitingDependancy = 5
	}
	public enum SearchArea
	{
		App = 1,
		DataFilter = 2,
		DataSource = 3,
		Event = 4,
		Form = 5,
		LocalData = 6,
		MenuItem = 7,
		NotificationTemplate = 8,
		OrgStructure = 9,
		Process = 10,
		Query = 11,
		Report = 12,
		Role = 13,
		Schedule = 14,
		SecurityGroup = 15,
		Tenant = 16,
		TransactionTable = 17,
		TransactionType = 18,
		User = 19,
		VirtualData = 20,
		Workflow = 21,
		XmlMapping = 22
	}
	public enum SearchReIndexStatus
	{
		Pending = 1,
		Done = 2,
		Error = 3,
		Processing = 4
	}
	public enum SelectedFormPropertyType
	{
		Form = 1,
		Row = 2,
		Column = 3,
		Field = 4,
		GridColumn = 5,
		GridColumnField = 6
	}
	public enum ServiceType
	{
		BlobStorage = 1,
		SendGrid = 2,
		EventGrid = 3,
		PowerBI = 4
	}

	/// <summary>
	/// No member has value 4. Casting 4 yields an unnamed value, and Enum.IsDefined returns false
	/// for it.
	/// </summary>
	public enum SourceTypes
	{
		MSSQL = 1,
		REST = 2,
		SOAP = 3,
		FileSystem = 5,
		BlobStorage = 6,
		SharePoint = 7,
		SageIntacct = 8
	}
	public enum TimeManagementType
	{
		Manual = 1,
		Query = 2,
		OrgStructure = 3
	}
	/// <summary>
	/// Last is its own member with value 5, right after Fourth, so it cannot be told from a fifth
	/// position by number alone.
	/// </summary>
	public enum TimeOfMonthToRun
	{
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4,
		Last = 5
	}
	public enum TransactionStatus
	{
		Created = 1,
		Published = 2,
		Workflow = 3,
		Finalized = 4,
		Deleted = 5
	}
	public enum TransactionTableType
	{
		List = 1,
		Grid = 2
	}
	public enum UserType
	{
		Full = 1,
		Portal = 2,
		Support = 3
	}
}
