/*
 * Shard counts for a search: total, successful, skipped and failed.
 */
namespace SYRINOR.Core.DTO
{
    public class Shards
    {
        public long Total { get; set; }
        public long Successful { get; set; }
        public long Skipped { get; set; }
        public long Failed { get; set; }
    }
}
