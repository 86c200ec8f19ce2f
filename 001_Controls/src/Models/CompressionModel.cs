/*
 * Result of an image compression: output bytes, success flag, failure message.
 */
namespace Controls.Models
{
    public class CompressionModel
    {
        public byte[] Bytes { get; set; }

        public bool IsSuccess { get; set; }

        public string FailureMessage { get; set; }
    }
}
