namespace SYRINOR.Core.Models.Global
{
    /// <summary>
    /// Licence status ids, as LicenseStatus.LicenseStatusTypeId holds them (the values of
    /// Enums.LicenseStatusType); Exceeded is a limit that has been passed.
    /// </summary>
    public enum LicenseStatusTypes
    {
        Ok = 1,
        Warning = 2,
        Exceeded = 3
    }
}
