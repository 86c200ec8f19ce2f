/*
 * Base view model for a file-upload control, meant to be subclassed. The upload, view, delete and
 * state hooks are empty virtual methods that the constructor wires to commands. The prompt
 * properties (photo, browse and video texts, desired size, multiple files) copy each value into
 * FileUploadPromptModel as it is set, so that object holds the latest prompt settings. Setting
 * MediaFiles raises its notification and then calls SetFileState. Setting AllowDelete calls
 * AllowDeleteChanged, so subclasses can react to both.
 */
using Controls.Models;
using Controls.ViewModel.Common;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Controls.ViewModelParameters
{
    public class FileUploadParameters : ControlBaseViewModel
    {
        public FileUploadParameters()
        {
            // Method groups bound to virtual methods dispatch to the override, so a subclass's
            // versions run when the view fires these commands.
            UploadFileCommand = new Command(UploadFile);

            ViewFileCommand = new Command<string>(ViewFile);

            DeleteFileCommand = new Command<string>(DeleteFile);

            // Must exist before any prompt property is set, because those setters write through to
            // it; the constructor runs before object-initialiser assignments.
            FileUploadPromptModel = new FileUploadPromptModel();

            Replacements = new List<string>();
        }
        #region Properties

        public List<LocalMediaFile> MediaFiles
        {
            get => mediaFiles;

            set
            {
                mediaFiles = value;

                Changed("MediaFiles");

                // SetFileState runs after mediaFiles is updated, so an override sees the new list
                // when it rebuilds display state.
                SetFileState();
            }
        }

        public List<FileUploadModel> DisplayFiles
        {
            get => displayFiles;

            set
            {
                displayFiles = value;

                Changed("DisplayFiles");
            }
        }

        public string FileIcon
        {
            get => fileIcon;

            set
            {
                fileIcon = value;

                Changed("FileIcon");
            }
        }

        public string StringValue
        {
            get => stringValue;

            set
            {
                stringValue = value;

                Changed("StringValue");
            }
        }
       
        public bool IsLoading
        {
            get => isLoading;

            set
            {
                isLoading = value;

                Changed("IsLoading");

                // IsNotLoading has no backing value; this assignment only raises its notification
                // so bindings learn the inverse changed.
                IsNotLoading = !value;
            }
        }      

        public bool IsNotLoading
        {
            get => !isLoading;

            set
            {
                // The assigned value is ignored; the getter always returns the negation of
                // isLoading.
                Changed("IsNotLoading");
            }
        }

        public GridLength GridHeight
        {
            get => gridHeight;

            set
            {
                gridHeight = value;

                Changed("GridHeight");
            }
        }

        public bool MultipleFiles
        {
            get => multipleFiles;
            set
            {
                multipleFiles = value;

                Changed("MultipleFiles");

                FileUploadPromptModel.MultipleFiles = value;
            }
        }

        public string TakePhotoText
        {
            get => takePhotoText;

            set
            {
                takePhotoText = value;

                Changed("TakePhotoText");

                FileUploadPromptModel.TakePhotoText = value;
            }
        }

        public string BrowseFileText 
        {
            get => browseFileText;

            set
            {
                browseFileText = value;

                Changed("BrowseFileText");

                FileUploadPromptModel.BrowseFileText = value;
            }
        }

        public string TakeVideoText
        {
            get => takeVideoText;

            set
            {
                takeVideoText = value;

                Changed("TakeVideoText");

                FileUploadPromptModel.TakeVideoText = value;
            }
        }

        public long DesiredFileSize
        {
            get => desiredFileSize;

            set
            {
                desiredFileSize = value;

                Changed("DesiredFileSize");

                FileUploadPromptModel.DesiredFileSize = value;
            }
        }

        public bool AllowDelete
        {
            get => allowDelete;

            set
            {
                allowDelete = value;

                // No change notification is raised here; AllowDeleteChanged is where a subclass
                // updates whatever depends on it.
                AllowDeleteChanged();
            }
        }

        public string PromptHeading { get; set; }

        public string DeleteFileHeading { get; set; }

        public string DeleteFileYes { get; set; }

        public string DeleteFileNo { get; set; }

        public Views.Popups.PopupContents.PromptOption[] PromptOptions { get; set; }

        public List<string> Replacements { get; set; }
        #endregion

        #region Properties
        string browseFileText { get; set; }

        string takeVideoText { get; set; }
        
        string takePhotoText { get; set; }

        long desiredFileSize { get; set; }

        List<LocalMediaFile> mediaFiles { get; set; }

        List<FileUploadModel> displayFiles { get; set; }

        string fileIcon { get; set; }

        string stringValue { get; set; }

        string promptHeading { get; set; }

        bool isLoading { get; set; }

        bool multipleFiles { get; set; }

        bool allowDelete { get; set; }

        /// <summary>
        /// Unlike the other backing values this one is public; writing it directly does not notify
        /// bindings of GridHeight.
        /// </summary>
        public GridLength gridHeight { get; set; }

        /// <summary>
        /// Replacing this object drops the mirrored prompt values until each prompt setter runs
        /// again.
        /// </summary>
        public FileUploadPromptModel FileUploadPromptModel { get; set; }
        #endregion

        #region Commands
        public Command UploadFileCommand { get; }     

        public Command<string> ViewFileCommand { get; }

        public Command<string> DeleteFileCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Empty hooks: the base class does nothing, so the control's behaviour comes from the
        /// overriding subclass.
        /// </summary>
        public virtual void DisplayMediaValue()
        { 
        
        }

        public virtual void SetFileState()
        {
        
        }

        public virtual void UploadFile()
        {
            
        }

        /// <summary>
        /// Bound to no command; ViewFileCommand calls the string overload below.
        /// </summary>
        public virtual void ViewFile()
        {

        }

        public virtual void ViewFile(string id)
        {

        }

        public virtual void DeleteFile(string id)
        {

        }

        public virtual void AllowDeleteChanged()
        {

        }

        #endregion
    }
}
