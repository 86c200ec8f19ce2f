namespace SYRINOR.Core.DTO.RFQ
{
    /// <summary>
    /// A vendor that an RFQ mail goes to.
    /// </summary>
    public class RFQMailVendor
    {
    }
}
