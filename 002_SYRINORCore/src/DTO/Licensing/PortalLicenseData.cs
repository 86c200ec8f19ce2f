namespace SYRINOR.Core.DTO.Licensing
{
    /// <summary>
    /// Licence data of the portal.
    /// </summary>
    public class PortalLicenseData
    {
    }
}
