/*
 * Runs the wrapped command and, if it fails with "Unauthorized" or "Unauthorised", refreshes the
 * OAuth token using the RefreshToken value from secure storage. It then runs the command a second
 * time. Only one retry is made, and if the refresh reports an error the first failure is returned.
 * Successes and other failures pass through unchanged.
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
    public sealed class IdentityRetryCommandDecorator<TCommand, TResult> : ICommandHandler<TCommand, TResult>
        where TCommand : ICommand<TResult>
    {
        private readonly ICommandHandler<TCommand, TResult> handler;

        public IdentityRetryCommandDecorator(ICommandHandler<TCommand, TResult> handler)
        {
            this.handler = handler;
        }

        public async Task<Result<TResult>> Handle(TCommand command)
        {
            var result = await handler.Handle(command);

            if (result.IsFailure)
            {
                // Both spellings are compared exactly, so any other wording or casing skips the
                // refresh.
                if (result.Error == "Unauthorized" || result.Error == "Unauthorised")
                {
                    var refreshToken = await SecureStorage.GetAsync("RefreshToken");
                    var refreshResult = await NetworkHelper.RefreshOAuthToken(refreshToken);
                    if (!refreshResult.IsError)
                    {
                        result = await handler.Handle(command);
                    }
                }
            }

            return result;
        }
    }
}
