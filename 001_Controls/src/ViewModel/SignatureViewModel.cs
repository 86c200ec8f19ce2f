/*
 * Connects a signature field to a LocalMediaFile: Value holds the file's MediaFileId and
 * StringValue its file name, and both are refreshed whenever MediaFile is set. A tap asks for
 * storage permission, opens the sign pad through PopupLogic, stores the returned file and raises
 * Signed. DisplayValue rebuilds MediaFile when Value names a different id and raises
 * SignatureNotFound when a non-empty id has no file. RenameFile renames the stored file and
 * replaces the old id inside Value.
 */
using System;
using Controls.Models;
using Controls.ViewModel.Common;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    public class SignatureViewModel : ControlBaseViewModel
    {
        public SignatureViewModel()
        {
            this.SignatureClickedCommand = new Command(this.SignatureClicked);
            // Set so that DisplayValue and SignatureClicked can read MediaFileId before any
            // signature exists.
            this.MediaFile = new LocalMediaFile();
            // Default captions, passed to the sign pad on each tap.
            SignAboveTheLineText = "Sign above the line";
            ClearSignatureText = "Clear";
            OkText = "Ok";
        }
        public LocalMediaFile MediaFile
        {
            get
            {
                return this.mediaFile;
            }
            set
            {
                mediaFile = value;
                Changed("MediaFile");
                // Value and StringValue are brought in line with the file on every assignment.
                this.Value = value.MediaFileId;
                this.StringValue = value.FileName;
            }
        }
        public string StringValue
        {
            get
            {
                return this.stringValue;
            }
            set
            {
                this.stringValue = value;
                Changed("StringValue");
            }
        }
        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                this.isLoading = value;
                Changed("IsLoading");
                // IsNotLoading's setter ignores its argument and only raises the change, because
                // its getter derives the value from isLoading.
                IsNotLoading = !value;
            }
        }
        public bool IsNotLoading
        {
            get
            {
                return !this.isLoading;
            }
            set
            {
                Changed("IsNotLoading");
            }
        }
        public string SignAboveTheLineText { get; set; }
        public string ClearSignatureText { get; set; }
        public string OkText { get; set; }

        private LocalMediaFile mediaFile { get; set; }
        private string stringValue { get; set; }
        private bool isLoading { get; set; }

        public Command SignatureClickedCommand { get; }

		public override void DisplayValue()
		{
            // A new file object is created only when the id changes, so repeated DisplayValue
            // calls with the same Value do not raise SignatureNotFound again.
            if (this.MediaFile.MediaFileId != this.Value)
            {
                this.MediaFile = new LocalMediaFile(this.Value);
                if (!string.IsNullOrEmpty(this.Value) && !this.MediaFile.Exists)
                {
                    // Raised with null, as Signed is.
                    SignatureNotFound?.Invoke(null);
                }
            }
			base.DisplayValue();
		}


		public delegate void SignedEventHandler(Views.Signature signature);
		public event SignedEventHandler Signed;

		public delegate void SignatureNotFoundHandler(Views.Signature signature);
		public event SignatureNotFoundHandler SignatureNotFound;

		public void RenameFile(string newValue)
		{
			try
			{
				if (this.MediaFile != null)
				{
					if (newValue != this.MediaFile.MediaFileId)
					{

						LocalMediaFile newFile = FileLogic.RenameFile(this.MediaFile, newValue);
						// Every occurrence of the old id inside Value is replaced. If the rename
						// throws, the message is only logged and Value stays unchanged.
						this.Value = this.Value.Replace(this.MediaFile.MediaFileId, newFile.MediaFileId);
					}

				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message ?? "");
			}
		}
		private async void SignatureClicked()
		{
            // Taps on a read-only field, or while loading, are ignored; a denied permission ends
            // the tap without any message.
            if (!this.IsReadOnly && IsNotLoading)
            {
                var p = await PermissionLogic.GetStoragePermissions();
                if (p == PermissionStatus.Granted)
                {
                    LocalMediaFile returnFile = await PopupLogic.GetSignPadResultAsync(this.NormalColor, this.MediaFile.MediaFileId, ClearSignatureText, OkText, SignAboveTheLineText);
                    // A null result keeps the current file and raises no event.
                    if (returnFile != null)
                    {
                        this.MediaFile = returnFile;
                        this.Signed?.Invoke(null);
                    }
                }
            }
		}
	}
}
