namespace SYRINOR.Mobile.Utils
{
    /// <summary>
    /// Marks a command that yields TResult; it ties the command to its ICommandHandler.
    /// </summary>
    public interface ICommand<TResult>
    {
    }
}
