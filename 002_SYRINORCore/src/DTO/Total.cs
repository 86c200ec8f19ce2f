/*
 * Hit total: a count value and a relation string qualifying it.
 */
namespace SYRINOR.Core.DTO
{
    public class Total
    {
        public long Value { get; set; }
        public string Relation { get; set; }
    }
}
