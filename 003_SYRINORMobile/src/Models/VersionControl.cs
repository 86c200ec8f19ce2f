/*
 * Pairs a version string with a flag marking whether it is in review.
 */
namespace SYRINOR.Mobile.Models
{
    public class VersionControl
    {
        public string Version { get; set; }
        public bool InReview { get; set; }
    }
}
