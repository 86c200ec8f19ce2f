namespace SYRINOR.Core.DTO
{
    /// <summary>
    /// Routing state handed to each step of an activity plugin.
    /// </summary>
    public class RoutingInfo
    {
    }
}
