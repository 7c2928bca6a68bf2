using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SYBEZO.Core.Configuration
{
    /// <summary>
    /// Each provider is disposable, so callers should dispose every provider the factory creates
    /// once they have read its stream.
    /// </summary>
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
}
