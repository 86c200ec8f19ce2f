/*
 * Holds a list of error strings plus an ApiWrapperLink, with no behavior.
 */
using System.Collections.Generic;
using SYRINOR.Core.DTO;

namespace SYRINOR.Mobile.Models
{
    public class ApiError
    {
        public List<string> Errors { get; set; }
        public ApiWrapperLink Links { get; set; }
    }
}
