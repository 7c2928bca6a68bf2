/*
 * Opens the config.json asset through a context fetched anew on each request, and keeps the last
 * opened stream so that Dispose can close it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using SYBEZO.Core.Configuration;

namespace SYBEZO.Core.Android.Configuration
{
    /// <summary>
    /// Reads the app's asset config.json; an app without that asset gives a null stream.
    /// </summary>
    public class AndroidConfigurationStreamProvider : IConfigurationStreamProvider
    {
        private readonly Func<Context> _contextProvider;
        private Stream _stream;

        public AndroidConfigurationStreamProvider(Func<Context> contextProvider)
        {
            _contextProvider = contextProvider;
        }

        public Task<Stream> GetStreamAsync()
        {
            try
            {
                // A missing asset raises Java.IO.FileNotFoundException, which is caught below; any
                // other failure goes on to the caller.
                _stream = _contextProvider().Assets.Open("config.json");
            }
            catch (Java.IO.FileNotFoundException)
            {
                _stream = null;
            }

            return Task.FromResult(_stream);
        }

        public void Dispose()
        {
            // This closes the stream that was last handed out, so callers must finish reading
            // before the provider is disposed.
            _stream?.Dispose();
            _stream = null;
        }
    }
}
