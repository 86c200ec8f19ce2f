/*
 * Pairs an app with a process by id; Id forwards reads and writes to AppProcessId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppProcess : ModelBase<int>
    {
        public override int Id { get => AppProcessId; set => AppProcessId = value; }

        public int AppProcessId { get; set; }

        public int AppId { get; set; }

        public int ProcessId { get; set; }
    }
}
