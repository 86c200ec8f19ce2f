/*
 * File handling for uploads: takes photos or videos within a size limit, browses files, and builds
 * display models, with deletion and renaming on local media file lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Controls.Helpers;
using Controls.Models;
using Controls.Views.Popups.PopupContents;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Controls.Interfaces
{
    public interface IUploadFile
    {
        Task<List<LocalMediaFile>> GetFilesFromResultAsync(FileUploadPromptModel result, List<LocalMediaFile> mediaFiles);
        Task<LocalMediaFile> TakePhotoAsync(long maxFileSize);
        Task<LocalMediaFile> TakeVideoAsync(long maxFileSize);
        Task<List<LocalMediaFile>> BrowseFileAsync(FileUploadPromptModel model);
        (List<FileUploadModel> uploadFiles, GridLength height, string urlString) GetDisplayFiles(List<LocalMediaFile> mediaFiles, Color color, Command<string> deleteCommand, Command<string> viewCommand);
        List<LocalMediaFile> DeleteFile(List<LocalMediaFile> localMediaFiles, string id);
        LocalMediaFile RenameFile(LocalMediaFile file, string newValue);
    }
}
