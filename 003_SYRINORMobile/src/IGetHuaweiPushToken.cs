/// <summary>
/// Contract with a single GetToken call that takes nothing and returns nothing.
/// </summary>
public interface IGetHuaweiPushToken
{
    void GetToken();
}
