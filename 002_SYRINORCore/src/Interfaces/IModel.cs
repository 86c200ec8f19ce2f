/*
 * Minimal contract giving a model a readable and writable identifier of type TId.
 */
namespace SYRINOR.Core.Interfaces
{
    public interface IModel<TId>
    {
        TId Id { get; set; }
    }
}
