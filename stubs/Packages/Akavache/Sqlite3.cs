// Stand-in for akavache.sqlite3: Registrations.Start and the persistent blob cache, which here keeps
// its entries (the objects' JSON) in one JSON file (read and rewritten on each call) instead of a SQLite database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Text;
using Newtonsoft.Json;

namespace Akavache.Sqlite3
{
    public static class Registrations
    {
        public static void Start(string applicationName, Action initSql)
        {
            initSql?.Invoke();
            BlobCache.ApplicationName = applicationName;
        }
    }

    public class SQLitePersistentBlobCache : IBlobCache
    {
        private class Entry
        {
            /// <summary>The stored bytes as UTF-8 text (the objects' JSON), so the file stays readable.</summary>
            public string Value { get; set; }
            public DateTimeOffset? Expires { get; set; }
        }

        private static readonly object FileGate = new object();
        private readonly string _path;

        /// <summary>
        /// Takes only the file path; the library's constructor also accepts an optional scheduler,
        /// for which this stub has no parameter.
        /// </summary>
        public SQLitePersistentBlobCache(string path)
        {
            _path = path;
        }

        public IObservable<byte[]> Get(string key)
        {
            lock (FileGate)
            {
                var entries = Load();
                if (!entries.TryGetValue(key, out var entry))
                    return Observable.Throw<byte[]>(new KeyNotFoundException("The given key '" + key + "' was not present in the cache."));
                if (entry.Expires.HasValue && entry.Expires.Value <= DateTimeOffset.Now)
                {
                    entries.Remove(key);
                    Save(entries);
                    return Observable.Throw<byte[]>(new KeyNotFoundException("The given key '" + key + "' has expired."));
                }
                return Observable.Return(Encoding.UTF8.GetBytes(entry.Value));
            }
        }

        public IObservable<Unit> Insert(string key, byte[] data, DateTimeOffset? absoluteExpiration = null)
        {
            lock (FileGate)
            {
                var entries = Load();
                entries[key] = new Entry { Value = Encoding.UTF8.GetString(data), Expires = absoluteExpiration };
                Save(entries);
            }
            return Observable.Return(Unit.Default);
        }

        public IObservable<Unit> Invalidate(string key)
        {
            lock (FileGate)
            {
                var entries = Load();
                if (entries.Remove(key)) Save(entries);
            }
            return Observable.Return(Unit.Default);
        }

        private Dictionary<string, Entry> Load()
        {
            if (!File.Exists(_path)) return new Dictionary<string, Entry>();
            return JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(_path))
                   ?? new Dictionary<string, Entry>();
        }

        private void Save(Dictionary<string, Entry> entries)
        {
            var temp = _path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(entries, Formatting.Indented));
            File.Move(temp, _path, true);
        }
    }
}
