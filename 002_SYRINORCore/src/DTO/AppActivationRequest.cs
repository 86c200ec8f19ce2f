/*
 * Asks for an app, by id, to be activated with a list of updated sources.
 */
using System.Collections.Generic;

namespace SYRINOR.Core.DTO
{
    public class AppActivationRequest
    {
        public int AppId { get; set; }
        public List<UpdatedSource> UpdatedSources { get; set; }

    }
}
