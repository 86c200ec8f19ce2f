/*
 * Each time the login page appears, it makes sure a main-page width of at least 60 is stored in
 * StaticValues, then calls Init on its view model.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GetScreenDymensions();
        }

        public async void GetScreenDymensions()
        {
            // A stored width under 60 counts as not yet measured, so the stored value is read once
            // and later appearances skip the waiting loops.
            if (StaticValues.ScreenWidth < 60)
            {
                while (Application.Current.MainPage == null)
                {
                    await MainPageHelper.Wait(250);
                }

                // Keeps waiting until layout gives the main page a width of at least 60.
                while (Application.Current.MainPage.Width < 60)
                {
                    await MainPageHelper.Wait(250);
                }

                StaticValues.ScreenWidth = Application.Current.MainPage.Width;
            }

            ((LoginViewModel)BindingContext).Init();
        }
    }
}
