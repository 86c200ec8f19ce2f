/*
 * Holds a comment as separate HTML markup and CSS strings.
 */
namespace SYRINOR.Core.DTO
{
    public class Comment
    {
        public string css { get; set; }
        public string html { get; set; }
    }
}
