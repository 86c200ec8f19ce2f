using System.Collections.Generic;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Core.ViewModels
{
    #region class SourceViewModel

    /// <summary>
    /// Source editor lookups for type and OAuth-style grant and client authentication options.
    /// </summary>
    public class SourceViewModel
    {
        #region Public Properties

        /// <summary>
        /// Source.
        /// </summary>
        public Source Source { get; set; }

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
