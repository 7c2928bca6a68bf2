/*
 * Loads the app's Config by asking a factory for a stream provider, reading that stream to the end
 * as text and deserializing it with Json.NET. The stream interfaces let each platform supply its
 * own source of configuration. The manager is exported through System.Composition as a shared
 * instance and receives the factory by constructor injection.
 */
using System;
using System.Composition;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SYBEZO.Core.Configuration
{
    public interface IConfigurationStreamProvider : IDisposable
    {
        Task<Stream> GetStreamAsync();
    }

    public interface IConfigurationStreamProviderFactory
    {
        IConfigurationStreamProvider Create();
    }

    public interface IConfigurationManager
    {
        Task<Config> GetAsync(CancellationToken cancellationToken);
    }

    /// <summary>
    /// Reads the configuration JSON from the platform's provider; no stream gives an empty Config.
    /// </summary>
    [Export(typeof(IConfigurationManager)), Shared]
    public class ConfigurationManager : IConfigurationManager
    {
        private readonly IConfigurationStreamProviderFactory _factory;

        [ImportingConstructor]
        public ConfigurationManager(IConfigurationStreamProviderFactory factory)
        {
            _factory = factory;
        }

        public async Task<Config> GetAsync(CancellationToken cancellationToken)
        {
            // A new provider is created on every call, and it is disposed together with its stream
            // once reading ends, so nothing is kept between calls.
            using (var provider = _factory.Create())
            using (var stream = await provider.GetStreamAsync())
            {
                if (stream == null)
                    return new Config();

                using (var reader = new StreamReader(stream))
                {
                    // The cancellation token only reaches this read, because GetStreamAsync takes
                    // no token.
                    var json = await reader.ReadToEndAsync(cancellationToken);
                    // A JSON null deserializes to null, and that is replaced by an empty Config;
                    // malformed JSON throws instead of falling back.
                    return JsonConvert.DeserializeObject<Config>(json) ?? new Config();
                }
            }
        }
    }
}
