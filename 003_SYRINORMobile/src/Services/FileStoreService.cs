/*
 * Moves attachment files between the device and a file-store endpoint through one query handler,
 * keeping the shared cache's local media list in step. A download first fetches a record's
 * metadata to learn its file name, then fetches the bytes into a local path and registers that
 * file in the cache. An upload sends a file's bytes and re-keys the cached media under the id the
 * server returns. Transaction uploads copy a view model through JSON, upload each image it
 * references, and swap the local ids in the JSON text for server ids before turning it back into
 * objects. The same handler also fetches the user's avatar and signature, and files by URI.
 */
using SYRINOR.Core.Models;
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Services
{
    public class FileStoreService : ServiceBase, IFileStoreService
    {
        /// <summary>
        /// Shared by every method here. Each call passes a request built from different arguments:
        /// a file-store record, an id and a path, a path and bytes, or a URI and a path.
        /// </summary>
        private IQueryHandler<GetFileStoreResult, string> GetFileStoreResult { get; set; }
        /// <summary>
        /// Keys are attachment id strings. While a key is present, DownloadFileStoreFile skips the
        /// download for that id. Only the permission-denied branch removes a key.
        /// </summary>
        private Dictionary<string, bool> ActiveDownloads { get; set; }

        public FileStoreService()
        {
            GetFileStoreResult = App.GetService<IQueryHandler<GetFileStoreResult, string>>();
            ActiveDownloads = new Dictionary<string, bool>();
        }
        /// <summary>
        /// Downloads one attachment in two handler calls. The first returns JSON whose "data" node
        /// is a FileStore record, used only for its name. The second writes the file to a path
        /// built from the id and that name's extension. For id "12", if the extension helper yields
        /// pdf, the file is stored as "12.pdf" and cached under key 12.
        /// </summary>
        public async Task<ServiceResult<bool>> DownloadFileStoreFile(string attachmentIdString)
        {
            try
            {
                if (!ActiveDownloads.ContainsKey(attachmentIdString))
                {
                    // The key is added before any await. A second call for the same id started
                    // meanwhile sees it and returns the denied-file result instead of downloading
                    // again.
                    ActiveDownloads.Add(attachmentIdString, true);
                    if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() == PermissionStatus.Granted)
                    {
                        // Int32.Parse throws on a non-numeric id, and the catch below turns that
                        // into an error result.
                        var attachmentId = Int32.Parse(attachmentIdString);
                        var result = await GetFileStoreResult.Handle(new GetFileStoreResult(new FileStore { FileStoreId = attachmentId }));
                        if (result.IsSuccess)
                        {
                            // LitJson pulls out the "data" node and re-serializes it, so
                            // Newtonsoft maps just that node onto FileStore.
                            var jsonString = LitJson.JsonMapper.ToObject(result.Value);
                            var fileStore = JsonConvert.DeserializeObject<FileStore>(jsonString["data"].ToJson());

                            var extention = Helpers.FileHelper.GetFileExtensionType(fileStore.FileStoreName);
                            var location = Controls.Helpers.MediaHelper.StoreLocation(attachmentIdString + "." + extention);

                            result = await GetFileStoreResult.Handle(new GetFileStoreResult(attachmentId, location));
                            if (result.IsSuccess)
                            {
                                var localMedia = new LocalMedia
                                {
                                    Id = (int)fileStore.FileStoreId,
                                    Extension = extention,
                                    FileName = attachmentIdString + "." + extention,
                                    FilePath = location
                                };

                                // Dictionary.Add throws on an id already in the media list, and
                                // the catch turns that into an error result.
                                CacheService.CacheTransactions.LocalMediaList.MediaList.Add(attachmentId, localMedia);
                                // Saved at once, so the stored cache lists the file now on disk.
                                await CacheService.SaveCacheTransactions();

                                return new ServiceResult<bool>
                                { Value = true };
                            }
                            else
                            {
                                return new ServiceResult<bool>(result.Error);
                            }
                        }
                        else
                        {
                            return new ServiceResult<bool>(result.Error);
                        }
                    }
                    else
                    {
                        ActiveDownloads.Remove(attachmentIdString);
                    }
                }
                // Reached when the id is already in ActiveDownloads or storage permission is not
                // granted. Both cases give the same translated message.
                return new ServiceResult<bool>(Helpers.ValueHelper.Translate("toast", "fileDenied", AppResources.toast_NoFile, null));
            }
            catch (Exception e)
            {
                App.Log(MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<bool>(e.Message);
            }
        }

        /// <summary>
        /// Uploads one local file. On success it overwrites the media's Id with the server record's
        /// Id, mutating the caller's object, and caches the media under that id.
        /// </summary>
        public async Task<ServiceResult<int>> UploadFilesToFileStore(LocalMedia mediaFile)
        {
            // Starts as the local id, so a failed upload still caches the media under its old id,
            // and then reports the failure.
            var returnResult = mediaFile.Id;
            try
            {
                // ReadAllBytes loads the whole file into memory and throws if the path is missing.
                // The catch then returns an error without touching the cache.
                var fileStream = File.ReadAllBytes(mediaFile.FilePath);
                var result = await GetFileStoreResult.Handle(new GetFileStoreResult(mediaFile.FilePath, fileStream));
                if (result.IsSuccess)
                {
                    // The upload response nests the new record at data.result, whereas the
                    // download metadata sits directly under data.
                    var valueString = LitJson.JsonMapper.ToJson(LitJson.JsonMapper.ToObject(result.Value)["data"]["result"]);
                    var fileStore = JsonConvert.DeserializeObject<FileStore>(valueString);
                    // The Id is formatted to text and then parsed, so it may be any numeric type.
                    // A null Id gives an empty string, and a value beyond int range also makes
                    // int.Parse throw; the catch handles both.
                    returnResult = int.Parse($"{fileStore.Id}");
                }

                mediaFile.Id = returnResult;
                // Guarded so that caching an id already present does not throw. When the media
                // came from the list, as in UploadTransactionViewModelFiles, its entry under the
                // old local id stays as well.
                if (!CacheService.CacheTransactions.LocalMediaList.MediaList.ContainsKey(mediaFile.Id))
                {
                    CacheService.CacheTransactions.LocalMediaList.MediaList.Add(mediaFile.Id, mediaFile);
                }

                await CacheService.SaveCacheTransactions();

                // Checked only after caching, so a failed upload still leaves the media in the
                // cache under its local id.
                if (result.IsFailure)
                {
                    return new ServiceResult<int>(result.Error);
                }

                return new ServiceResult<int>
                {
                    Value = mediaFile.Id
                };
            }
            catch (Exception e)
            {
                App.Log(MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<int>(e.Message);
            }
        }

        /// <summary>
        /// Avatar and signature follow the same steps. With a positive id, the file is downloaded
        /// only when none exists at the helper-built location. The static source is pointed at the
        /// file when the download succeeds or when the file was already there.
        /// </summary>
        public async Task<ServiceResult<bool>> GetUserPicturesAsync()
        {
            try
            {
                //Download avatar to local
                var location = Helpers.FileHelper.AvatarLocation(CacheService.CacheData.User.UserPersonal.AvatarId);

                if (CacheService.CacheData.User.UserPersonal.AvatarId > 0)
                {
                    if (!File.Exists(location))
                    {
                        var result = await GetFileStoreResult.Handle(new GetFileStoreResult(CacheService.CacheData.User.UserPersonal.AvatarId, location));
                        if (result.IsSuccess)
                        {
                            Helpers.StaticValues.ProfilePictureSource = location;
                        }
                    }
                    else
                    {
                        Helpers.StaticValues.ProfilePictureSource = location;
                    }
                }

                // Runs even for an id of zero or less. In that case the picture is reset unless a
                // file already exists at the location built from that id.
                if (!File.Exists(location))
                {
                    Helpers.FileHelper.ResetUserAvatar();
                }

                //Download signature to local
                location = Helpers.FileHelper.SignatureLocation(CacheService.CacheData.User.UserPersonal.SignatureId);
                if (CacheService.CacheData.User.UserPersonal.SignatureId > 0)
                {
                    if (!File.Exists(location))
                    {
                        var result = await GetFileStoreResult.Handle(new GetFileStoreResult(CacheService.CacheData.User.UserPersonal.SignatureId, location));
                        if (result.IsSuccess)
                        {
                            Helpers.StaticValues.SignatureSource = location;
                        }
                    }
                    else
                    {
                        Helpers.StaticValues.SignatureSource = location;
                    }
                }
                if (!File.Exists(location))
                {
                    Helpers.FileHelper.ResetUserSignature();
                }
                return new ServiceResult<bool>
                {
                    Value = true
                };
            }
            catch (Exception e)
            {
                App.Log(MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<bool>(e.Message);
            }
        }
        /// <summary>
        /// Works on a copy: the view model and transaction data are round-tripped through JSON, so
        /// the caller's objects are left as they were. ExtractTransactionAttachmentsIds supplies
        /// ViewModelJson and ImageIds, which map placeholder keys to local media id strings. Each
        /// image is uploaded and its key replaced in the JSON text before the JSON is deserialized
        /// and its TransactionData returned.
        /// </summary>
        public async Task<ServiceResult<Dictionary<string, List<Dictionary<string, object>>>>> UploadTransactionViewModelFiles(TransactionViewModel vm, Dictionary<string, List<Dictionary<string, object>>> transactionData)
        {
            try
            {
                var tempVmJson = JsonConvert.SerializeObject(vm);
                var tempTransactionDataJson = JsonConvert.SerializeObject(transactionData);
                var tempVm = JsonConvert.DeserializeObject<TransactionViewModel>(tempVmJson);
                tempVm.TransactionData = JsonConvert.DeserializeObject<Dictionary<string, List<Dictionary<string, object>>>>(tempTransactionDataJson);
                var extraction = Helpers.TransactionHelper.ExtractTransactionAttachmentsIds(tempVm);
                foreach (var (key, value) in extraction.ImageIds.Select(x => (x.Key, x.Value)))
                {
                    Helpers.VisualHelper.Toast(key + " - " + value, "syrinor_icon.png", false, 4);
                    // The indexer throws KeyNotFoundException when the local id is not in the
                    // media list. The catch then fails the whole batch, and no partial result is
                    // returned.
                    var result = await UploadFilesToFileStore(CacheService.CacheTransactions.LocalMediaList.MediaList[Int32.Parse(value)]);
                    if (result.IsSuccess)
                    {
                        // Plain text Replace changes every occurrence of the key anywhere in the
                        // JSON. For example, for key K and server id 345, each K becomes 345.
                        extraction.ViewModelJson = extraction.ViewModelJson.Replace(key, $"{result.Value}");
                    }
                    else
                    {
                        // String.Replace with a null new value removes the key text from the JSON.
                        extraction.ViewModelJson = extraction.ViewModelJson.Replace(key, null);
                    }
                }
                extraction.TransactionViewModel = JsonConvert.DeserializeObject<TransactionViewModel>(extraction.ViewModelJson);
                return new ServiceResult<Dictionary<string, List<Dictionary<string, object>>>>
                {
                    Value = extraction.TransactionViewModel.TransactionData
                };
            }
            catch (Exception e)
            {
                App.Log(MethodBase.GetCurrentMethod(), e.Message ?? "", true);
                return new ServiceResult<Dictionary<string, List<Dictionary<string, object>>>>(e.Message);
            }
        }

        /// <summary>
        /// Success is judged only by a file existing at the location afterwards, not by the
        /// handler's result, so a file left there earlier also counts. Exceptions are written to
        /// the console and their message replaces the default error text.
        /// </summary>
        public async Task<ServiceResult<string>> DownloadFileByUriAsync(string uri, string fileLocation)
        {
            string errorString = "File could not be downloaded";
            try
            {
                await GetFileStoreResult.Handle(new GetFileStoreResult(uri, fileLocation));
                if (File.Exists(fileLocation))
                {
                    return new ServiceResult<string> { Value = fileLocation };
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message ?? "");
                errorString = e.Message;
            }

            return new ServiceResult<string>(errorString);
        }
    }
}
