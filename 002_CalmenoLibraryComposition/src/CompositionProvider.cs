/*
 * Keeps one process-wide composition container and one view-model locator. InitComposition
 * collects the distinct assemblies of the given types and builds a container from them. It stores
 * that container as the shared host, satisfies the passed object's imports, then registers the
 * locator. The locator's MEFViewModelResolver reads its imports from this shared host when it is
 * constructed, so the host must be loaded before RegisterVMLocator runs. ResolveVM passes a name
 * to that resolver and throws if no locator has been registered.
 */
using System;
using System.Collections.Generic;
using System.Composition;
using System.Composition.Convention;
using System.Composition.Hosting;
using System.Reflection;

namespace Calmeno.Library.Composition
{
    /// <summary>
    /// Composition容器实现
    /// </summary>
    public sealed class CompositionProvider
    {
        /// <summary>
        /// Volatile so that a thread reading Current outside the lock sees the instance only once
        /// it is fully assigned.
        /// </summary>
        private static volatile CompositionProvider _instance;  
        private static object syncRoot = new object();  
        private ViewModelLocator _viewModelLocator;

        /// <summary>
        /// 构造函数
        /// </summary>
        private CompositionProvider()
        {
        }

        /// <summary>
        /// 当前CompositionProvider实例
        /// </summary>
        public static CompositionProvider Current
        {
            get
            {
                // This first check skips the lock once the instance exists.
                if (_instance == null)  
                {  
                    lock (syncRoot)  
                    {  
                        // The second check, made inside the lock, stops two threads that both saw
                        // null from each creating an instance.
                        if(_instance== null)
                        {
                            _instance = new CompositionProvider();  
                        }
                    }  
                }  
  
                return _instance;
            }
        }

        /// <summary>
        /// CompositionHost
        /// </summary>
        public CompositionHost CompositionHost { get; private set; }

        public void LoadHost(CompositionHost compositionHost)
        {
            this.CompositionHost = compositionHost;
        }

        public void SatisfyImports(object objectWithLooseImports)
        {
            // LoadHost must run first; until then CompositionHost is null.
            this.CompositionHost.SatisfyImports(objectWithLooseImports);
        }

        public void SatisfyImports(object objectWithLooseImports, AttributedModelProvider conventions)
        {
            this.CompositionHost.SatisfyImports(objectWithLooseImports, conventions);
        }


        /// <summary>
        /// Does nothing when list is null. Several types from the same assembly add that assembly
        /// once.
        /// </summary>
        public void InitComposition(IEnumerable<Type> list, Object obj)
        {
            if (list != null)
            {
                List<Assembly> assemblies = new List<Assembly>();
                foreach (Type item in list)
                {
                    if (!assemblies.Contains(item.GetTypeInfo().Assembly))
                        assemblies.Add(item.GetTypeInfo().Assembly);
                }

                // Create a container for the parts and programs.
                var configuration = new ContainerConfiguration().WithAssemblies(assemblies);
                // The host lives on with the app: view models are created from it later.
                var host = configuration.CreateContainer();
                // The host is stored before RegisterVMLocator because the resolver's constructor
                // reads it through Current.
                CompositionProvider.Current.LoadHost(host);


                host.SatisfyImports(obj);
                // Only the first call creates a locator, so a later InitComposition keeps the
                // resolver whose factories came from the first host.
                RegisterVMLocator();
            }
        }

        public void RegisterVMLocator()
        {
            if (_viewModelLocator == null)
            {
                _viewModelLocator = new ViewModelLocator();
                // Constructing the resolver satisfies its imports at once, from the host loaded
                // above.
                _viewModelLocator.Resolver = new MEFViewModelResolver();
            }
        }

        public object ResolveVM(string vmName)
        {
            if(_viewModelLocator!= null)
            {
                return _viewModelLocator.Resolver.Resolve(vmName);
            }
            else
            {
                // Reached when RegisterVMLocator has not yet run.
                throw new Exception("RosolveVM failed: " + vmName);
            }
        }
    }

}
