/*
 * Contract that compresses image bytes to a destination path by a percentage and returns a
 * CompressionModel.
 */
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Interfaces
{
    public interface IImageCompressionService
    {
        CompressionModel CompressedImage(byte[] imageData, string destinationPath, int compressionPercentage);
    }
}
