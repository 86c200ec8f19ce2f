/*
 * Turns a user's upload choice into local media files and prepares them for display.
 * GetFilesFromResultAsync matches the chosen caption against the prompt model's texts and routes
 * to photo capture, video capture or file browsing; each asks IPermissions first, then uses the
 * Xamarin.Essentials picker and wraps paths in LocalMediaFile with the desired size limit.
 * GetDisplayFiles builds row models, a list height and an id string, while DeleteFile and
 * RenameFile trim the list or move a stored file to a new id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Controls.Helpers;
using Controls.Interfaces;
using Controls.Logic;
using Controls.Models;

using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Controls.Logic.UploadFileLogic))]

namespace Controls.Logic
{
    public class UploadFileLogic : IUploadFile
    {
        public UploadFileLogic()
        {
            PermissionLogic = DependencyService.Get<IPermissions>();
        }

        /// <summary>
        /// Resolved from DependencyService in the constructor; capture and browse calls depend on
        /// it for camera and storage access.
        /// </summary>
        public IPermissions PermissionLogic { get; }

        public async Task<List<LocalMediaFile>> GetFilesFromResultAsync(FileUploadPromptModel result, List<LocalMediaFile> mediaFiles)
        {
            List<LocalMediaFile> mediaFilesTemp = new List<LocalMediaFile>();
            LocalMediaFile mediaFile = new LocalMediaFile();

            // Result is compared with caption strings held by the same model; text matching none
            // of them leaves the new list empty.
            if (result.Result == result.TakePhotoText)
            {
                mediaFile = await TakePhotoAsync(result.DesiredFileSize);
                mediaFilesTemp = new List<LocalMediaFile>() { mediaFile };
            }
            else if (result.Result == result.TakeVideoText)
            {
                mediaFile = await TakeVideoAsync(result.DesiredFileSize);
                mediaFilesTemp = new List<LocalMediaFile>() { mediaFile };
            }
            else if (result.Result == result.BrowseFileText)
            {
                mediaFilesTemp = await BrowseFileAsync(result);
            }

            // In multiple mode new files that exist are appended to the caller's own list, which
            // is changed in place and returned; a null list would throw once any file qualifies.
            if (result.MultipleFiles)
            {
                List<LocalMediaFile> mediaFilesResult = mediaFiles;
                foreach (LocalMediaFile file in mediaFilesTemp)
                {
                    if (file.Exists)
                    {
                        mediaFilesResult.Add(file);
                    }
                }
                return mediaFilesResult;
            }
            else
            {
                // In single mode only the first new file counts and it replaces the earlier ones;
                // a failed or cancelled pick gives an empty list.
                if (mediaFilesTemp.Count > 0)
                {
                    if (mediaFilesTemp[0].Exists)
                    {
                        return new List<LocalMediaFile>() { mediaFilesTemp[0] };
                    }
                }

                return new List<LocalMediaFile>();
            }
        }

        public async Task<LocalMediaFile> TakePhotoAsync(long maxFileSize)
        {
            LocalMediaFile mediaFile = new LocalMediaFile();
            try
            {
                // Camera access is asked before storage; if either is not granted, or the capture
                // is cancelled, the empty LocalMediaFile made above is returned.
                if (await PermissionLogic.GetCameraPermissions() == PermissionStatus.Granted)
                {
                    if (await PermissionLogic.GetStoragePermissions() == PermissionStatus.Granted)
                    {
                        FileResult photo = await MediaPicker.CapturePhotoAsync();
                        if (photo != null)
                        {
                            // On iOS the capture is copied into the cache folder and that copy's
                            // path is used; elsewhere the picker's full path is used directly.
                            if (Device.RuntimePlatform == "iOS")
                            {
                                string path = await LoadPhotoAsync(photo);
                                mediaFile = new LocalMediaFile(path, maxFileSize);
                            }
                            else
                            {
                                mediaFile = new LocalMediaFile(photo.FullPath, maxFileSize);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"{ ex.Message }");
            }

            return mediaFile;
        }

        public async Task<LocalMediaFile> TakeVideoAsync(long maxFileSize)
        {
            LocalMediaFile mediaFile = new LocalMediaFile();
            try
            {
                if (await PermissionLogic.GetCameraPermissions() == PermissionStatus.Granted)
                {
                    if (await PermissionLogic.GetStoragePermissions() == PermissionStatus.Granted)
                    {
                        FileResult photo = await MediaPicker.CaptureVideoAsync();
                        if (photo != null)
                        {
                            // Video follows the photo path, including the iOS copy through
                            // LoadPhotoAsync, which works on any picked file.
                            if (Device.RuntimePlatform == "iOS")
                            {
                                string path = await LoadPhotoAsync(photo);
                                mediaFile = new LocalMediaFile(path, maxFileSize);
                            }
                            else
                            {
                                mediaFile = new LocalMediaFile(photo.FullPath, maxFileSize);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"{ ex.Message }");
            }

            return mediaFile;
        }

        public async Task<List<LocalMediaFile>> BrowseFileAsync(FileUploadPromptModel model)
        {
            List<LocalMediaFile> mediaFiles = new List<LocalMediaFile>();
            try
            {
                if (await PermissionLogic.GetStoragePermissions() == PermissionStatus.Granted)
                {
                    if (model.MultipleFiles)
                    {
                        // A cancelled pick returns null and leaves the list empty; an error
                        // partway through returns the files already added.
                        var photos = await FilePicker.PickMultipleAsync();
                        if (photos != null)
                        {
                            foreach (var photo in photos)
                            {
                                mediaFiles.Add(new LocalMediaFile(photo.FullPath, model.DesiredFileSize));
                            }
                        }
                    }
                    else
                    {
                        var photo = await FilePicker.PickAsync();
                        if (photo != null)
                        {
                            mediaFiles.Add(new LocalMediaFile(photo.FullPath, model.DesiredFileSize));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"{ ex.Message }");
            }

            return mediaFiles;
        }

        public (List<FileUploadModel>, GridLength, string) GetDisplayFiles(List<LocalMediaFile> mediaFiles, Color color, Command<string> deleteCommand, Command<string> viewCommand)
        {
            List<string> mediaFileIds = new List<string>();
            List<FileUploadModel> fileUploadModels = new List<FileUploadModel>();
            // Height starts at 60 and grows by 56 per shown file, so three existing files give
            // 228; files that do not exist get no row and add nothing.
            double gridDefinitionHeight = 60;
            foreach (LocalMediaFile mediaFile in mediaFiles)
            {
                if (mediaFile.Exists)
                {
                    // The icon name is built from the extension, so a pdf file looks for
                    // i_pdf.png.
                    FileUploadModel fileUploadModel = new FileUploadModel()
                    {
                        FileUploadModelId = mediaFile.MediaFileId,
                        Color = color,
                        DustbinColor = Color.Red,
                        FileName = mediaFile.FileName,
                        FileIcon = "i_" + mediaFile.FileExtension + ".png",
                        DeleteFileCommand = deleteCommand,
                        ViewFileCommand = viewCommand,
                        IsValid = true
                    };

                    // A file with an error still gets a row and its id in the result, but is
                    // marked red and invalid.
                    if (!string.IsNullOrEmpty(mediaFile.Error))
                    {
                        fileUploadModel.Color = Color.Red;
                        fileUploadModel.IsValid = false;
                    }

                    fileUploadModels.Add(fileUploadModel);
                    mediaFileIds.Add(mediaFile.MediaFileId);
                    gridDefinitionHeight += 56;
                }
            }

            // A second pass is needed because the last row is known only after filtering; it gets
            // icon_LastUploaded.png and all others icon_Uploaded.png.
            int counter = 0;
            foreach (FileUploadModel file in fileUploadModels)
            {
                counter++;
                string icon = "icon_Uploaded.png";
                if (counter == fileUploadModels.Count)
                {
                    icon = "icon_LastUploaded.png";
                }
                file.UploadedIcon = icon;
            }

            // Ids are joined with commas, for example "a,b"; with no rows this is an empty string
            // and a height of 60.
            return (fileUploadModels, new GridLength(gridDefinitionHeight), string.Join(",", mediaFileIds));
        }

        public List<LocalMediaFile> DeleteFile(List<LocalMediaFile> localMediaFiles, string id)
        {
            // Builds a new list without every entry that has the id, so duplicates all go; the
            // input list is left as it was.
            List<LocalMediaFile> result = new List<LocalMediaFile>();
            foreach (LocalMediaFile file in localMediaFiles)
            {
                if (file.MediaFileId != id)
                {
                    result.Add(file);
                }
            }

            return result;
        }

        public LocalMediaFile RenameFile(LocalMediaFile file, string newValue)
        {
            try
            {
                if (file.Exists)
                {
                    byte[] fileGuard = File.ReadAllBytes(file.FilePath);

                    // Every occurrence of the old id in the full path is replaced, directory parts
                    // included.
                    string newFile = file.FilePath.Replace(file.MediaFileId, newValue);
                    // Bytes are written to the new path before the old file is deleted, so a
                    // failed write leaves the original in place; the whole file is held in memory
                    // meanwhile.
                    File.WriteAllBytes(newFile, fileGuard);

                    File.Delete(file.FilePath);
                    // The returned object is rebuilt from the new id alone and flagged NewFile; if
                    // anything throws, the original object is returned.
                    file = new LocalMediaFile(newValue)
                    {
                        NewFile = true
                    };
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"{ ex.Message }");
            }

            return file;
        }

        public async Task<string> LoadPhotoAsync(FileResult photo)
        {
            if (photo != null)
            {
                // The copy keeps the picker's file name inside the cache folder, and File.Create
                // overwrites any earlier copy with that name.
                string newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);
                using (var stream = await photo.OpenReadAsync())
                using (var newStream = File.Create(newFile))
                {
                    await stream.CopyToAsync(newStream);
                }

                return newFile;
            }

            return string.Empty;
        }       
    }
}
