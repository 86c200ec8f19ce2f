/*
 * Adds an untyped sequence of data items to an activity parameter type.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.DTO
{
    public class ActivityParameterTypeWithData : ActivityParameterType
    {
        public IEnumerable<object> Data { get; set; }
    }
}
