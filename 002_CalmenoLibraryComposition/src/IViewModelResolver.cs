namespace Calmeno.Library.Composition
{
    /// <summary>
    /// IViewModelResolver实现
    /// </summary>
    public interface IViewModelResolver
    {
        /// <summary>
        /// Resolve
        /// </summary>
        object Resolve(string viewModelName);
    }
}
