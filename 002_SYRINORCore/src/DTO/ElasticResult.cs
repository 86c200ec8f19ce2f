/*
 * Top level of a search response: time taken, timeout flag, shard counts and hit summary.
 */
namespace SYRINOR.Core.DTO
{
    public class ElasticResult
    {
        public long Took { get; set; }
        public bool TimedOut { get; set; }
        public Shards Shards { get; set; }
        public Hits Hits { get; set; }
    }
}
