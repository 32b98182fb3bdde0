namespace VallaRel.DependencyServiceInterface
{
    /// <summary>
    /// Looked up by the information page through the DependencyService; it has no members yet.
    /// </summary>
    public interface IAppVersionProvider
    {
    }
}
