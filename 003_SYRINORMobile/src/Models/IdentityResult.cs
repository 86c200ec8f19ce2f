/*
 * Carries the outcome of an identity request: success with tokens, or failure with an error text.
 */
namespace SYRINOR.Mobile.Models
{
    public class IdentityResult
    {
        /// <summary>
        /// A null or empty error counts as success, with no tokens set.
        /// </summary>
        public IdentityResult(string error)
        {
            IsSuccess = true;
            if (!string.IsNullOrEmpty(error))
            {
                IsSuccess = false;
                Error = error;
            }
        }
        public IdentityResult(string accessToken, string refreshToken)
        {
            OAuthToken = accessToken;
            RefreshToken = refreshToken;
            IsSuccess = true;
        }
        public bool IsSuccess { get; set; }
        public string OAuthToken { get; set; }
        public string RefreshToken { get; set; }
        public string Error { get; set; }
    }
}
