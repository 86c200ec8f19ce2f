/*
 * Holds a single self link string for a wrapped API response.
 */
namespace SYRINOR.Core.DTO
{
    public class ApiWrapperLink
    {
        public string self { get; set; }
    }
}
