/*
 * Holds an email, start and end dates, a MustUnAuthorize flag and the terms text, with whether the
 * terms were accepted. Nothing here checks the order of the dates.
 */
using System;

namespace SYRINOR.Core.ViewModels
{

    #region class TenantSupportViewModel
    public class TenantSupportViewModel
    {
        #region Public Properties

        public string Email { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool MustUnAuthorize { get; set; }
        public bool AcceptedTerms { get; set; }
        public string Terms { get; set; }


        #endregion

    }
    #endregion
}
