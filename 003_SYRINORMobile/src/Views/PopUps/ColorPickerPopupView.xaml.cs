/*
 * Popup color picker that starts from the profile view model's edited color and, when the select
 * button fires, writes the picked color back, calls SelectColor and closes itself.
 */
using System;
using SYRINOR.Mobile.ViewModels;
using Spillman.Xamarin.Forms.ColorPicker;
using Xamarin.Forms;
using System.CodeDom.Compiler;
using SYRINOR.Mobile.Helpers;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Button = Xamarin.Forms.Button;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerPopupView : PopupPage
    {
        private ProfileViewModel ProfileViewModel { get; set; }
        
        public ColorPickerPopupView(ProfileViewModel viewModel)
        {
            InitializeComponent();
            ProfileViewModel = viewModel;
            // Seeds the picker so it opens on the color already being edited.
            ColorPickerViewModel.Color = viewModel.EditedColor;
            VisualHelper.SetPageSize(MainStackLayout);
            SelectButton.Command = new Command(Button_Clicked);
        }
        
        private async void Button_Clicked()
        {
            // Assigned before SelectColor so that call sees the newly picked color.
            ProfileViewModel.EditedColor = ColorPickerViewModel.Color;
            ProfileViewModel.SelectColor();
            // Closes only after the view model has been updated.
            await App.PopPopup(typeof(ColorPickerPopupView));
        }
    }
}
