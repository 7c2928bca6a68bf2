// Stand-in for Prism's Prism.Navigation parameters and NavigationMode: a key/value bag passed to
// OnNavigatedTo.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Navigation
{
    public enum NavigationMode
    {
        Back,
        New,
        Forward,
        Refresh
    }

    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        object this[string key] { get; }
    }

    public class NavigationParameters : INavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Exists(e => e.Key == key);

        /// <summary>The first value stored under the key; null when there is none.</summary>
        public object this[string key]
        {
            get
            {
                foreach (var entry in _entries)
                    if (entry.Key == key) return entry.Value;
                return null;
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
