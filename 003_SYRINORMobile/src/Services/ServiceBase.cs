/*
 * Gives every derived service a cache service resolved from App when constructed.
 */
using SYRINOR.Mobile.Services.Interfaces;

namespace SYRINOR.Mobile.Services
{
    public class ServiceBase
    {
        public ServiceBase()  {
            CacheService = App.GetService<ICacheService>();
        }

		public ICacheService CacheService { get; set; }
    }
}
