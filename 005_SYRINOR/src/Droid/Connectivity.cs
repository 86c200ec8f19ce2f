/*
 * Always reports internet as available, without checking any network state.
 */
using System.Threading.Tasks;
using Controls.Interfaces;

namespace Droid
{
    public class Connectivity : IConnectivity
    {
        public async Task<bool> CheckInternetAvailabilityAsync()
        {
            return true;
        }
    }
}
