/*
 * Defines the fixed set of application areas as static instances of an Enumeration subclass, each
 * pairing an int id with a name equal to its field name.
 */
namespace SYRINOR.Core.Enums
{
    public class AreaEnum : Enumeration
    {
        /// <summary>
        /// Both constructors are public, so code elsewhere can create areas beyond the listed ones;
        /// the (id, name) one passes both straight to the Enumeration base.
        /// </summary>
        public AreaEnum() { }
        public AreaEnum(int id, string name) : base(id, name) { }

        /// <summary>
        /// Each area is built once when the class is first used and then shared; ids here run 1 to
        /// 19 in order.
        /// </summary>
        public static readonly AreaEnum Routing = new AreaEnum(1, "Routing");
        public static readonly AreaEnum Form = new AreaEnum(2, "Form");
        public static readonly AreaEnum Process = new AreaEnum(3, "Process");
        public static readonly AreaEnum Transaction = new AreaEnum(4, "Transaction");
        public static readonly AreaEnum Query = new AreaEnum(5, "Query");
        public static readonly AreaEnum NotificationTemplate = new AreaEnum(6, "NotificationTemplate");
        public static readonly AreaEnum Source = new AreaEnum(7, "Source");
        public static readonly AreaEnum SecurityGroup = new AreaEnum(8, "SecurityGroup");
        public static readonly AreaEnum DataFilter = new AreaEnum(9, "DataFilter");
        public static readonly AreaEnum MenuItem = new AreaEnum(10, "MenuItem");
        public static readonly AreaEnum Tenant = new AreaEnum(11, "Tenant");
        public static readonly AreaEnum Schedule = new AreaEnum(12, "Schedule");
        public static readonly AreaEnum User = new AreaEnum(13, "User");
        public static readonly AreaEnum Role = new AreaEnum(14, "Role");
        public static readonly AreaEnum Report = new AreaEnum(15, "Report");
        public static readonly AreaEnum Language = new AreaEnum(16, "Language");
        public static readonly AreaEnum VirtualData = new AreaEnum(17, "VirtualData");
        public static readonly AreaEnum TimeManagement = new AreaEnum(18, "TimeManagement");
        public static readonly AreaEnum Event = new AreaEnum(19, "Event");
        /// <summary>
        /// Numbering resumes at 21; no listed area has id 20, and ids from here run up to 28.
        /// </summary>
        public static readonly AreaEnum OrgStructure = new AreaEnum(21, "OrgStructure");
        public static readonly AreaEnum TransactionType = new AreaEnum(22, "TransactionType");
        public static readonly AreaEnum LocalData = new AreaEnum(23, "LocalData");
        public static readonly AreaEnum Integration = new AreaEnum(24, "Integration");
        /// <summary>
        /// Other, at 25, is not last: TransactionTable, Permission and SecurityGroupPermission
        /// follow with ids 26 to 28.
        /// </summary>
        public static readonly AreaEnum Other = new AreaEnum(25, "Other");
        public static readonly AreaEnum TransactionTable = new AreaEnum(26, "TransactionTable");
        public static readonly AreaEnum Permission = new AreaEnum(27, "Permission");
        public static readonly AreaEnum SecurityGroupPermission = new AreaEnum(28, "SecurityGroupPermission");

    }
}
