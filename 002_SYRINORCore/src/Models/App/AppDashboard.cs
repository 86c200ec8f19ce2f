/*
 * Joins an app to a dashboard by id; Id and AppDashboardId share one stored key value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppDashboard : ModelBase<int>
    {
        public override int Id { get => AppDashboardId; set => AppDashboardId = value; }

        public int AppDashboardId { get; set; }

        public int AppId { get; set; }

        public int DashboardId { get; set; }
    }
}
