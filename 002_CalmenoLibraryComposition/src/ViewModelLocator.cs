namespace Calmeno.Library.Composition
{
    /// <summary>
    /// ViewModelLocator: holds the resolver that CompositionProvider.ResolveVM asks.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Gets or sets Resolver
        /// </summary>
        public IViewModelResolver Resolver { get; set; }
    }
}
