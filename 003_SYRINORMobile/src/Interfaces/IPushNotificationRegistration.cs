/*
 * Contract that registers a device push token through RegisterTokenOnAzure and asynchronously
 * returns a string.
 */
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Interfaces
{
    public interface IPushNotificationRegistration
    {
        Task<string> RegisterTokenOnAzure(string devicePushToken);
    }
}
