/*
 * Identifies a custom data record by its id and numeric custom table type.
 */
namespace SYRINOR.Core.DTO
{
    public class AppCustomDataIdItem
    {
        public int Id { get; set; }
        public int CustomTableType { get; set; }
    }
}
