/*
 * Compresses image bytes into a destination file at a given compression percentage.
 */
using Controls.Models;
namespace Controls.Interfaces
{
    public interface ICompression
    {
        CompressionModel CompressedImage(byte[] imageData, string destinationPath, int compressionPercentage, string ext);
    }
}
