/*
 * Carries a byte array with a success flag and a failure message.
 */
namespace SYRINOR.Mobile.Models
{
    public class CompressionModel
    {
        public byte[] Bytes { get; set; }
        public bool IsSuccess { get; set; }
        public string FailureMessage { get; set; }
    }
}
