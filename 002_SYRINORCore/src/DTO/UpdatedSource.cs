namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// A source changed by the app being activated.
    /// </summary>
    public class UpdatedSource
    {
    }
}
