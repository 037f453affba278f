/*
 * Finds the descendants of a contractor, contractor group or goods group from its global Guid. It
 * looks up the bigint id, calls the database function for child items, and returns their global
 * ids. The cached subclass keeps each result per table name and root for the lifetime of the
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck.Interfaces;
using Dapper;


namespace ralraRex.SupplierDataCheck
{
    public class HierarchicalTableProvider : IHierarchicalTableProvider
    {
        private IList<Tuple<long, Guid>> LoadContractorGroups(Guid idRoot)
        {
            // The columns are aliased Item1 and Item2 so that Dapper can fill each Tuple<long,
            // Guid>. Only Item2 is used by GetChildren.
            const string sql = @"
declare @long bigint;
set @long = (select ID_CONTRACTOR_GROUP from dbo.CONTRACTOR_GROUP where ID_CONTRACTOR_GROUP_GLOBAL = @idRoot);

select f.ID_CONTRACTOR_GROUP as Item1, g.ID_CONTRACTOR_GROUP_GLOBAL as Item2
from dbo.FN_CONTRACTOR_GROUP_CHILD_GROUPS(@long) f
	join dbo.CONTRACTOR_GROUP g on f.ID_CONTRACTOR_GROUP = g.ID_CONTRACTOR_GROUP
";

            // Each call opens its own connection. Dapper opens a closed connection for the query,
            // and the using block disposes it.
            using (var cnn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return cnn.Query<Tuple<long, Guid>>(sql, new {idRoot}).ToList();
        }

        private IList<Tuple<long, Guid>> LoadContractors(Guid idRoot)
        {
            const string sql = @"
declare @long bigint;
set @long = (select ID_CONTRACTOR from dbo.CONTRACTOR where ID_CONTRACTOR_GLOBAL = @idRoot);

select ID_CONTRACTOR as Item1, ID_CONTRACTOR_GLOBAL as Item2 from dbo.FN_CONTRACTOR_CHILD(@long)";

            using (var cnn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return cnn.Query<Tuple<long, Guid>>(sql, new {idRoot}).ToList();
        }

        private IList<Tuple<long, Guid>> LoadGoodGroups(Guid idRoot)
        {
            const string sql = @"
declare @long bigint;
set @long = (select ID_GOODS_GROUP from dbo.GOODS_GROUP where ID_GOODS_GROUP_GLOBAL = @idRoot);

select t.ID_GOODS_GROUP as Item1, gg.ID_GOODS_GROUP_GLOBAL as Item2
from dbo.FN_GOODS_GROUP_CHILD_GROUPS(@long) t
	join dbo.GOODS_GROUP gg on gg.ID_GOODS_GROUP = t.ID_GOODS_GROUP";

            using (var cnn = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                return cnn.Query<Tuple<long, Guid>>(sql, new {idRoot}).ToList();
        }

        /// <summary>
        /// Dispatch uses exact, case-sensitive TABLE_NAME values. Any other table throws
        /// NotSupportedException, and the bigint ids are dropped.
        /// </summary>
        public virtual IList<Guid> GetChildren(PRICING_CONDITION_PARAM param, Guid idRoot)
        {
            if (param == null) { throw new ArgumentNullException("param"); }

            if (param.TABLE_NAME == "CONTRACTOR")
            {
                return LoadContractors(idRoot).Select(tuple => tuple.Item2).ToList();
            }

            if (param.TABLE_NAME == "CONTRACTOR_GROUP")
            {
                return LoadContractorGroups(idRoot).Select(tuple => tuple.Item2).ToList();
            }

            if (param.TABLE_NAME == "GOODS_GROUP")
            {
                return LoadGoodGroups(idRoot).Select(tuple => tuple.Item2).ToList();
            }

            throw new NotSupportedException(string.Format("Table {0} not supported", param.TABLE_NAME));
        }
    }

    public class CachedHierarchicalTableProvider : HierarchicalTableProvider
    {
        /// <summary>
        /// Entries are never removed, so a result lasts as long as this instance. Every caller gets
        /// the same list instance for a key.
        /// </summary>
        private readonly ConcurrentDictionary<Tuple<string, Guid>, IList<Guid>> _cache =
            new ConcurrentDictionary<Tuple<string, Guid>, IList<Guid>>();

        private readonly object _lock = new object();

        public override IList<Guid> GetChildren(PRICING_CONDITION_PARAM param, Guid idRoot)
        {
            if (param == null) { throw new ArgumentNullException("param"); }

            var key = Tuple.Create(param.TABLE_NAME, idRoot);
            IList<Guid> ret;
            // Cache hits return without taking the lock.
            if (_cache.TryGetValue(key, out ret)) { return ret; }

            // GetOrAdd by itself can run its factory more than once when several threads race. The
            // lock lets only one miss query the database at a time, although it also serializes
            // misses for different keys. When the query throws, nothing is cached.
            lock (_lock)
            {
                ret = _cache.GetOrAdd(key, k => base.GetChildren(param, idRoot));
            }

            return ret;
        }
    }
}
