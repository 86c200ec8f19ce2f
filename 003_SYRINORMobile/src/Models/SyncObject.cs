/*
 * Declares SyncObject, a class with no members besides an empty parameterless constructor.
 */
using Akavache;
using SYRINOR.Mobile.Helpers;
using Controls.Models;
using Controls.ViewModel.Common;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Models
{
    public class SyncObject
    {
        public SyncObject()
        {
        }
    }
}
