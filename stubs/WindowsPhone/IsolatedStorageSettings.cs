// Stands in for System.IO.IsolatedStorage.IsolatedStorageSettings on Windows Phone 8: the app's key/value
// settings, kept in a file in the app's local folder (ApplicationData.Current.LocalFolder) when saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Windows.Storage;

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// One shared instance is built on the first read of ApplicationSettings, loading the saved
    /// file if one exists. Changes stay in memory until Save rewrites the whole file. Each member
    /// that touches the values locks the dictionary. A null value is saved without a type name and
    /// reads back as null.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static readonly object gate = new object();
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly string path;

        private IsolatedStorageSettings(string path)
        {
            this.path = path;
            if (!File.Exists(path))
                return;
            // Each entry is kept with its type's name, so a value reads back as the type it was saved as.
            var saved = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path));
            foreach (var pair in saved)
                values[pair.Key] = pair.Value.Type == null
                    ? null
                    : JsonSerializer.Deserialize(pair.Value.Value, Type.GetType(pair.Value.Type, true));
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                lock (gate)
                {
                    if (applicationSettings == null)
                        applicationSettings = new IsolatedStorageSettings(Path.Combine(ApplicationData.Current.LocalFolder.Path, FileName));
                    return applicationSettings;
                }
            }
        }

        public object this[string key]
        {
            get { lock (values) return values[key]; }
            set { lock (values) values[key] = value; }
        }

        public bool Contains(string key)
        {
            lock (values)
                return values.ContainsKey(key);
        }

        /// <summary>Throws ArgumentException when the key is already there.</summary>
        public void Add(string key, object value)
        {
            lock (values)
                values.Add(key, value);
        }

        public bool Remove(string key)
        {
            lock (values)
                return values.Remove(key);
        }

        /// <summary>False when the key is missing or its value is not a T.</summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            object stored;
            lock (values)
            {
                if (values.TryGetValue(key, out stored) && stored is T)
                {
                    value = (T)stored;
                    return true;
                }
            }
            value = default(T);
            return false;
        }

        public void Save()
        {
            var saved = new Dictionary<string, Entry>();
            lock (values)
            {
                foreach (var pair in values)
                    saved[pair.Key] = pair.Value == null
                        ? new Entry()
                        : new Entry { Type = pair.Value.GetType().AssemblyQualifiedName, Value = JsonSerializer.Serialize(pair.Value, pair.Value.GetType()) };
                File.WriteAllText(path, JsonSerializer.Serialize(saved));
            }
        }

        private sealed class Entry
        {
            public string Type { get; set; }
            public string Value { get; set; }
        }
    }
}
