/*
 * Ties an app to a data set by their ids; setting Id also sets AppDataSetId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.App
{
    public class AppDataSet : ModelBase<int>
    {
        public override int Id { get => AppDataSetId; set => AppDataSetId = value; }

        public int AppDataSetId { get; set; }

        public int AppId { get; set; }

        public int DataSetId { get; set; }
    }
}
