// Stand-in for Akavache (akavache.core): the BlobCache entry point, the IBlobCache interface and the
// JSON object extension methods (GetObject/InsertObject/InvalidateObject) returning observables.
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;
using System.Text;
using Akavache.Sqlite3;
using Newtonsoft.Json;
using Phone;

namespace Akavache
{
    public interface IBlobCache
    {
        /// <summary>The bytes stored under the key; OnError KeyNotFoundException when there are none.</summary>
        IObservable<byte[]> Get(string key);
        IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null);
        IObservable<Unit> Invalidate(string key);
    }

    public static class BlobCache
    {
        private static readonly object Gate = new object();
        private static string _applicationName = Assembly.GetEntryAssembly()?.GetName().Name ?? "Akavache";
        private static IBlobCache _localMachine;

        /// <summary>Names the cache file; setting it points LocalMachine at that file.</summary>
        public static string ApplicationName
        {
            get { lock (Gate) return _applicationName; }
            set { lock (Gate) { _applicationName = value; _localMachine = null; } }
        }

        /// <summary>The persistent cache, a file in the app's data folder named after ApplicationName.</summary>
        public static IBlobCache LocalMachine
        {
            get
            {
                lock (Gate)
                    return _localMachine ??= new SQLitePersistentBlobCache(PhoneState.DataFile(_applicationName + ".blobs.json"));
            }
        }
    }

    public static class JsonSerializationMixin
    {
        private static string TypedKey<T>(string key) => typeof(T) + "|" + key;

        public static IObservable<T> GetObject<T>(this IBlobCache cache, string key)
        {
            return cache.Get(TypedKey<T>(key))
                .Select(bytes => JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes)));
        }

        public static IObservable<Unit> InsertObject<T>(this IBlobCache cache, string key, T value, DateTimeOffset? absoluteExpiration = null)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            return cache.Insert(TypedKey<T>(key), bytes, absoluteExpiration);
        }

        public static IObservable<Unit> InvalidateObject<T>(this IBlobCache cache, string key)
        {
            return cache.Invalidate(TypedKey<T>(key));
        }
    }
}
