/*
 * Wraps a list of int ids; the constructor starts it empty rather than null.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class IntegerIdList
    {
        public IntegerIdList()
        {
            IdList = new List<int>();
        }

        public List<int> IdList { get; set; }
    }
}
