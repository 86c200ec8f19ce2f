/*
 * Hands the page's web view to its bound menu view model and forwards each tap parameter, as text,
 * to that model's menu selection.
 */
using SYRINOR.Mobile.ViewModels;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [DesignTimeVisible(false)]
    public partial class MenuPage : ContentPage
    {
        MenuViewModel MenuViewModel => (MenuViewModel)BindingContext;

        public MenuPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates the WebView field.
            MenuViewModel.WebView = WebView;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var args = (TappedEventArgs)e;
            MenuViewModel.SelectMenu(args.Parameter.ToString());
        }
    }
}
