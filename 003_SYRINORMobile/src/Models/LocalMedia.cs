/*
 * Describes a local media file by id, name, extension and path. It can be created empty, from a
 * picked plugin MediaFile, or from a path on disk.
 */
using System.IO;
using Plugin.Media.Abstractions;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.Models
{
    public class LocalMedia
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }
        public string FilePath { get; set; }
        public LocalMedia()
        {

        }

        public LocalMedia(MediaFile mediaFile)
        {
            Id = mediaFile.Id;
            FileName = mediaFile.FileName;
            Extension = mediaFile.Extenstion;
            FilePath = mediaFile.Path;
        }

        /// <summary>
        /// If no file exists at the path, every member keeps its default: Id 0 and null strings.
        /// </summary>
        public LocalMedia(string filePath, string mediaId = "")
        {
            FileInfo fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                // Without a media id the file gets StaticValues.OfflineMediaId. Otherwise
                // int.Parse is used, which throws on non-numeric text.
                if (string.IsNullOrEmpty(mediaId))
                    Id = StaticValues.OfflineMediaId;
                else
                    Id = int.Parse(mediaId);
                FileName = fileInfo.Name;
                // The extension type is worked out from the file name by FileHelper.
                Extension = FileHelper.GetFileExtensionType(fileInfo.Name);
                FilePath = filePath;
            }
        }
    }
}
