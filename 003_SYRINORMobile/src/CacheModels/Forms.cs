/*
 * Cache holder of workflow Form objects keyed by long. Data has no initialiser, so it starts null.
 */
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;

namespace SYRINOR.Mobile.CacheModels
{
    public class Forms
    {
        public Dictionary<long, Form> Data { get; set; }
    }
}
