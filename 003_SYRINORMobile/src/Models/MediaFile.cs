/*
 * Builds an attachment from a local file path. It records whether the file exists and its size,
 * loads small enough files into memory and swaps in a compressed copy when compression succeeds.
 * Oversized files trigger a warning prompt and are marked as not existing, so they carry no data.
 */
using System;
using System.IO;
using SYRINOR.Mobile.Interfaces;
using SYRINOR.Mobile.Models;
using Controls.ViewModel.Common;
using Controls.Views.Popups.PopupContents;
using Xamarin.Forms;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.Models
{
    public class MediaFile
    {
        public MediaFile()
        {
        }

        public MediaFile(string filePath)
        {
            // Files built from a path get the offline media id and are flagged as new and
            // deletable.
            Id = StaticValues.OfflineMediaId;
            Exists = File.Exists(filePath);
            CanDelete = true;
            NewFile = true;
            Size = 0;

            Path = filePath;

            if (Exists)
            {
                var fileInfo = new FileInfo(filePath);

                FileName = fileInfo.Name;
                // Integer division truncates to whole megabytes, so a 20.9 MB file gives 20 and
                // passes the check below. A 21.0 MB file gives 21 and is rejected.
                Size = fileInfo.Length / 1024 / 1024;

                if (Size <= 20)
                {
                    try
                    {
                        FileData = File.ReadAllBytes(filePath);
                        Extenstion = FileHelper.GetFileExtensionType(fileInfo.Name);

                        // Compression at quality 90 writes to the store location for this file
                        // name. On success, the compressed bytes and that path replace the
                        // originals; otherwise the original bytes and path stay. A failed read
                        // leaves FileData null.
                        var compressedModel = DependencyService.Get<IImageCompressionService>()
                            .CompressedImage(FileData, FileHelper.StoreLocation(FileName), 90);

                        if (compressedModel.IsSuccess)
                        {
                            FileData = compressedModel.Bytes;
                            Path = FileHelper.StoreLocation(FileName);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
                else
                {
                    var options = new[]
                    {
                        new PromptOption(description: "Ok", imageSource: "warning.png",
                            color: Color.White)
                    };

                    // The prompt is not awaited, so the constructor returns straight away with
                    // Exists set to false.
                    DependencyService.Get<Controls.Interfaces.IPopups>().GetPromptResultAsync(options,
                        $"{fileInfo.Name} is too large\r\nPlease upload a file less than 20MB in size",
                        Colors.PrimaryColor);

                    Exists = false;
                }
            }
        }

        public int Id { get; set; }
        public string Path { get; set; }
        public string FileName { get; set; }
        public string Extenstion { get; set; }
        public bool Exists { get; set; }
        public bool CanDelete { get; set; }
        public byte[] FileData { get; set; }
        public bool NewFile { get; set; }
        public long Size { get; set; }
    }
}
