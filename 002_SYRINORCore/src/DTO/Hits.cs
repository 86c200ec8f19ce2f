/*
 * Summary of search hits: a total count object and the top score.
 */
namespace SYRINOR.Core.DTO
{
    public class Hits
    {
        public Total Total { get; set; }
        public long MaxScore { get; set; }
    }
}
