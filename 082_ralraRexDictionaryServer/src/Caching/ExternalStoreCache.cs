/*
 * Answers whether a store id has a row in external_store_settings and caches each answer in memory
 * per id. A Lazy singleton creates one instance whose LazyCache service wraps a named MemoryCache.
 * On a cache miss, IsExternalStore runs a Dapper query on a fresh connection.
 */
using Dapper;
using ralraRex.MetaData.Server;
using LazyCache;
using System;
using System.Data.SqlClient;
using System.Runtime.Caching;

namespace ralraRex.Dictionary.Server.Caching
{
    public class ExternalStoreCache
    {
        //static fields
        static readonly Lazy<ExternalStoreCache> lazy =
            new Lazy<ExternalStoreCache>(() => new ExternalStoreCache());

        public static ExternalStoreCache Instance
        {
            get
            {
                // The constructor already runs Init, so this branch re-initializes only if the
                // cache field has been cleared.
                if (lazy.Value.lazyCache == null)
                    lazy.Value.Init();
                return lazy.Value;
            }
        }

        // instance of the lazy cache 
        private const string cacheKey = "ExternalStoreCache";
        private LazyCache.IAppCache lazyCache;

        private ralraRex.MetaData.Server.DataService_BL dataService;


        private int refreshIntervalInSeconds = 120;  //default


        //Constructor 
        ExternalStoreCache() // private constructor so you cannot instatntiate
        {
            Init();
        }

        private void Init()
        {
            dataService = new ralraRex.MetaData.Server.DataService_BL();
            // The default duration applies only where no policy is given, and IsExternalStore
            // always passes its own.
            lazyCache = new LazyCache.CachingService(new MemoryCache(cacheKey))
            {
                DefaultCacheDuration = refreshIntervalInSeconds
            };
        }

        /// <summary>
        /// Expiry is fixed at 100 seconds from when the entry is added, however often it is read.
        /// </summary>
        private CacheItemPolicy GetPolicy()
        {
            // this is the simplest store policy
            var policy = new CacheItemPolicy
            {
                AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(100)
            };
            return policy;
        }

        /// <summary>
        ///  private core method. 
        /// </summary>
        private bool IsExternalStoreInternal(long idStore)
        {

            using (var sqlConnection = new SqlConnection(dataService.ConnectionString))
            {
                sqlConnection.Open();

                var res = sqlConnection.ExecuteScalar<long>(
                    "SELECT top 1 id_store FROM external_store_settings where id_store = @idStore", new { idStore });
                // ExecuteScalar<long> gives 0 when no row matches, which is read as not external.
                if (res != 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Начало построения как у AppCache
        /// </summary>
        public bool IsExternalStore(long idStore)
        {
            Func<bool> factory = () => IsExternalStoreInternal(idStore);
            // The key is the id as a string; concurrent misses for one key run the factory once,
            // because LazyCache wraps it in a Lazy.
            bool result = lazyCache.GetOrAdd(idStore.ToString(), factory, GetPolicy());
            return result;
        }
    }
}
