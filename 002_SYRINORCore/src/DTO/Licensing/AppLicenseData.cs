namespace SYRINOR.Core.DTO.Licensing
{
    /// <summary>
    /// Licence data of one app.
    /// </summary>
    public class AppLicenseData
    {
    }
}
