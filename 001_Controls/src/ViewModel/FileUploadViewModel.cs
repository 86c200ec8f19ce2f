using System;
using System.Collections.Generic;
using System.Linq;
using Controls.Models;
using Controls.ViewModelParameters;
using Controls.Views.Popups;
using Controls.Views.Popups.PopupContents;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a file upload field. Value holds the comma-separated ids of the stored files
    /// in MediaFiles; ids whose file is not on the device are reported through FilesNotFound.
    /// </summary>
    public class FileUploadViewModel : FileUploadParameters
    {
        public FileUploadViewModel()
        {
            TakePhotoText = "Take photo";
            TakeVideoText = "Take video";
            BrowseFileText = "Browse files";
            PromptHeading = "Upload file";
            DeleteFileHeading = "Delete this file?";
            DeleteFileYes = "Yes";
            DeleteFileNo = "No";
            // In MB, the same limit as the app's own media files.
            DesiredFileSize = 20;
            AllowDelete = true;
            GridHeight = new GridLength(60);
        }

        public delegate void FileUploadedEventHandler(Views.FileUpload fileUpload);

        public delegate void FilesNotFountEventHandler(List<string> values, Views.FileUpload view);

        public delegate void FileDeletedEventHandler(string id, string fileName);

        /// <summary>
        /// These are raised with no view; the FileUpload control passes itself on.
        /// </summary>
        public event FileUploadedEventHandler FilesUploaded;

        public event FilesNotFountEventHandler FilesNotFound;

        public event FileDeletedEventHandler FilesDeleted;

        private List<LocalMediaFile> Files => MediaFiles ?? new List<LocalMediaFile>();

        /// <summary>
        /// A Value that differs from the ids of MediaFiles rebuilds MediaFiles from the files on
        /// the device, which leaves only their ids in Value.
        /// </summary>
        public override void DisplayValue()
        {
            if ((Value ?? string.Empty) != string.Join(",", Files.Select(f => f.MediaFileId)))
            {
                List<LocalMediaFile> found = new List<LocalMediaFile>();
                List<string> missing = new List<string>();
                foreach (string id in (Value ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                {
                    LocalMediaFile file = new LocalMediaFile(id);
                    if (file.Exists)
                    {
                        found.Add(file);
                    }
                    else
                    {
                        missing.Add(id);
                    }
                }
                MediaFiles = found;
                if (missing.Count > 0)
                {
                    FilesNotFound?.Invoke(missing, null);
                }
            }
            base.DisplayValue();
        }

        public override void SetFileState()
        {
            var (files, height, ids) = FileLogic.GetDisplayFiles(Files, NormalColor, DeleteFileCommand, ViewFileCommand);
            DisplayFiles = files;
            // The file list is shown only for multiple files, so a single file keeps one row.
            GridHeight = MultipleFiles ? height : new GridLength(60);
            AllowDeleteChanged();
            DisplayMediaValue();
            Value = ids;
        }

        public override void DisplayMediaValue()
        {
            StringValue = string.Join(", ", DisplayFiles.Select(f => f.FileName));
            FileIcon = DisplayFiles.LastOrDefault()?.FileIcon ?? string.Empty;
        }

        public override void AllowDeleteChanged()
        {
            foreach (FileUploadModel file in DisplayFiles ?? new List<FileUploadModel>())
            {
                file.DustbinColor = AllowDelete ? Color.Red : DisabledColor;
            }
        }

        /// <summary>
        /// Asks how to get the file, then takes the files that were found; a cancelled or empty
        /// pick leaves MediaFiles as it was.
        /// </summary>
        public override async void UploadFile()
        {
            if (IsReadOnly || IsLoading)
            {
                return;
            }
            PromptOption[] options =
            {
                new PromptOption(TakePhotoText, "icon_Camera.png", NormalColor),
                new PromptOption(TakeVideoText, "icon_Video.png", NormalColor),
                new PromptOption(BrowseFileText, "icon_File.png", NormalColor)
            };
            FileUploadPromptModel.Result = await PopupLogic.GetPromptResultAsync(options, PromptHeading, NormalColor);
            IsLoading = true;
            List<LocalMediaFile> files = await FileLogic.GetFilesFromResultAsync(FileUploadPromptModel, new List<LocalMediaFile>(Files));
            IsLoading = false;
            if (files.Count > 0)
            {
                MediaFiles = files;
                FilesUploaded?.Invoke(null);
            }
        }

        /// <summary>
        /// Without an id the last file is shown. Pictures open in the image popup, other files in
        /// the device's viewer.
        /// </summary>
        public override async void ViewFile(string id)
        {
            LocalMediaFile file = id == null ? Files.LastOrDefault() : Files.Find(f => f.MediaFileId == id);
            if (file == null || !file.Exists)
            {
                return;
            }
            try
            {
                if (file.FileExtension == "jpg" || file.FileExtension == "jpeg" || file.FileExtension == "png")
                {
                    await PopupNavigation.Instance.PushAsync(new ViewImagePopup(file.FilePath), true);
                }
                else
                {
                    await Launcher.OpenAsync(new Uri(file.FilePath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }

        public override async void DeleteFile(string id)
        {
            if (!AllowDelete || IsReadOnly)
            {
                return;
            }
            PromptOption[] options =
            {
                new PromptOption(DeleteFileYes, "icon_Yes.png", Color.Green),
                new PromptOption(DeleteFileNo, "icon_No.png", Color.Red)
            };
            if (await PopupLogic.GetPromptResultAsync(options, DeleteFileHeading, NormalColor) == DeleteFileYes)
            {
                string fileName = Files.Find(f => f.MediaFileId == id)?.FileName;
                MediaFiles = FileLogic.DeleteFile(Files, id);
                FilesDeleted?.Invoke(id, fileName);
            }
        }

        /// <summary>
        /// Gives a stored file the id it got from the server; Value follows.
        /// </summary>
        public void RenameFile(string oldId, string newId)
        {
            if (oldId != newId)
            {
                MediaFiles = Files.Select(f => f.MediaFileId == oldId ? FileLogic.RenameFile(f, newId) : f).ToList();
            }
        }
    }
}
