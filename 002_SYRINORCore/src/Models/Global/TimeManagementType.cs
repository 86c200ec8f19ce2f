/*
 * Plain id-and-name pair with no base class and no Id alias.
 */
namespace SYRINOR.Core.Models.Global
{
    public class TimeManagementType
    {
        public int TimeManagementTypeId { get; set; }

        public string TimeManagementTypeName { get; set; }
    }
}
