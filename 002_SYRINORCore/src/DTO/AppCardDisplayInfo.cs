/*
 * Bundles an app model with lists of its related forms and processes for card display.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models.App;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Core.DTO
{
    public class AppCardDisplayInfo
    {
        public App App { get; set; }
        public List<Form> FormList { get; set; }
        public List<Process> ProcessList { get; set; }
    }
}
