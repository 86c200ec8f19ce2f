/*
 * Generic asynchronous command handler that returns a Result; the constraint ties TResult to the
 * command's declared result type.
 */
using System.Threading.Tasks;
using CSharpFunctionalExtensions;

namespace SYRINOR.Mobile.Utils
{
    public interface ICommandHandler<in TCommand, TResult>
        where TCommand : ICommand<TResult>
    {
        Task<Result<TResult>> Handle(TCommand command);
    }
}
