/*
 * Holds one Language together with its Resource entries and the list of resource types those
 * entries can have.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class LanguageViewModel

    /// <summary>
    /// Language View Model.
    /// </summary>
    public class LanguageViewModel
    {
        #region Public Properties

        public Language Language { get; set; }
        public IEnumerable<Resource> ResourceList { get; set; }
        public IEnumerable<ResourceType> ResourceTypeList { get; set; }

        #endregion
    }

    #endregion
}
