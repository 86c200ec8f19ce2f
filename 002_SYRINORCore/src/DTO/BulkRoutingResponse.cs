/*
 * Reports whether a bulk routing call succeeded, with any error messages it collected.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class BulkRoutingResponse
    {
        public IEnumerable<string> Errors { get; set; }
        public bool IsSuccess { get; set; }
    }
}
