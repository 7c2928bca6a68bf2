using System;
using Android.Content;
using SYBEZO.Core.Configuration;

namespace SYBEZO.Core.Android.Configuration
{
    /// <summary>
    /// Creates configuration stream providers for Android, passing each one the same context
    /// delegate.
    /// </summary>
    public class AndroidConfigurationStreamProviderFactory : IConfigurationStreamProviderFactory
    {
        private readonly Func<Context> _contextProvider;

        public AndroidConfigurationStreamProviderFactory(Func<Context> contextProvider)
        {
            // The delegate is kept rather than called here, so the context is resolved later by
            // the provider.
            _contextProvider = contextProvider;
        }

        public IConfigurationStreamProvider Create()
        {
            return new AndroidConfigurationStreamProvider(_contextProvider);
        }
    }
}
