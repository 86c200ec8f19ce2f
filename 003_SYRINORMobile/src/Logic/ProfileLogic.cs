/*
 * Edits the cached user's profile: it keeps a detached copy of the cached user, lets the user pick
 * a new picture from the camera or storage or save a drawn signature as a local file, and on save
 * uploads changed files before sending the updated user to the account service. DidChange is
 * shared between these steps. Choosing a picture or saving a signature sets it, and
 * SaveUserChanges also sets it when the edited user's JSON differs from the copy. Picture and
 * signature sources are compared with StaticValues to decide what to upload, and local files for
 * stored ids are downloaded when missing.
 */
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using Controls.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Controls.Views.Popups.PopupContents;

namespace SYRINOR.Mobile.Logic
{
    public class ProfileLogic : LogicBase
    {
        public ProfileLogic()
        {
            DeviceLogic = new DeviceLogic();
            // Serialising and then deserialising the cached user yields a separate object graph,
            // so later changes to the cache do not alter this snapshot, which SaveUserChanges
            // compares against.
            User = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(Newtonsoft.Json.JsonConvert.SerializeObject(CacheService.CacheData.User));
        }

        public User User { get; set; }

        /// <summary>
        /// Set once a new picture or signature is chosen or the user data differs; it decides
        /// whether SaveUserChanges uploads files and calls the account service.
        /// </summary>
        public bool DidChange { get; set; }

        public DeviceLogic DeviceLogic { get; set; }

        public async Task<List<Language>> GetAllLanguagesAsync()
        {
            return await LanguageService.GetAllLanguagesAsync();
        }

        public async Task<string> GetProfilePictureAsync()
        {
            string[] actions = { ValueHelper.Translate("upload", "fromCamera", AppResources.actionsheet_Camera), ValueHelper.Translate("upload", "fromStorage", AppResources.actionsheet_Storage) };

            var contents = new[] {
                new PromptOption(actions[0],"icon_Camera.png",Colors.PrimaryColor),
                new PromptOption(actions[1],"icon_File.png",Colors.PrimaryColor)
            };
            // The prompt result is the chosen option's text, so it is matched against the
            // translated labels; any other result, such as a dismissed prompt, falls through to
            // the current source.
            var result = await PopupService.GetPromptResultAsync(contents, ValueHelper.Translate(null, "upload", AppResources.heading_UploadProfilePicture), Colors.PrimaryColor);

            if (result == actions[0])
            {
                var mediaFile = await DeviceLogic.GetImageFromCamera(StaticValues.ProfilePictureSource);
                if (!string.IsNullOrEmpty(mediaFile.Path))
                {
                    DidChange = true;
                    return mediaFile.Path;
                }
            }
            else if (result == actions[1])
            {
                var mediaFile = await DeviceLogic.GetImageFromStorage(StaticValues.ProfilePictureSource);
                if (!string.IsNullOrEmpty(mediaFile.Path))
                {
                    DidChange = true;
                    return mediaFile.Path;

                }
            }
            // Reached when nothing was chosen or the chosen image has an empty path; DidChange is
            // left as it was.
            return StaticValues.ProfilePictureSource;
        }

        public string SaveUserSignature(Stream image)
        {
            try
            {
                // The counter is kept as a string in preferences: with a stored "3" the new file
                // is TempSignature_4.png, and "4" is stored only after the copy succeeds, so a
                // failed write leaves the counter unchanged.
                var count = Preferences.Get(StaticValues.SignatureCount, "0");
                var countInt = int.Parse(count);
                countInt++;
                count = countInt.ToString();

                var filePath = FileHelper.StoreLocation("TempSignature_" + count + ".png");
                using (var fileStream = new FileStream(filePath, FileMode.Create))
                {
                    image.CopyTo(fileStream);
                }
                Preferences.Set(StaticValues.SignatureCount, count);
                DidChange = true;
                return filePath;
            }
            catch
            {
                // Any failure, including a counter that does not parse, yields an empty path and
                // leaves DidChange unset.
                return string.Empty;
            }
        }

        public async Task SaveUserChanges(User userData, string profilePictureSource, string signatureSource)
        {
            var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(userData);
            var comparer = Newtonsoft.Json.JsonConvert.SerializeObject(User);
            // Comparing JSON text detects an edit to the user data even when no file was changed.
            if (serialized != comparer)
            {
                DidChange = true;
            }

            if (DidChange)
            {
                // A source equal to the last uploaded one is not uploaded again. After a
                // successful upload the returned id goes into the user and the source becomes the
                // new baseline; on a failed upload the old id stays and the update still goes
                // ahead.
                if (profilePictureSource != StaticValues.ProfilePictureSource)
                {
                    var picture = await FileStoreService.UploadFilesToFileStore(new LocalMedia(profilePictureSource, ""));
                    if (picture.IsSuccess)
                    {
                        userData.UserPersonal.AvatarId = picture.Value;
                        StaticValues.ProfilePictureSource = profilePictureSource;
                    }
                }

                if (signatureSource != StaticValues.SignatureSource)
                {
                    var signature = await FileStoreService.UploadFilesToFileStore(new LocalMedia(signatureSource, ""));
                    if (signature.IsSuccess)
                    {
                        userData.UserPersonal.SignatureId = signature.Value;
                        StaticValues.SignatureSource = signatureSource;
                    }
                }

                var profileResult = await AccountService.UpdateUserAsync(userData);
                if (profileResult.IsSuccess)
                {
                    // The user returned by the server replaces the cache, copied through JSON so
                    // the cache shares no objects with the result.
                    CacheService.CacheData.User = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(Newtonsoft.Json.JsonConvert.SerializeObject(profileResult.Value));
                    VisualHelper.Toast(ValueHelper.Translate("toast", "profileSaved", AppResources.toast_ProfileSaved));
                }
                else
                {
                    VisualHelper.Toast(profileResult.Error);
                }
            }
            else
            {
                // With nothing changed no server call is made, yet the same saved message is
                // shown.
                VisualHelper.Toast(ValueHelper.Translate("toast", "profileSaved", AppResources.toast_ProfileSaved));
            }
        }

        public async Task<LocalMediaFile> GetProfilePictureSource()
        {
            // The id is used as the local file name. When no such file exists it is downloaded and
            // a fresh object is created; if the download fails the object for the missing file is
            // still returned.
            var localPictureSource = new LocalMediaFile($"{User.UserPersonal.AvatarId}");
            if (!localPictureSource.Exists)
            {
                var fileStoreResult = await FileStoreService.DownloadFileStoreFile($"{User.UserPersonal.AvatarId}");
                if (fileStoreResult.IsSuccess)
                {
                    localPictureSource = new LocalMediaFile($"{User.UserPersonal.AvatarId}");
                }
            }
            return localPictureSource;
        }

        public async Task<LocalMediaFile> GetSignatureSource()
        {
            // Same download-if-missing steps as GetProfilePictureSource, keyed by the signature
            // id.
            var localSignatureSource = new LocalMediaFile($"{User.UserPersonal.SignatureId}");
            if (!localSignatureSource.Exists)
            {
                var fileStoreResult = await FileStoreService.DownloadFileStoreFile($"{User.UserPersonal.SignatureId}");
                if (fileStoreResult.IsSuccess)
                {
                    localSignatureSource = new LocalMediaFile($"{User.UserPersonal.SignatureId}");
                }
            }
            return localSignatureSource;
        }
    }
}
