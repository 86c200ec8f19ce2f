using System;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{

    #region class TenantRegisterViewModel

    /// <summary>
    /// Tenant registration with the registering user's details.
    /// </summary>
    public class TenantRegisterViewModel
    {

        #region Public Properties

        public Tenant Tenant { get; set; }
        public string Username { get; set; }
        // Needed to properly display this record on tenant details page to the administrator
        public string Firstname { get; set; }
        public string Lastname { get; set; }

        // Needed in order to hyperlink this record on tenant details page to the administrator
        public Guid ObjectId { get; set; }
        public string ActivationUrl { get; set; }

        #endregion
    }

    #endregion
}
