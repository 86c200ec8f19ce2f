/*
 * Holds one routing comment as separate css and html strings.
 */
namespace SYRINOR.Mobile.Models
{
    public class RoutingComment
    {
        public string css { get; set; }
        public string html { get; set; }
    }
}
