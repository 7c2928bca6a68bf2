/*
 * Resolves view models by name from the shared host. The constructor fills ViewModelsFactories, so
 * the host must already be loaded.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using System.Linq;

namespace Calmeno.Library.Composition
{
    /// <summary>
    /// MEFViewModelResolver实现
    /// </summary>
    public class MEFViewModelResolver : IViewModelResolver
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MEFViewModelResolver()
        {
            CompositionProvider.Current.SatisfyImports(this);
        }


        /// <summary>
        /// ViewModelsFactories
        /// </summary>
        [ImportMany]
        public IEnumerable<ExportFactory<IExportViewModel, ExportViewModelMetadata>> ViewModelsFactories { get; set; }

        /// <summary>
        /// Resolve
        /// </summary>
        public object Resolve(string viewModelName)
        {
            // Each call creates a new export. Single throws unless exactly one factory's VMName
            // equals the name.
            return ViewModelsFactories.Single(v => v.Metadata.VMName.Equals(viewModelName))
                .CreateExport()
                .Value;
        }
    }
}
