/*
 * Pairs an activity id with one named parameter's value, kept as a string, and that value's data
 * type id.
 */
namespace SYRINOR.Core.DTO
{
    public class ActivityPropertyMapping
    {
        public int ActivityId { get; set; }
        public string ActivityParameterTypeName { get; set; }
        public string ParameterValue { get; set; }
        public int DataTypeId { get; set; }
    }
}
