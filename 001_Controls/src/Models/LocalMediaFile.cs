/*
 * Represents a media file held in the app's own storage, built in one of three ways. The
 * parameterless constructor gives a placeholder marked as a new file with a not-found error. The
 * path-and-size constructor copies an existing file into storage under a fresh unique name,
 * compressing JPEG and PNG images first, and records an error when the file is too large. The
 * identifier constructor looks up a file already in storage and sets nothing for web addresses.
 */
using Controls.Helpers;
using Controls.Interfaces;
using Controls.ViewModel.Common;
using System;
using System.IO;
using Xamarin.Forms;

namespace Controls.Models
{
    public class LocalMediaFile : BaseViewModel
    {
        #region Constructor
        public LocalMediaFile()
        {
            FileExtension = "file";

            Error = "File does not exists";

            NewFile = true;
        }

        public LocalMediaFile(string filePath, long maxFileSize)
        {
            try
            {
                FileInfo file = new FileInfo(filePath);

                if (file.Exists)
                {
                    // Read before compression so that, if compression throws or reports failure,
                    // the original bytes are the ones written.
                    byte[] imageBytes = File.ReadAllBytes(filePath);

                    FileExtension = MediaHelper.GetFileExtensionType(file.Name);

                    if (FileExtension == "jpg" || FileExtension == "jpeg" || FileExtension == "png")
                    {
                        try
                        {
                            // Compresses at quality 90 through the ICompression implementation
                            // from the dependency service; only a success result replaces the
                            // bytes.
                            CompressionModel model = DependencyService.Get<ICompression>().CompressedImage(imageBytes, filePath, 90, FileExtension);

                            if (model.IsSuccess)
                            {
                                imageBytes = model.Bytes;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex.Message ?? "");
                        }
                    }

                    file = new FileInfo(filePath);

                    // Measured on the source file, not the compressed bytes, and integer division
                    // truncates to whole megabytes: a 2.9 MB file counts as 2 and passes a limit
                    // of 2.
                    long fileSize = file.Length / 1024 / 1024;

                    MediaFileId = MediaHelper.UniqueId;

                    FileExtension = MediaHelper.GetFileExtensionType(file.Name);

                    FileName = $"{MediaFileId}.{FileExtension}";

                    FilePath = MediaHelper.StoreLocation(FileName);

                    // The copy is written before the size check, so an oversized file is still
                    // stored and Exists still becomes true; the limit only sets Error.
                    File.WriteAllBytes(FilePath, imageBytes);

                    Exists = true;

                    if (fileSize > maxFileSize)
                    {
                        Error = $"{FileName} exceeds {maxFileSize}MB";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure leaves Exists false and puts the exception message in Error.
                FileExtension = "file";

                Error = ex.Message;
            }
        }

        public LocalMediaFile(string mediaFileId)
        {
            try
            {
                bool file = true;

                // An identifier containing http: or https: is treated as remote: no property is
                // set, Exists stays false and Error stays null.
                if (mediaFileId.Contains("http:") || mediaFileId.Contains("https:"))
                {
                    file = false;
                }

                if (file)
                {
                    // MediaHelper resolves the identifier to a file in storage; MediaFileId is
                    // kept even when that file is missing.
                    FileInfo fileInfo = MediaHelper.GetFileInfo(mediaFileId);

                    Exists = fileInfo.Exists;

                    this.MediaFileId = mediaFileId;

                    if (Exists)
                    {
                        this.FilePath = fileInfo.FullName;

                        this.FileName = fileInfo.Name;

                        this.FileExtension = MediaHelper.GetFileExtensionType(fileInfo.Name);
                    }
                    else
                    {
                        Error = $"File does not exists";
                    }

                }
            }
            catch (Exception ex)
            {
                FileExtension = "file";

                Error = ex.Message;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Media file identifier.
        /// </summary>
        /// <value>The Media file identifier.</value>
        public String MediaFileId { get; }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public String FilePath { get; }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public String FileName { get; }

        /// <summary>
        /// Gets the type of the file.
        /// </summary>
        /// <value>The type of the file.</value>
        public String FileExtension { get; }

        /// <summary>
        /// Holds the not-found text, an exception message or the size-limit message; stays null
        /// when construction succeeded.
        /// </summary>
        public string Error { get; set; }

        public bool Exists { get; set; }

        public bool NewFile { get; set; }
        #endregion
    }
}
