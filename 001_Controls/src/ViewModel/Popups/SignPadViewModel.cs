/*
 * Backs a signature pad popup that saves the drawing as a PNG named after UniqueId and returns it
 * through Task. Init deletes a previous file for a given id and takes a new UniqueId. Ok writes
 * the image, builds MediaFile and closes, and ClosePopup completes Task with MediaFile.
 */
using Controls.Helpers;
using Controls.Models;
using Controls.ViewModelParameters;

using SignaturePad.Forms;

using System;
using System.IO;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Controls.ViewModel.Popups
{
    public class SignPadViewModel : SignPadParameters
    {
        public SignPadViewModel()
        {
        }

        public SignaturePadView SignaturePadView { get; set; }
        /// <summary>
        /// This class never creates Task, so a caller must assign it before the popup can close.
        /// </summary>
        public TaskCompletionSource<LocalMediaFile> Task { get; set; }

        public void Init(string uniqueId = "")
        {
            if (!string.IsNullOrEmpty(uniqueId))
            {
                var fileLocation = MediaHelper.StoreLocation(uniqueId + ".png");
                File.Delete(fileLocation);
            }
            UniqueId = MediaHelper.UniqueId;
        }

        public override void ClearSignature()
        {
            base.ClearSignature();
            SignaturePadView.Clear();
        }

        public override async void Ok()
        {
            base.Ok();
            var fileLocation = MediaHelper.StoreLocation(UniqueId + ".png");

            try
            {
                var sigImageStream = await SignaturePadView.GetImageStreamAsync(SignatureImageFormat.Png, false, true);
                using (var dbImageFileOutputStream = new FileStream(fileLocation, FileMode.Create))
                {
                    sigImageStream.CopyTo(dbImageFileOutputStream);
                }
                MediaFile = new LocalMediaFile(UniqueId);
            }
            catch (Exception ex)
            {
                // If saving fails, MediaFile keeps its earlier value and the popup still closes,
                // returning that value.
                Console.WriteLine(ex.Message ?? "");
            }
            ClosePopup();
        }

        public override void ClosePopup()
        {
            base.ClosePopup();
            Task.TrySetResult(MediaFile);
        }
    }
}
