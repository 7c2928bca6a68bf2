/*
 * Builds Android configuration stream providers for composition, giving each one a delegate that
 * yields an Android Context rather than a Context itself.
 */
using System;
using System.Composition;
using Android.Content;
using SYBEZO.Core.Configuration;

namespace SYBEZO.Core.Android.Configuration
{
    [Export(typeof(IConfigurationStreamProviderFactory))]
    public class AndroidConfigurationStreamProviderFactory : IConfigurationStreamProviderFactory
    {
        private readonly Func<Context> _contextProvider;

        /// <summary>
        /// Composition uses this constructor; the lambda reads the application context only when
        /// invoked, not here.
        /// </summary>
        [ImportingConstructor]
        public AndroidConfigurationStreamProviderFactory() : this(() => global::Android.App.Application.Context)
        {
        }

        public AndroidConfigurationStreamProviderFactory(Func<Context> contextProvider)
        {
            _contextProvider = contextProvider;
        }

        public IConfigurationStreamProvider Create()
        {
            // Each call returns a new provider that shares the same delegate.
            return new AndroidConfigurationStreamProvider(_contextProvider);
        }
    }
}
