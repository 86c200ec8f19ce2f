/*
 * Batch status id and its name; the overridden Id always reflects BatchStatusId because it
 * forwards both ways.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class BatchStatus : ModelBase<int>
    {
        public override int Id
        {
            get { return BatchStatusId; }
            set { BatchStatusId = value; }
        }

        public int BatchStatusId { get; set; }
        public string BatchStatusName { get; set; }
    }
}
