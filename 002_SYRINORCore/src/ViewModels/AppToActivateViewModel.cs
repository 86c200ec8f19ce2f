using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class AppToActivateViewModel

    /// <summary>
    /// App To Activate View Model.
    /// </summary>
    public class AppToActivateViewModel
    {

        #region Properties

        /// <summary>
        /// The app being activated, with lists for choosing and configuring its settings source.
        /// </summary>
        public AppViewModel AppViewModel { get; set; }

        /// <summary>
        /// List of all Databases for Application Settings Source.
        /// </summary>
        public IEnumerable<Source> DatabaseSourceList { get; set; }

        /// <summary>
        /// List of Source Types
        /// </summary>
        public IEnumerable<SourceType> SourceTypeList { get; set; }

        /// <summary>
        /// List of Grant Types
        /// </summary>
        public IEnumerable<GrantType> GrantTypeList { get; set; }

        /// <summary>
        /// List of Client Authentication Types
        /// </summary>
        public IEnumerable<ClientAuthenticationType> ClientAuthenticationTypeList { get; set; }

        /// <summary>
        /// List of Code Challenge Methods
        /// </summary>
        public IEnumerable<CodeChallengeMethod> CodeChallengeMethodList { get; set; }

        #endregion
    }

    #endregion
}
