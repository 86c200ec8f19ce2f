/*
 * One search hit: index, type, id, a long score and its source as a sequence of objects.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class Hit
    {
        public string Index { get; set; }
        public string Type { get; set; }
        public string Id { get; set; }
        public long Score { get; set; }
        public IEnumerable<object> Source { get; set; }
    }
}
