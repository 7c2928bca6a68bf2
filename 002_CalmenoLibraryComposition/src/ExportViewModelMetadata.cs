namespace Calmeno.Library.Composition
{
    /// <summary>
    /// ExportViewModelMetadata实现
    /// </summary>
    public class ExportViewModelMetadata : IExportViewModel
    {
        /// <summary>
        /// Gets or sets VMName
        /// </summary>
        public string VMName { get; set; }
    }
}
