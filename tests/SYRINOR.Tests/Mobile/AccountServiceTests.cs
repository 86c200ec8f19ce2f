/*
 * Tests AccountService.ChangeTenantAsync without the UI host by swapping the service provider that
 * App.GetService reads. The new provider holds a CacheService and a scripted account query
 * handler. The handler records each query and returns a preset Result, so the test chooses every
 * answer. A success caches the answered user and tenant names, while an answer without a user or a
 * failed call returns its error and leaves the cached user unchanged. Dispose restores the earlier
 * provider and deletes the temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;
using SYRINOR.Mobile;
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using Xunit;

namespace SYRINOR.Tests.Mobile
{
    public sealed class AccountServiceTests : IDisposable
    {
        // App builds its service provider in its constructor; this hands one in without a screen.
        private class AppServices : App
        {
            /// <summary>
            /// Reaches App's static ServiceProvider from a subclass and exposes it, so the test can
            /// both set it and put it back.
            /// </summary>
            public static IServiceProvider Provider { get => ServiceProvider; set => ServiceProvider = value; }
        }

        /// <summary>
        /// The provider is static and shared, so the value found at construction is kept for
        /// Dispose to restore.
        /// </summary>
        readonly IServiceProvider before = AppServices.Provider;
        readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            AppServices.Provider = before;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Stands in for the account query. Handle stores the query for later asserts and returns
        /// whatever Answer holds at the moment of the call.
        /// </summary>
        private class AccountAnswer : IQueryHandler<GetAccountResult, string>
        {
            public Result<string> Answer { get; set; }
            public GetAccountResult Query { get; private set; }

            public Task<Result<string>> Handle(GetAccountResult query)
            {
                Query = query;
                return Task.FromResult(Answer);
            }
        }

        [Fact]
        public async Task ChangeTenantCachesTheAnsweredUserAndTenantsOnly()
        {
            // Storage is set up in the temporary folder before the cache is loaded, and Dispose
            // deletes that folder.
            Xamarin.Essentials.Platform.Init(folder, a => a(), () => true);
            Akavache.Registrations.Start("flow");
            var answer = new AccountAnswer();
            var services = new ServiceCollection();
            services.AddSingleton<ICacheService, CacheService>();
            services.AddSingleton<IQueryHandler<GetAccountResult, string>>(answer);
            AppServices.Provider = services.BuildServiceProvider();
            var cache = App.GetService<ICacheService>();
            await cache.GetCacheDataAsync();
            var account = new AccountService();

            // Tenants come as Item1/Item2 pairs of id and name, and only the names are checked
            // once they are cached.
            answer.Answer = Result.Success("{\"data\":{\"user\":{\"userId\":7,\"tenantId\":2,\"userPersonal\":{\"userPersonalId\":3}},"
                + "\"tenants\":[{\"Item1\":1,\"Item2\":\"North\"},{\"Item1\":2,\"Item2\":\"South\"}]}}");
            Assert.True((await account.ChangeTenantAsync(2)).IsSuccess);
            // The tenant id passed to ChangeTenantAsync reaches the query under the "TenantId"
            // key.
            Assert.Equal(2, answer.Query.Tenant["TenantId"]);
            // The cache is loaded again before the asserts, so they check the data as it was
            // stored.
            await cache.GetCacheDataAsync();
            Assert.Equal(7, cache.CacheData.User.UserId);
            Assert.Equal(new[] { "North", "South" }, cache.CacheData.Tenants.Select(t => t.TenantName));

            // An answer without a user, or a failed call, leaves the cached user as it was.
            answer.Answer = Result.Success("{\"data\":null}");
            Assert.Equal("No user found on API", (await account.ChangeTenantAsync(1)).Error);
            answer.Answer = Result.Failure<string>("Api error: unknown tenant");
            Assert.Equal("Api error: unknown tenant", (await account.ChangeTenantAsync(9)).Error);
            await cache.GetCacheDataAsync();
            // Tenant 2 from the first successful call is still cached after the two failing calls.
            Assert.Equal(2, cache.CacheData.User.TenantId);
        }
    }
}
