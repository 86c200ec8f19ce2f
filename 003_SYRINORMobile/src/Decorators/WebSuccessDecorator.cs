/*
 * Runs the wrapped query and logs any failure through App.Log with the query's type name and error
 * text, then returns the result unchanged. An exception from the inner handler is logged the same
 * way and turned into a failed Result carrying the exception message. Callers therefore get a
 * Result rather than the exception.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Xamarin.Essentials;

namespace SYRINOR.Mobile.Decorators
{
    public class WebSuccessDecorator<TQuery, TResult> : IQueryHandler<TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        private readonly IQueryHandler<TQuery, TResult> handler;

        public WebSuccessDecorator(IQueryHandler<TQuery, TResult> handler)
        {
            this.handler = handler;
        }

        public async Task<Result<TResult>> Handle(TQuery query)
        {
            try
            {
                var result = await handler.Handle(query);

                if (result.IsFailure)
                {
                    App.Log(new Models.LogModel(query.GetType().Name, "WebSuccessDecorator.Handle", result.Error, query,
                        false));
                }

                return result;
            }
            catch (Exception ex)
            {
                App.Log(new Models.LogModel(query.GetType().Name, "WebSuccessDecorator.Handle", ex.Message, query,
                    false));
                return Result.Failure<TResult>(ex.Message);
            }
        }
    }
}
