/*
 * Retries a failed query after a 2000 ms wait, up to two extra times, and returns the last result.
 * A retry that succeeds ends the loop early. Failures whose message contains "404", "Api error:",
 * "Not Found" or "Could not find anything useful" are returned at once without any retry.
 */
using System;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;

namespace SYRINOR.Mobile.Decorators
{
    public sealed class RetryRequestDecorator<TQuery, TResult> : IQueryHandler<TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        private readonly IQueryHandler<TQuery, TResult> handler;

        public RetryRequestDecorator(IQueryHandler<TQuery, TResult> handler)
        {
            this.handler = handler;
        }

        public async Task<Result<TResult>> Handle(TQuery query)
        {
            var result = await handler.Handle(query);

            if (result.IsFailure && !result.Error.Contains("404") && !result.Error.Contains("Api error:") &&
                !result.Error.Contains("Not Found"))
            {
                if (result.Error.Contains("Could not find anything useful")) return result;

                var count = 0;

                while (result.IsFailure)
                {
                    await MainPageHelper.Wait(2000);

                    try
                    {
                        result = await handler.Handle(query);
                        count++;

                        // Example: the first call fails, retry one fails (count 1), and retry two
                        // fails (count 2). The loop breaks here and that third failure is
                        // returned.
                        if (count == 2) break;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }

            return result;
        }
    }
}
