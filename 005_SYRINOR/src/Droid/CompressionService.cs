/*
 * Re-encodes image bytes at a given quality, writes the result to a file and reports the outcome
 * in a model instead of throwing. CompressedImage encodes through GetResizedImage and then saves.
 * On any failure the model keeps the input bytes and carries the exception message.
 */
using System;
using Android.Graphics;
using Controls.Interfaces;
using Controls.Models;
using System.IO;

namespace Droid
{
    public class CompressionService : ICompression
    {
        public CompressionService()
        {
        }

        public CompressionModel CompressedImage(byte[] imageData, string destinationPath, int compressionPercentage, string ext)
        {
            // Starting from the input bytes means a failed compression still returns a usable
            // image.
            var compressedModel = new CompressionModel { Bytes = imageData };
            try
            {
                var compressedImage = GetResizedImage(imageData, compressionPercentage, ext);
                // FileMode.Create overwrites any existing file at the path.
                var fs = new FileStream(destinationPath, FileMode.Create);
                fs.Write(compressedImage, 0, compressedImage.Length);
                fs.Flush();
                fs.Close();
                compressedModel.Bytes = compressedImage;
                compressedModel.IsSuccess = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
                compressedModel.FailureMessage = e.Message;
            }

            return compressedModel;
        }

        private byte[] GetResizedImage(byte[] imageData, int compressionPercentage, string ext)
        {
            Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            using (var ms = new MemoryStream())
            {
                // Only the exact lowercase "png" keeps PNG encoding; "PNG", "jpg" or any other
                // value is encoded as JPEG.
                switch (ext)
                {
                    case "png":
                        // Android encodes PNG losslessly and ignores the quality value, so
                        // compressionPercentage only has an effect for JPEG.
                        originalImage.Compress(Bitmap.CompressFormat.Png, compressionPercentage, ms);
                        break;
                    default:
                        originalImage.Compress(Bitmap.CompressFormat.Jpeg, compressionPercentage, ms);
                        break;
                }
                return ms.ToArray();
            }
        }
    }
}
