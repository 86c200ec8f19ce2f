namespace SYRINOR.Core.DTO.RecurringBilling
{
    /// <summary>
    /// Vendor offered on the recurring billing screen.
    /// </summary>
    public class Vendor
    {
    }
}
