/*
 * Outcome of an Excel import: names of imported items and error messages.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class ImportExcelStatus
    {
        public List<string> ImportedItems { get; set; }
        public List<string> Errors { get; set; }
    }
}
