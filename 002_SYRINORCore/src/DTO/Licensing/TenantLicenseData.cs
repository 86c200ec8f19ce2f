namespace SYRINOR.Core.DTO.Licensing
{
    /// <summary>
    /// Licence data of the tenant.
    /// </summary>
    public class TenantLicenseData
    {
    }
}
