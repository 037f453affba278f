// Stand-in for LazyCache's IAppCache (the 0.x API over System.Runtime.Caching; the served 2.x has another).
using System;
using System.Runtime.Caching;

namespace LazyCache
{
    public interface IAppCache
    {
        T GetOrAdd<T>(string key, Func<T> addItemFactory, CacheItemPolicy policy);
    }
}
