using SYRINOR.Core.Enums;

namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Named value handed to a query or report; Type says how Value is to be read.
    /// </summary>
    public class QueryParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public DataType Type { get; set; }
    }
}
