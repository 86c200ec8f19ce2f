/*
 * Configures one dashboard item: the query that feeds it, its item type, chart type and theme, its
 * icon, its footer text and icon, a value range and chart display flags.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models
{
    public class Dashboard : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DashboardId;
            }
            set {
                DashboardId = value;
            }
        }
        public int DashboardId { get; set; }
        public string DashboardName { get; set; }
        public string DashboardDescription { get; set; }
        public bool IsActive { get; set; }
        public int DashboardItemTypeId { get; set; }
        public int ChartTypeId { get; set; }
        public int QueryId { get; set; }
        public int DashboardThemeId { get; set; }
        public string Icon { get; set; }
        public string FooterText { get; set; }
        public string FooterIcon { get; set; }
        /// <summary>
        /// Range limits are stored as whole numbers, so fractional bounds cannot be held here.
        /// </summary>
        public int MinValue { get; set; }
        public int MaxValue { get; set; }


        /// <summary>
        /// These display flags each default to false when they are not set.
        /// </summary>
        public bool ShowArea { get; set; }
        public bool ShowPoint { get; set; }
        public bool Stacked { get; set; }
    }
}
