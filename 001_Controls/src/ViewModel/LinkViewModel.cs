using System;
using Controls.ViewModel.Common;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a link field whose Value is the address opened in the browser.
    /// </summary>
    public class LinkViewModel : ControlBaseViewModel
    {
        public Command LinkClickedCommand { get; }
        public LinkViewModel()
        {
            this.LinkClickedCommand = new Command(LinkClicked);
        }
        async void LinkClicked()
        {
            // An empty Value opens nothing; an address that is not a URI is logged.
            if (!string.IsNullOrEmpty(this.Value))
            {
                try
                {
                    await Browser.OpenAsync(new Uri(this.Value), BrowserLaunchMode.SystemPreferred);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message ?? "");
                }
            }
        }
    }
}
