/*
 * Link row pairing an AppId with a DataFilterId; the inherited Id reads and writes
 * AppDataFilterId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppDataFilter : ModelBase<int>
    {
        public override int Id { get => AppDataFilterId; set => AppDataFilterId = value; }

        public int AppDataFilterId { get; set; }

        public int AppId { get; set; }

        public int DataFilterId { get; set; }
    }
}
