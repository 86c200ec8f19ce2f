// Stand-in for the Akavache package (not served here): a key-value object cache kept as JSON in one file under the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Akavache
{
    public static class Registrations
    {
        // (Re)opens the caches on their files under the app's current data folder.
        public static void Start(string applicationName)
        {
            BlobCache.ApplicationName = applicationName;
            ((JsonFileBlobCache)BlobCache.UserAccount).Reopen();
        }
    }

    public static class BlobCache
    {
        internal static string ApplicationName { get; set; } = "blobcache";

        public static IBlobCache UserAccount { get; } = new JsonFileBlobCache("useraccount");
    }

    public interface IBlobCache
    {
        IObservable<Unit> InsertObject<T>(string key, T value);

        IObservable<T> GetObject<T>(string key);
    }

    // Each value is stored as its JSON text; the file is read at first use (again after Reopen or when the
    // app's folder changes) and written on every insert, so a restarted app reads what the last run wrote.
    internal class JsonFileBlobCache : IBlobCache
    {
        readonly string cacheName;
        Dictionary<string, string> entries;
        string path;

        public JsonFileBlobCache(string cacheName) => this.cacheName = cacheName;

        public void Reopen()
        {
            lock (this)
                entries = null;
        }

        Dictionary<string, string> Entries
        {
            get
            {
                var current = Path.Combine(Platform.AppDataDirectory, $"{BlobCache.ApplicationName}.{cacheName}.json");
                if (entries == null || path != current)
                {
                    path = current;
                    entries = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return entries;
            }
        }

        public IObservable<Unit> InsertObject<T>(string key, T value)
        {
            try
            {
                var json = JsonConvert.SerializeObject(value);
                lock (this)
                {
                    Entries[key] = json;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, JsonConvert.SerializeObject(entries));
                }
                return Observable.Return(Unit.Default);
            }
            catch (Exception e)
            {
                return Observable.Throw<Unit>(e);
            }
        }

        public IObservable<T> GetObject<T>(string key)
        {
            try
            {
                string json;
                lock (this)
                {
                    if (!Entries.TryGetValue(key, out json))
                        return Observable.Throw<T>(new KeyNotFoundException($"The given key '{key}' was not present in the cache."));
                }
                return Observable.Return(JsonConvert.DeserializeObject<T>(json));
            }
            catch (Exception e)
            {
                return Observable.Throw<T>(e);
            }
        }
    }
}
