namespace SYRINOR.Mobile.Utils
{
    /// <summary>
    /// Marks a query that yields TResult; it ties the query to its IQueryHandler.
    /// </summary>
    public interface IQuery<TResult>
    {
    }
}
