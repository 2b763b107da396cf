// Stand-in for MonkeyCache.SQLite.Barrel (MonkeyCache.SQLite package): a cache with expiry kept in
// LocalApplicationData/<ApplicationId>/Barrel.sqlite, values stored as JSON.
using System;
using System.IO;
using Newtonsoft.Json;
using SQLite;

namespace MonkeyCache.SQLite
{
    /// <summary>A keyed cache whose entries expire.</summary>
    public interface IBarrel
    {
        /// <summary>Stores <paramref name="data"/> under <paramref name="key"/>, replacing any entry, for <paramref name="expireIn"/>.</summary>
        void Add<T>(string key, T data, TimeSpan expireIn);

        /// <summary>The data under <paramref name="key"/>, expired or not; default when there is none.</summary>
        T Get<T>(string key);

        /// <summary>True when there is no entry under <paramref name="key"/> or its time is up.</summary>
        bool IsExpired(string key);

        /// <summary>True when there is an entry under <paramref name="key"/>, expired or not.</summary>
        bool Exists(string key);
    }

    /// <summary>The SQLite-backed cache.</summary>
    public class Barrel : IBarrel
    {
        static readonly object currentGate = new object();
        static Barrel current;

        /// <summary>Names the folder the cache lives in; set it before using <see cref="Current"/>.</summary>
        public static string ApplicationId { get; set; }

        /// <summary>The cache of the current <see cref="ApplicationId"/> in the app's data folder.</summary>
        public static IBarrel Current
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ApplicationId))
                    throw new InvalidOperationException("Barrel.ApplicationId must be set before Barrel.Current is used.");
                var path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
                    ApplicationId, "Barrel.sqlite");
                lock (currentGate)
                {
                    if (current == null || current.path != path)
                    {
                        current?.connection.Close();
                        current = new Barrel(path);
                    }
                    return current;
                }
            }
        }

        [Table("CacheEntries")]
        class CacheEntry
        {
            [PrimaryKey]
            public string Key { get; set; }
            public string Json { get; set; }
            public long ExpiresUtcTicks { get; set; }
        }

        readonly string path;
        readonly SQLiteConnection connection;
        readonly object gate = new object();

        Barrel(string path)
        {
            this.path = path;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            connection = new SQLiteConnection(path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
            connection.CreateTable<CacheEntry>();
        }

        public void Add<T>(string key, T data, TimeSpan expireIn)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("Key can not be null or empty.", nameof(key));
            var entry = new CacheEntry
            {
                Key = key,
                Json = JsonConvert.SerializeObject(data),
                ExpiresUtcTicks = DateTime.UtcNow.Add(expireIn).Ticks
            };
            lock (gate)
                connection.InsertOrReplace(entry);
        }

        public T Get<T>(string key)
        {
            var entry = Find(key);
            if (entry == null)
                return default(T);
            return JsonConvert.DeserializeObject<T>(entry.Json);
        }

        public bool IsExpired(string key)
        {
            var entry = Find(key);
            return entry == null || DateTime.UtcNow.Ticks > entry.ExpiresUtcTicks;
        }

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        CacheEntry Find(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentException("Key can not be null or empty.", nameof(key));
            lock (gate)
                return connection.Find<CacheEntry>(key);
        }
    }
}
