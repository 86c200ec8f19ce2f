/*
 * Captures a drawn signature in a popup. Saving renders the pad to a PNG stream and hands it to
 * the profile view model if one was given. Both save and cancel close the popup through
 * App.PopPopup.
 */
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using System;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignaturePopup
    {
        private ProfileViewModel ProfileViewModel { get; set; }

        private FieldView FieldView { get; set; }

        /// <summary>
        /// With the default null view model, saving only closes the popup.
        /// </summary>
        public SignaturePopup(ProfileViewModel viewModel = null)
        {
            InitializeComponent();
            ProfileViewModel = viewModel;
        }

        public SignaturePopup(FieldView fieldView)
        {
            InitializeComponent();
            FieldView = fieldView;
        }

        private async void CancelSignature(object sender, EventArgs e)
        {
            await App.PopPopup(typeof(SignaturePopup));
        }

        private void SaveSignature(object sender, EventArgs e)
        {
            AssignSignature();
        }

        /// <summary>
        /// Because this is async void, SaveSignature cannot await it and returns before the image
        /// is captured.
        /// </summary>
        public async void AssignSignature()
        {
            var image = await SignaturePadView.GetImageStreamAsync(SignaturePad.Forms.SignatureImageFormat.Png, true, true);

            if (ProfileViewModel != null)
            {
                ProfileViewModel.SaveSignature(image);
            }

            // The popup closes whether or not a view model received the image.
            await App.PopPopup(typeof(SignaturePopup));
        }
    }
}
