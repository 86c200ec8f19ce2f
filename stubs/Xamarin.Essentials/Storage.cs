// Stand-in for Xamarin.Essentials' Preferences and SecureStorage: values kept in files under Platform.AppDataDirectory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    // One JSON file of string values, read at first use (again after each Platform.Init) and written on every change.
    internal class KeyValueFile
    {
        readonly string fileName;
        Dictionary<string, string> values;
        string path;
        int generation;

        public KeyValueFile(string fileName) => this.fileName = fileName;

        Dictionary<string, string> Values
        {
            get
            {
                var current = Path.Combine(Platform.AppDataDirectory, fileName);
                if (values == null || path != current || generation != Platform.Generation)
                {
                    path = current;
                    generation = Platform.Generation;
                    values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public string Get(string key)
        {
            lock (this)
                return Values.TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (this)
            {
                if (value == null)
                    Values.Remove(key);
                else
                    Values[key] = value;
                Save();
            }
        }

        public void Clear()
        {
            lock (this)
            {
                Values.Clear();
                Save();
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }

    public static class Preferences
    {
        static readonly KeyValueFile store = new KeyValueFile("preferences.json");
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static string Get(string key, string defaultValue) => store.Get(key) ?? defaultValue;
        public static bool Get(string key, bool defaultValue) => bool.TryParse(store.Get(key), out var v) ? v : defaultValue;
        public static int Get(string key, int defaultValue) => int.TryParse(store.Get(key), NumberStyles.Integer, inv, out var v) ? v : defaultValue;
        public static long Get(string key, long defaultValue) => long.TryParse(store.Get(key), NumberStyles.Integer, inv, out var v) ? v : defaultValue;
        public static double Get(string key, double defaultValue) => double.TryParse(store.Get(key), NumberStyles.Float, inv, out var v) ? v : defaultValue;
        public static DateTime Get(string key, DateTime defaultValue) => long.TryParse(store.Get(key), NumberStyles.Integer, inv, out var v) ? DateTime.FromBinary(v) : defaultValue;

        public static void Set(string key, string value) => store.Set(key, value);
        public static void Set(string key, bool value) => store.Set(key, value.ToString());
        public static void Set(string key, int value) => store.Set(key, value.ToString(inv));
        public static void Set(string key, long value) => store.Set(key, value.ToString(inv));
        public static void Set(string key, double value) => store.Set(key, value.ToString("R", inv));
        public static void Set(string key, DateTime value) => store.Set(key, value.ToBinary().ToString(inv));

        public static void Clear() => store.Clear();
    }

    // No key store exists on this machine: the values lie in a file of the app's own folder.
    public static class SecureStorage
    {
        static readonly KeyValueFile store = new KeyValueFile("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            store.Set(key, value);
            return Task.CompletedTask;
        }

        public static void RemoveAll() => store.Clear();
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => Platform.AppDataDirectory;

        /// <summary>
        /// In this stub the cache folder sits inside the app data folder and is created when read,
        /// unlike Xamarin.Essentials, where the platform supplies its own cache folder.
        /// </summary>
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(Platform.AppDataDirectory, "cache")).FullName;
    }
}
