// Stand-in for SharpMemoryCache's TrimmingMemoryCache: a named MemoryCache, whose expired entries the
// framework's MemoryCache drops by itself.
using System.Collections.Specialized;
using System.Runtime.Caching;

namespace SharpMemoryCache
{
    public class TrimmingMemoryCache : MemoryCache
    {
        public TrimmingMemoryCache(string name, NameValueCollection config)
            : base(name, config)
        {
        }
    }
}
