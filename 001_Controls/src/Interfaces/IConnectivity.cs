/*
 * Asynchronously reports whether internet access is currently available.
 */
using System.Threading.Tasks;

namespace Controls.Interfaces
{
    public interface IConnectivity
    {
        Task<bool> CheckInternetAvailabilityAsync();
    }
}
