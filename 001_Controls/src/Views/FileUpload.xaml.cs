using System.Collections.Generic;
using Controls.Common;
using Controls.Models;
using Controls.ViewModel;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    /// <summary>
    /// Very useful class to pick or take one or many media files from the device.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileUpload : ControlView
    {
        /// <summary>
        /// These events re-raise the view model's events, so host screens can subscribe to the
        /// control without reaching into its view model.
        /// </summary>
        public event FileUploadViewModel.FileUploadedEventHandler FilesUploaded;
        public event FileUploadViewModel.FilesNotFountEventHandler FilesNotFound;
        public event FileUploadViewModel.FileDeletedEventHandler FilesDeleted;

        public FileUpload()
        {
            InitializeComponent();
            Init();
            // Subscribing must come after InitializeComponent, because the view model only exists
            // once the XAML has created it as the BindingContext.
            FileUploadViewModel.FilesUploaded += NewFilesUploaded;
            FileUploadViewModel.FilesNotFound += FileUploadViewModel_FilesNotFound;
            FileUploadViewModel.FilesDeleted += FileUploadViewModel_FilesDeleted;
        }

        /// <summary>
        /// Capture button text resource
        /// </summary>
        public string TakePhotoText
        {
            get => FileUploadViewModel.TakePhotoText;
            set => FileUploadViewModel.TakePhotoText = value;
        }

        /// <summary>
        /// Capture button text resource
        /// </summary>
        public string TakeVideoText
        {
            get => FileUploadViewModel.TakeVideoText;
            set => FileUploadViewModel.TakeVideoText = value;
        }

        /// <summary>
        /// Browse button text resource
        /// </summary>
        public string BrowseFileText
        {
            get => FileUploadViewModel.BrowseFileText;
            set => FileUploadViewModel.BrowseFileText = value;
        }

        /// <summary>
        /// give the option dialog a prompt heading text resource
        /// </summary>
        public string PromptHeading
        {
            get => FileUploadViewModel.PromptHeading;
            set => FileUploadViewModel.PromptHeading = value;
        }

        /// <summary>
        /// give the delete file option a text resource
        /// </summary>
        public string DeleteFileHeading
        {
            get => FileUploadViewModel.DeleteFileHeading;
            set => FileUploadViewModel.DeleteFileHeading = value;
        }

        /// <summary>
        /// give the Answer no to the question "do you want to delete the file"
        /// </summary>
        public string DeleteFileNo
        {
            get => FileUploadViewModel.DeleteFileNo;
            set => FileUploadViewModel.DeleteFileNo = value;
        }

        /// <summary>
        /// give the Answer Yes to the question "do you want to delete the file"
        /// </summary>
        public string DeleteFileYes
        {
            get => FileUploadViewModel.DeleteFileYes;
            set => FileUploadViewModel.DeleteFileYes = value;
        }

        /// <summary>
        /// return a list of media files
        /// </summary>
        public List<LocalMediaFile> MediaFiles
        {
            // The getter hands out whatever list the view model holds, and the setter passes the
            // new list straight to it.
            get => FileUploadViewModel.MediaFiles;
            set => FileUploadViewModel.MediaFiles = value;
        }
        /// <summary>
        /// True if more than one media file can be selected
        /// </summary>
        public bool MultipleFiles
        {
            get => FileUploadViewModel.MultipleFiles;
            set => FileUploadViewModel.MultipleFiles = value;
        }

        /// <summary>
        /// Every property and the constructor's subscriptions go through this cast. It relies on
        /// the XAML setting the BindingContext to a FileUploadViewModel. A host that replaces the
        /// BindingContext with another type makes each access throw InvalidCastException, and null
        /// makes it throw NullReferenceException.
        /// </summary>
        private FileUploadViewModel FileUploadViewModel => (FileUploadViewModel)BindingContext;

        /// <summary>
        /// Set the desired file size submitted when pictures are taken from camera 
        /// Please note that many devices do not support desired file sizes
        /// </summary>
        public long DesiredFileSize
        {
            get => FileUploadViewModel.DesiredFileSize;
            set => FileUploadViewModel.DesiredFileSize = value;
        }

        /// <summary>
        /// Property implemented in order to reflect the upload state
        /// </summary>
        public bool IsLoading
        {
            // Setting this changes the view model's state, which the XAML binds to switch between
            // the file icon and the activity indicator.
            get => FileUploadViewModel.IsLoading;
            set => FileUploadViewModel.IsLoading = value;
        }

        /// <summary>
        /// property to enable the delete option
        /// </summary>
        public bool AllowDelete
        {
            get => FileUploadViewModel.AllowDelete;
            set => FileUploadViewModel.AllowDelete = value;
        }

        /// <summary>
        /// Method to rename a file based on a fileId - this could be used i.e. when data is saved to be edited. The application will then override the new id
        /// With the desired fileid
        /// </summary>
        public void RenameFile(string oldId, string newId)
        {
            FileUploadViewModel.RenameFile(oldId, newId);
        }

        /// <summary>
        /// The argument is ignored and this control is passed instead, so handlers always get the
        /// FileUpload they subscribed to.
        /// </summary>
        private void NewFilesUploaded(FileUpload mediaFiles)
        {
            FilesUploaded?.Invoke(this);
        }

        /// <summary>
        /// The view from the view model is replaced by this control; the list of missing values is
        /// passed on as is.
        /// </summary>
        private void FileUploadViewModel_FilesNotFound(List<string> values, FileUpload view)
        {
            FilesNotFound?.Invoke(values, this);
        }

        /// <summary>
        /// Passed straight through with the same id and file name.
        /// </summary>
        private void FileUploadViewModel_FilesDeleted(string id, string fileName)
        {
            FilesDeleted?.Invoke(id, fileName);
        }
    }
}
