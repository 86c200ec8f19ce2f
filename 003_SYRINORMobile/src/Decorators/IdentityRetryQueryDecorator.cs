/*
 * Runs the wrapped query and, on an "Unauthorized" or "Unauthorised" failure, asks the account
 * service from App.GetService to refresh the identity. It then reruns the query once. The rerun
 * happens only when the refresh result is a success whose value is true. If no account service is
 * resolved or the refresh fails, the first failure is returned unchanged.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using IdentityModel.OidcClient;
using Xamarin.Essentials;
using SYRINOR.Mobile.Helpers;

namespace SYRINOR.Mobile.Decorators
{
    public sealed class IdentityRetryQueryDecorator<TQuery, TResult> : IQueryHandler<TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        private readonly IQueryHandler<TQuery, TResult> handler;

        public IdentityRetryQueryDecorator(IQueryHandler<TQuery, TResult> handler)
        {
            this.handler = handler;
        }

        public async Task<Result<TResult>> Handle(TQuery query)
        {
            var result = await handler.Handle(query);

            if (result.IsFailure)
            {
                if (result.Error == "Unauthorized" || result.Error == "Unauthorised")
                {
                    var accountService = App.GetService<Services.Interfaces.IAccountService>();
                    if (accountService != null)
                    {
                        var serviceResult = await accountService.RefreshIdentity();
                        if (serviceResult.IsSuccess && serviceResult.Value == true)
                        {
                            result = await handler.Handle(query);
                        }
                    }
                }
            }

            return result;
        }
    }
}
