using SYRINOR.Core.Models;

namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Sign-in notice to the server, carrying the device the user signs in from.
    /// </summary>
    public class LoginRequest
    {
        public Device Device { get; set; }
    }
}
