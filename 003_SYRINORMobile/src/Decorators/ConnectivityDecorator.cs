/*
 * Wraps a query handler and forwards the query only when the device has internet access. While
 * StaticValues.InReview is set, every query fails with the error "InReview" and connectivity is
 * not checked. When the device is offline, the query fails with a translated no-internet message.
 * In both cases the inner handler is never called.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Decorators
{
    public sealed class ConnectivityDecorator<TQuery, TResult> : IQueryHandler<TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        private readonly IQueryHandler<TQuery, TResult> handler;

        public ConnectivityDecorator(IQueryHandler<TQuery, TResult> handler)
        {
            this.handler = handler;
        }

        public async Task<Result<TResult>> Handle(TQuery query)
        {
            if (!StaticValues.InReview)
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                    return await handler.Handle(query);
                return Result.Failure<TResult>(ValueHelper.Translate("toast", "noInternet",
                    AppResources.toast_NoInternet));
            }

            return Result.Failure<TResult>("InReview");
        }
    }
}
