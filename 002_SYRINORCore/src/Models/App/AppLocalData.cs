/*
 * Pairs an app with a LocalDataId; Id and AppLocalDataId are two names for one stored value.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppLocalData : ModelBase<int>
    {
        public override int Id { get => AppLocalDataId; set => AppLocalDataId = value; }

        public int AppLocalDataId { get; set; }

        public int AppId { get; set; }

        public int LocalDataId { get; set; }
    }
}
