namespace SYRINOR.Core.Models.Global
{
    /// <summary>
    /// Integration status ids that Integration sets; the values are those of Enums.IntegrationStatus.
    /// </summary>
    public enum IntegrationStatusEnum
    {
        Completed = 3,
        FailedToIntegrate = 4
    }
}
