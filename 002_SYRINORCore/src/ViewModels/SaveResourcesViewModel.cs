/*
 * Carries a batch of Resource entries together with the id of the language they are saved under.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class SaveResourcesViewModel

    public class SaveResourcesViewModel
    {
        #region Public Properties

        public int LanguageId { get; set; }

        public IEnumerable<Resource> Resources { get; set; }

        #endregion
    }

    #endregion
}
