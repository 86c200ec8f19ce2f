/*
 * Stores a dashboard's id and caption and whether it is marked deleted.
 */
namespace SYRINOR.Core.DTO
{
    public class DashboardStorage
    {
        public int DashboardId { get; set; }
        public string DashboardCaption { get; set; }
        public bool IsDeleted { get; set; }
    }
}
