/*
 * Keeps the app's offline state in memory and persists it to Akavache's per-user blob cache.
 * GetCacheDataAsync fills the six properties through GetInstance. GetInstance reads each one under
 * its type name and falls back to a newly built instance when it can't be read. Run the load
 * before GetForm or SaveForm, because both dereference Forms. Each Save method writes one property
 * under a fixed key, logs any failure through App.Log and does not rethrow.
 */
using System;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Akavache;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.CacheModels;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Services
{
    public class CacheService : ICacheService
    {
        public CacheData CacheData { get; set; }
        public UserLocations UserLocations { get; set; }
        public CacheTransactions CacheTransactions { get; set; }
        public CacheErrors CacheErrors { get; set; }
        public Forms Forms { get; set; }
        public CacheSites CacheSites { get; set; }
        /// <summary>
        /// Loads one type after another; an entry that can't be read becomes a newly constructed
        /// instance, or default if construction fails, instead of failing the whole load.
        /// </summary>
        public async Task GetCacheDataAsync()
        {
            CacheData = await GetInstance<CacheData>();
            UserLocations = await GetInstance<UserLocations>();
            CacheErrors = await GetInstance<CacheErrors>();
            CacheTransactions = await GetInstance<CacheTransactions>();
            Forms = await GetInstance<Forms>();
            CacheSites = await GetInstance<CacheSites>();
        }

        public async Task SaveCacheData()
        {
            try
            {
                await BlobCache
                    .UserAccount.InsertObject("CacheData", CacheData);
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }
        }

        public async Task SaveUserLocations()
        {
            try
            {
                await BlobCache
                    .UserAccount.InsertObject("UserLocations", UserLocations);
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }
        }

        /// <summary>
        /// Unlike the other saves, this stores the transactions as a JSON string. GetInstance must
        /// therefore read this key as a string and deserialize it, and changing one side alone
        /// breaks the round trip.
        /// </summary>
        public async Task SaveCacheTransactions()
        {
            try
            {
                await BlobCache
                    .UserAccount
                    .InsertObject("CacheTransactions", JsonConvert.SerializeObject(CacheTransactions));
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }
        }

        public async Task SaveCacheErrors()
        {
            try
            {
                await BlobCache
                    .UserAccount.InsertObject("CacheErrors", CacheErrors);
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }
        }

        /// <summary>
        /// Returns the cached copy when one exists for the form's id, otherwise the argument
        /// itself, so a form always comes back.
        /// </summary>
        public Form GetForm(Form form)
        {
            return Forms.Data.ContainsKey(form.FormId) ? Forms.Data[form.FormId] : form;
        }

        /// <summary>
        /// Inserts or replaces by FormId, then rewrites the whole Forms object. If the write
        /// throws, null is returned, but the in-memory dictionary keeps the change.
        /// </summary>
        public async Task<Form> SaveForm(Form form)
        {
            try
            {
                if (Forms.Data.ContainsKey(form.FormId))
                    Forms.Data[form.FormId] = form;
                else
                    Forms.Data.Add(form.FormId, form);

                await BlobCache.UserAccount.InsertObject("Forms", Forms);
                
                return  Forms.Data[form.FormId];
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }

            return null;
        }

        /// <summary>
        /// The key is the type's simple name, so each Save key must equal its class name for the
        /// data to come back. CacheTransactions takes the second path because it is stored as a
        /// JSON string.
        /// </summary>
        public async Task<T> GetInstance<T>()
        {
            var name = typeof(T).Name;
            if (typeof(T).Name != "CacheTransactions")
            {
                try
                {
                    return await BlobCache
                        .UserAccount.GetObject<T>(name);
                }
                catch (Exception)
                {
                    System.Console.WriteLine("CacheService: '" + name + "' not yet available in cache");

                    try
                    {
                        // A missing key or unreadable data lands here; a type without a public
                        // parameterless constructor then yields default, which is null for
                        // classes.
                        return (T)Activator.CreateInstance(typeof(T));
                    }
                    catch (Exception er)
                    {
                        System.Console.WriteLine(er.Message ?? "");
                        return default;
                    }
                }

            }
            try
            {
                return JsonConvert.DeserializeObject<T>(await BlobCache
                    .UserAccount.GetObject<string>(name));
            }
            catch (Exception)
            {
                System.Console.WriteLine("CacheService: '" + name + "' not yet available in cache");

                try
                {
                    return (T)Activator.CreateInstance(typeof(T));
                }
                catch (Exception er)
                {
                    System.Console.WriteLine(er.Message ?? "");
                    return default;
                }
            }
        }

        public async Task SaveCahceForms()
        {
            try
            {
                await BlobCache.UserAccount.InsertObject("Forms", Forms);
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }
        }

        public async Task SaveCacheSites()
        {
            try
            {
                await BlobCache.UserAccount.InsertObject("CacheSites", CacheSites);
            }
            catch (Exception e)
            {
                App.Log(MethodInfo.GetCurrentMethod(), e.Message ?? "", true);
            }
        }
    }
}
