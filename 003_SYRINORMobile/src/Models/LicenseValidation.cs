/*
 * Pairs a date with an about view model.
 */
using System;
using SYRINOR.Core.ViewModels;

namespace SYRINOR.Mobile.Models
{
    public class LicenseValidation
    {
        public DateTime Date { get; set; }
        public AboutViewModel AboutViewModel { get; set; }

        public LicenseValidation()
        {

        }
    }
}
