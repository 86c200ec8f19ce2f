/*
 * Reports, for one long id, whether the delete took place.
 */
namespace SYRINOR.Core.DTO
{
    public class DeleteResponse
    {
        public long Id { get; set; }
        public bool Deleted { get; set; }
    }
}
