/*
 * Loads supplier-check reference data from SQL Server on demand and memoises it per entity type
 * and key for the lifetime of the instance. The constructor maps each supported result type to a
 * loader lambda, and each loader opens its own connection, runs one or two Dapper queries and
 * returns a projection, a list or null. GetEntity is the single entry point: it rejects
 * unregistered types, serves hits without locking, and on a miss runs the loader under a lock so
 * each key is loaded once. Nothing in this class removes entries, so callers share the same cached
 * object per key.
 */
namespace ralraRex.SupplierDataCheck
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;
    using Dapper;
    using ralraRex.MetaData.Server;
    using ralraRex.SupplierDataCheck.Interfaces;
    using ralraRex.SupplierDataCheck.Models;

    public class EntityCache : IEntityCache
    {
        private readonly object _lock = new object();

        /// <summary>
        /// Maps a requested result type to the loader that builds it from a boxed key; the key's
        /// runtime type must match the cast in the lambda exactly, so a boxed int passed where long
        /// is expected throws InvalidCastException.
        /// </summary>
        private readonly Dictionary<Type, Func<object, object>> _supportedTypes;

        /// <summary>
        /// Keyed by (requested type, key) so the same id can be cached separately for different
        /// types; tuple keys compare by value, so Tuple.Create(5L, 7L) built twice hits the same
        /// entry, and null loader results are stored too.
        /// </summary>
        private readonly ConcurrentDictionary<Tuple<Type, object>, object> _cache = new ConcurrentDictionary<Tuple<Type, object>, object>();

        public EntityCache()
        {
            _supportedTypes = new Dictionary<Type, Func<object, object>>()
            {
                { typeof(GoodsProjection), id => LoadGoods((long)id) },
                { typeof(ContractorProjection), id => LoadContractor((long)id) },
                { typeof(StoreProjection), id => LoadStore((long)id) },
                { typeof(SupplierDataCheckGoods), id => LoadSupplierDataCheckGoods((long)id) },
                { typeof(SupplierDataCheckAp), id => LoadSupplierDataCheckAp((Tuple<long, long>)id) },
                { typeof(List<GoodsRegisterPriceProjection>), id => LoadGoodsRegisterPrice((long)id) },
                { typeof(LotProjection), id => LoadLot((Guid)id) },
                { typeof(GosContractProjection), id => LoadGosContract((Guid)id) },
                { typeof(List<PriceContractProjection>), id => LoadGoodsContractProjection((Tuple<Guid, long>)id)  },
                { typeof(List<PriceGosContractProjection>), id => 
                    {
                        // The list of state-contract prices accepts two key shapes: (contract id,
                        // goods id) or (producer, name) specification strings.
                        if (id is Tuple<Guid, long>)
                            return LoadGoodsGosContract((Tuple<Guid, long>)id);
                        if (id is Tuple<string, string>)
                            return LoadGoodsGosContract((Tuple<string, string>)id);
                        throw new InvalidOperationException(string.Format("LoadGoodsGosContract - invalid type of argument '{0}'", id.GetType()));
                    }
                },
                { typeof(PriceGosContractProjection), id => 
                    {
                        // The single-price variant adds a third key shape, a bare Guid, which
                        // selects one contract-goods row by its own id; the tuple shapes take only
                        // the first matching row or null.
                        if (id is Tuple<Guid, long>)                    
                            return LoadGoodsGosContract((Tuple<Guid, long>)id).FirstOrDefault();
                        if (id is Tuple<string, string>)
                            return LoadGoodsGosContract((Tuple<string, string>)id).FirstOrDefault();
                        if (id is Guid)
                            return LoadGoodsGosContract((Guid)id);
                        throw new InvalidOperationException(string.Format("LoadGoodsGosContract - invalid type of argument '{0}'", id.GetType()));
                    }
                },
                { typeof(SupplierDataCheckMovementXGroup), id => LoadSupplierDataCheckMovementXGroup((Tuple<long, long>)id) },
            };
        }

        /// <summary>
        /// Guards GetEntity so unknown types fail before any cache entry or query is made.
        /// </summary>
        private void CheckType(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            if (!_supportedTypes.ContainsKey(type))
                throw new InvalidOperationException(string.Format("Type '{0}' not supported", type));
        }

        /// <summary>
        /// Returns every price row for one goods item in one contract, keyed as (contract global
        /// id, goods id); an empty list when nothing matches.
        /// </summary>
        private List<PriceContractProjection> LoadGoodsContractProjection(Tuple<Guid, long> id)
        {
            var sql =
            @"
select 
	IdGoods = ID_GOODS,
	Price = PRICE
from dbo.CONTRACTS_GOODS
where ID_CONTRACTS_GLOBAL = @Item1 and ID_GOODS = @Item2
";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.Query<PriceContractProjection>(sql, new { id.Item1, id.Item2 }, buffered: true).ToList();
                return result;
            }
        }

        private GosContractProjection LoadGosContract(Guid id)
        {
            // IsEmpty is computed in SQL as 1 when the contract has no goods rows and 0 otherwise.
            var sql =
            @"
select 
	Id = c.ID_GOS_CONTRACT, 
	IsEmpty = case when exists(select * from dbo.GOS_CONTRACT_GOODS where ID_GOS_CONTRACT = c.ID_GOS_CONTRACT) then 0 else 1 end,
    ReferentPrice = c.REFERENT_PRICE
from dbo.GOS_CONTRACT c
where c.ID_GOS_CONTRACT = @Id";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<GosContractProjection>(sql, new { Id = id});
                return result;
            }
        }

        private List<PriceGosContractProjection> LoadGoodsGosContract(Tuple<Guid, long> id)
        {
            var sql =
            @"
select 
    IdGoods = c.ID_GOODS, 
    Price = c.PRICE
from dbo.GOS_CONTRACT_GOODS c
where c.ID_GOS_CONTRACT = @Item1 and c.ID_GOODS = @Item2";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.Query<PriceGosContractProjection>(sql, new { id.Item1, id.Item2 }, buffered: true).ToList();
                return result;
            }
        }

        private List<PriceGosContractProjection> LoadGoodsGosContract(Tuple<string, string> id)
        {
            // Null-aware matching: a null tuple item matches only rows whose column is null, so
            // (null, "X") selects rows with no producer and name "X", while plain equality would
            // never match null.
            var sql =
            @"
select 
    IdGoods = c.ID_GOODS, 
    Price = c.PRICE
from dbo.GOS_CONTRACT_GOODS c
where 
	((@Item1 is null and c.SPEC_PRODUCER is null) or (@Item1 is not null and c.SPEC_PRODUCER = @Item1)) 
	and 
	((@Item2 is null and c.SPEC_NAME is null) or (@Item2 is not null and c.SPEC_NAME = @Item2))
";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.Query<PriceGosContractProjection>(sql, new { id.Item1, id.Item2 }, buffered: true).ToList();
                return result;
            }
        }

        /// <summary>
        /// Drops rows that carry a deletion value and sorts the rest by Date ascending, so the
        /// earliest registered price comes first.
        /// </summary>
        private List<GoodsRegisterPriceProjection> LoadGoodsRegisterPrice(long id)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.Query<GoodsRegisterPriceProjection>("exec dbo.register_price_get_prices @id", new { id }, buffered: true)
                    .Where(projection => !projection.Deleted.HasValue)
                    .OrderBy(projection => projection.Date)
                    .ToList();
                return result;
            }
        }

        /// <summary>
        /// Returns null when the goods row does not exist; otherwise fills Groups with the global
        /// ids of groups whose link and group are both undeleted.
        /// </summary>
        private GoodsProjection LoadGoods(long id)
        {
            var sqlCommand = @"
select
    Id = g.ID_GOODS,
	IdGlobal = g.ID_GOODS_GLOBAL,
    g.NAME,
    ProducerName = p.NAME,
    
	IsZnvls = g.IMPORTANT,
    IsMibp = g.IMMUNOBIOLOGICAL,
	IsPkkn = g.IN_DRUG,
	IsOa = g.REQUIRIED,

	IdCountryGlobal = c.ID_COUNTRY_GLOBAL,
	IdProducerGlobal = p.ID_PRODUCER_GLOBAL,
	IdGoodsKindGlobal = gk.ID_GOODS_KIND_GLOBAL,
	IdTradeNameGlobal = tn.ID_TRADE_NAME_GLOBAL

from dbo.GOODS g   
	left join dbo.GOODS_KIND gk on gk.ID_GOODS_KIND = g.ID_GOODS_KIND
	left join dbo.TRADE_NAME tn on tn.ID_TRADE_NAME = g.ID_TRADE_NAME
	left join dbo.PRODUCER p on p.ID_PRODUCER = g.ID_PRODUCER
	left join dbo.COUNTRY c on c.ID_COUNTRY = p.ID_COUNTRY
where 
    g.ID_GOODS = @Id
";

            var sqlGroups = @"
select g.ID_GOODS_GROUP_GLOBAL
from dbo.GOODS_2_GROUP  gg
	join dbo.GOODS_GROUP g on g.ID_GOODS_GROUP = gg.ID_GOODS_GROUP and g.DATE_DELETED is null
where 
	gg.ID_GOODS = @Id and gg.DATE_DELETED is null
";
            // Both queries share one connection, and the group query runs only after the main row
            // is found.
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<GoodsProjection>(sqlCommand, new { Id = id });
                if (result != null)
                {
                    result.Groups = connection.Query<Guid>(sqlGroups, new { Id = id }, buffered: true).ToList();
                }
                return result;
            }
        }

        /// <summary>
        /// Same two-step shape as LoadGoods: the contractor row first, then its undeleted
        /// contractor-group global ids on the same connection.
        /// </summary>
        private ContractorProjection LoadContractor(long id)
        {
            var sqlCommand = @"
select 
	Id = c.ID_CONTRACTOR,
    IdGlobal = c.ID_CONTRACTOR_GLOBAL,
    Name = NAME,
    MedLicense = MED_LIC, MedLicenseBegin = MED_BEGIN_DATE, MedLicenseEnd = MED_DATE, 
    FarmLicense = FARM_LIC, FarmLicenseBegin = FARM_BEGIN_DATE, FarmLicenseEnd = FARM_DATE
from dbo.CONTRACTOR c
where 
    c.ID_CONTRACTOR = @Id
";
            var sqlGroups = @"
select 
	g.ID_CONTRACTOR_GROUP_GLOBAL
from dbo.CONTRACTOR_2_CONTRACTOR_GROUP cg
	join dbo.CONTRACTOR_GROUP g on g.ID_CONTRACTOR_GROUP = cg.ID_CONTRACTOR_GROUP
where g.DATE_DELETED is null and cg.DATE_DELETED is null
	and cg.ID_CONTRACTOR = @Id
";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<ContractorProjection>(sqlCommand, new { Id = id });
                if (result != null)
                {
                    result.Groups = connection.Query<Guid>(sqlGroups, new { Id = id }, buffered: true).ToList();
                }
                return result;
            }
        }

        /// <summary>
        /// The inner join on CONTRACTOR means a store without a matching contractor yields null,
        /// while the left join keeps stores with no store type.
        /// </summary>
        private StoreProjection LoadStore(long id)
        {
            var sqlCommand = @"
select 
	Id = s.ID_STORE, 
	IdGlobal = s.ID_STORE_GLOBAL,
	IdStoreType = t.ID_STORE_TYPE,
	IdStoreTypeGlobal = t.ID_STORE_TYPE_GLOBAL,
	Name = s.NAME,
	TypeName = t.NAME,
    TypeMnemocode = t.MNEMOCODE,
	IdContractor = c.ID_CONTRACTOR,
	IdContractorGlobal = c.ID_CONTRACTOR_GLOBAL
from dbo.STORE s
	join dbo.CONTRACTOR c ON c.ID_CONTRACTOR = s.ID_CONTRACTOR
	left join dbo.STORE_TYPE t on t.ID_STORE_TYPE_GLOBAL = s.ID_STORE_TYPE_GLOBAL
where s.ID_STORE = @Id
";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<StoreProjection>(sqlCommand, new { Id = id });
                return result;
            }
        }

        /// <summary>
        /// Loads the goods flags used by the supplier check plus the undeleted groups it belongs
        /// to; groups are appended only when the goods row exists.
        /// </summary>
        private SupplierDataCheckGoods LoadSupplierDataCheckGoods(long idGoods)
        {
            const string sqlCommand =
@"
select
    IdGoods = g.id_goods,
    Important = case when g.important=1 then convert(bit, 1) else convert(bit,0) end,
    MaxPriceSal = g.max_price_sal,
    GoodsKind = gk.name,
    GoodsVat = convert(money, tt.TAX_RATE),
    IsKiz = g.is_kiz
from goods g
left join tax_type tt on tt.id_tax_type = g.id_tax_type
left join goods_kind gk on gk.id_goods_kind = g.id_goods_kind
where g.id_goods = @Id
";
            const string sqlCommandGroups =
@"
select
    IdGoodsGroup = gg.id_goods_group_global,
    Name = gg.NAME
from goods_group gg
where gg.date_deleted is null
and exists (select null
            from goods_2_group g2g
            where g2g.id_goods = @Id
            and g2g.date_deleted is null
            and g2g.id_goods_group = gg.id_goods_group)
";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<SupplierDataCheckGoods>(sqlCommand, new { Id = idGoods });
                if (result != null)
                {
                    result.Groups.AddRange(connection.Query<SupplierDataCheckGoodsGroup>(sqlCommandGroups, new { Id = idGoods }, buffered: true));
                }
                return result;
            }
        }

        /// <summary>
        /// Key is (goods id, store id); the store is resolved to its contractor and the undeleted
        /// assortment-plan row for that contractor and goods is returned, with Dapper's
        /// QuerySingleOrDefault throwing if more than one row matches.
        /// </summary>
        private SupplierDataCheckAp LoadSupplierDataCheckAp(Tuple<long, long> key)
        {
            const string sql =
@"
select
    IdGoods = ap.id_goods,
    IdContractor = s.id_contractor,
    [Group] = ap.AP_GROUP_AU    
from assortment_plan ap
    inner join store s on s.id_contractor = ap.id_contractor
where ap.date_deleted is null
    and ap.id_goods = @id_goods
    and s.id_store = @id_store
";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<SupplierDataCheckAp>(sql, new { id_goods = key.Item1, id_store = key.Item2 });
                return result;
            }
        }

        private SupplierDataCheckMovementXGroup LoadSupplierDataCheckMovementXGroup(Tuple<long, long> key)
        {
            var goods = key.Item1;
            var lot = key.Item2;
            string sql;
            object param;
            // A lot id of 0 means no lot; that branch queries goods alone, so OrderDate and
            // InvoiceDate keep their default values.
            if (lot != 0)
            {
                sql = 
@"
select IsMovementProhibit = G.IS_MOVEMENT_PROHIBIT, 
	   IsRealizationProhibit = G.IS_REALIZATION_PROHIBIT, 
	   MovementProhibitDate = G.MOVEMENT_PROHIBIT_DATE,
	   OrderDate = L.DATEZ,
	   InvoiceDate = L.INVOICE_DATE
from GOODS G 
    join LOT L ON G.ID_GOODS = L.ID_GOODS 
where
    G.ID_GOODS = @id_goods AND L.ID_LOT = @id_lot";
                param = new { id_goods = goods, id_lot = lot };
            }
            else
            {
                sql =
@"
select IsMovementProhibit = G.IS_MOVEMENT_PROHIBIT,
    IsRealizationProhibit = G.IS_REALIZATION_PROHIBIT,
    MovementProhibitDate = G.MOVEMENT_PROHIBIT_DATE
from GOODS G
where 
    G.ID_GOODS = @id_goods";
                param = new { id_goods = goods };
            }
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<SupplierDataCheckMovementXGroup>(sql, param);
                return result;
            }
        }

        /// <summary>
        /// Looks up a lot by its global id and attaches its supplier's global contractor id; null
        /// if the lot or its supplier row is absent.
        /// </summary>
        private LotProjection LoadLot(Guid id)
        {
            const string sql =
@"
select 
  IdGlobal = l.ID_LOT_GLOBAL,
  IdSupplierGlobal = c.ID_CONTRACTOR_GLOBAL
from dbo.LOT l
	join dbo.CONTRACTOR c on c.ID_CONTRACTOR = l.ID_SUPPLIER
where
  l.ID_LOT_GLOBAL = @id";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<LotProjection>(sql, new { id });
                return result;
            }
        }

        /// <summary>
        /// Here the Guid is a contract-goods row id, not a contract id, so at most one row is
        /// expected.
        /// </summary>
        private PriceGosContractProjection LoadGoodsGosContract(Guid id)
        {
            const string sql =
@"
select 
    IdGoods = c.ID_GOODS, 
    Price = c.PRICE
from dbo.GOS_CONTRACT_GOODS c
where c.ID_GOS_CONTRACT_GOODS = @id";
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                var result = connection.QuerySingleOrDefault<PriceGosContractProjection>(sql, new { id });
                return result;
            }
        }

        /// <summary>
        /// Returns the cached or freshly loaded entity for the type and key; a null result is
        /// cached as well and not reloaded.
        /// </summary>
        public object GetEntity(Type type, object id)
        {
            CheckType(type);

            var key = Tuple.Create(type, id);

            object result;
            // Lock-free fast path for keys already present.
            if (this._cache.TryGetValue(key, out result))
                return result;

            // All inserts go through this lock, so the loader runs at most once per key and only
            // one load runs at a time across all types; if a loader throws, nothing is stored and
            // the next call retries.
            lock (_lock)
            {
                result = this._cache.GetOrAdd(key, tuple => _supportedTypes[tuple.Item1](tuple.Item2));
                return result;
            }
        }
    }
}
