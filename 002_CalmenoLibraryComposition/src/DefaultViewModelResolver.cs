/*
 * An IViewModelResolver that returns null for any view-model name and performs no lookup.
 */
namespace Calmeno.Library.Composition
{
    /// <summary>
    /// DefaultViewModelResolver实现
    /// </summary>
    public class DefaultViewModelResolver : IViewModelResolver
    {
        /// <summary>
        /// Resolve
        /// </summary>
        public object Resolve(string viewModelName)
        {
            return null;
        }
    }
}
