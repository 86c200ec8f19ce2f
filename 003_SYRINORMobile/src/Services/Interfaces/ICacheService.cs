/*
 * Exposes cached data, transactions, errors, user locations, forms and sites as settable
 * properties, with GetCacheDataAsync and one Save method for each set.
 */
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.CacheModels;
using SYRINOR.Mobile.Models;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface ICacheService
    {
        CacheData CacheData { get; set; }
        CacheTransactions CacheTransactions { get; set; }
        CacheErrors CacheErrors { get; set; }
        UserLocations UserLocations { get; set; }
        /// <summary>
        /// A new Forms has a null Data, whereas a new UserLocations starts with an empty
        /// dictionary.
        /// </summary>
        Forms Forms { get; set; }
        CacheSites CacheSites { get; set; }
        Task GetCacheDataAsync();
        Task SaveCacheData();
        Task SaveUserLocations();
        Task SaveCacheTransactions();
        Task SaveCahceForms();
        Task SaveCacheErrors();
        Task SaveCacheSites();
    }
}
