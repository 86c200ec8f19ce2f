/*
 * Contract that asynchronously returns a DeviceInfo model from SYRINOR.Mobile.Models.
 */
using SYRINOR.Mobile.Models;
using System.Threading.Tasks;

public interface IDeviceInfo
{
    Task<DeviceInfo> GetDeviceInfo();
}
