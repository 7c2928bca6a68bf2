using System;
using System.Composition;

namespace Calmeno.Library.Composition
{
    /// <summary>
    /// ExportViewModel实现
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportViewModelAttribute : ExportAttribute, IExportViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ExportViewModelAttribute class.
        /// </summary>
        public ExportViewModelAttribute(string name)
            : base(typeof(IExportViewModel))
        {
            // The name becomes export metadata that MEFViewModelResolver reads as
            // ExportViewModelMetadata.VMName. Both use the same property name, so the value passes
            // from this attribute to that metadata.
            this.VMName = name;
        }

        /// <summary>
        /// Gets or sets VMName
        /// </summary>
        public string VMName { get; set; }
    }
}
