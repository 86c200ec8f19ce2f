/*
 * Pairs an uploaded form file with the transaction type, process and form ids it belongs to.
 */
using Microsoft.AspNetCore.Http;

namespace SYRINOR.Core.DTO
{
    public class FileUploadObject
    {
        public IFormFile File { get; set; }
        public int TransactionTypeId { get; set; }
        public int ProcessId { get; set; }
        public int FormId { get; set; }
    }
}
