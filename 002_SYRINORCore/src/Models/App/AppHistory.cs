/*
 * Records a comment against an app with audit data; Id forwards to AppHistoryId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppHistory : ModelAuditBase<int>
    {
        public override int Id { get => AppHistoryId; set => AppHistoryId = value; }

        public int AppHistoryId { get; set; }

        public int AppId { get; set; }

        public string Comments { get; set; }
    }
}
