/*
 * Declares the asynchronous file-store contract: downloading by attachment id or by URI to a file
 * location, uploading one local media file, fetching user pictures, and uploading a transaction
 * view model's files along with its transaction data. Each call wraps its outcome in a
 * ServiceResult.
 */
using System.Threading.Tasks;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;
using System.Collections.Generic;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IFileStoreService
    {
        Task<ServiceResult<bool>> DownloadFileStoreFile(string attachmentIdString);

        Task<ServiceResult<int>> UploadFilesToFileStore(LocalMedia mediaFile);

        Task<ServiceResult<bool>> GetUserPicturesAsync();

        Task<ServiceResult<Dictionary<string, List<Dictionary<string, object>>>>> UploadTransactionViewModelFiles(TransactionViewModel vm, Dictionary<string, List<Dictionary<string, object>>> transactionData);

        Task<ServiceResult<string>> DownloadFileByUriAsync(string uri, string fileLocation);
    }
}
