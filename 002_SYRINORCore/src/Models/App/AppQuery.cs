/*
 * Ties an app to a query by id; Id is an alias for AppQueryId in base-class code.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppQuery : ModelBase<int>
    {
        public override int Id { get => AppQueryId; set => AppQueryId = value; }

        public int AppQueryId { get; set; }

        public int AppId { get; set; }

        public int QueryId { get; set; }
    }
}
