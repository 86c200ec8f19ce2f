namespace SYRINOR.Core.GuardClauses
{
    /// <summary>
    /// Marker that the guard extensions hang on; Guard.Against is its only instance.
    /// </summary>
    public interface IGuardClause
    {
    }
}
