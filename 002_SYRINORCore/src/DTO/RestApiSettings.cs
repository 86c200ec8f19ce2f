namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Where and as whom the REST client calls: the server's BaseUri, the bearer token, and the
    /// path Extension that each repository sets.
    /// </summary>
    public class RestApiSettings
    {
        public string BaseUri { get; set; }
        public string Extension { get; set; }
        public string OAthToken { get; set; }
    }
}
