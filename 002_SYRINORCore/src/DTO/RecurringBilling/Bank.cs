namespace SYRINOR.Core.DTO.RecurringBilling
{
    /// <summary>
    /// Bank offered on the recurring billing screen.
    /// </summary>
    public class Bank
    {
    }
}
