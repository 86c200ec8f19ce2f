/*
 * Generic asynchronous query handler that returns a Result; the constraint ties TResult to the
 * query's declared result type.
 */
using System.Threading.Tasks;
using CSharpFunctionalExtensions;

namespace SYRINOR.Mobile.Utils
{
    public interface IQueryHandler<in TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        Task<Result<TResult>> Handle(TQuery query);
    }
}
