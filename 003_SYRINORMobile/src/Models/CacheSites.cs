/*
 * Wraps a list of Site records, started empty so Sites is never null until replaced.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Mobile.Models
{
    public class CacheSites
    {
        public CacheSites()
        {
            Sites = new List<Site>();
        }

        public List<Site> Sites { get; set; }
    }
}
