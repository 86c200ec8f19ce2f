namespace SYRINOR.Core.DTO.Licensing
{
    /// <summary>
    /// Licence settings of the request context.
    /// </summary>
    public class LicenseConfig
    {
    }
}
