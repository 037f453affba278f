/*
 * Loads e-shop export data from SQL Server through Dapper. Each method opens its own connection
 * from ConnectionStringProvider.Current. Contractors, storage conditions and barcodes are queried
 * again on every call. Goods groups, units, goods, goods-to-groups links, offer prices, offer
 * packages and offer remains all come from one call of USP_ESHOP_GET_EXPORT_DATA, which
 * CommonQuery stores in private fields. Each of those getters runs the procedure only while its
 * own field is null. So the first such call fills every field, and its databaseTimestamp decides
 * what all later getters on the same instance return.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models;
using ralraRex.EShop.ImportExport.Models.Contractors;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier;
using ralraRex.EShop.ImportExport.Models.PList;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System;

namespace ralraRex.EShop.ImportExport.Managers
{
	public class CatalogsDataManager : ICatalogsDataManager
	{
		/// <summary>
		/// Returns contractors whose TIMESTAMP is newer than databaseTimestamp, and VersionNumber
		/// carries the row's own TIMESTAMP as bigint on the same scale. The inner join with
		/// non-deleted delivery points drops contractors that have none. It also repeats a
		/// contractor once per live delivery point, each row with that point's RegionId.
		/// DeletionFlag is derived from DATE_DELETED after NULL is replaced by 0.
		/// </summary>
		public IEnumerable<Contractor> GetContractors(long databaseTimestamp)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				return connection.Query<Contractor>(@"
SELECT
    c.ID_CONTRACTOR_GLOBAL AS IdContractor,
    CAST(c.TIMESTAMP AS bigint) AS VersionNumber,
    CAST(ISNULL(c.DATE_DELETED, 0) AS bit) AS DeletionFlag,
    c.NAME AS Name,
    c.FULL_NAME AS FullName,
    c.INN,
    c.KPP,
    c.OKPO,
    c.ACCOUNT AS AccountNumber,
    c.CORR_ACCOUNT AS CorrespondentAccount,
    c.BANK AS BankName,
    c.BANK_ADDRESS AS BankAddress,
    c.BIK,
    c.UR_ADDRESS AS UrAddress,
    c.ADDRESS AS Address,
    dp.ID_ESHOP_REGIONS_GLOBAL AS RegionId,
    c.EMAIL AS Email,
    c.PHONE AS Phone,
    c.DIRECTOR_FIO AS DirectorFullName,
    c.BUH_FIO AS ChiefAccountantFullName
FROM
    dbo.CONTRACTOR c
	JOIN dbo.ESHOP_DELIVERY_POINT dp ON dp.ID_CONTRACTOR_GLOBAL = c.ID_CONTRACTOR_GLOBAL AND dp.DELETED IS NULL
WHERE
    c.TIMESTAMP > CAST(@databaseTimestamp AS TIMESTAMP)

", new
				{
					databaseTimestamp
				}, commandTimeout: 600);
			}
		}

		/// <summary>
		/// Cache of the procedure's result sets, filled together by CommonQuery; null means the
		/// procedure has not run on this instance yet.
		/// </summary>
		private List<GoodsGroup> _goodsGroupList;
		private List<Unit> _unitsList;
		private IEnumerable<Good> _goodsList;
		private IEnumerable<KeyValuePair<Guid, long>> _goodsToGroupsList;
		private IEnumerable<OfferToPrices> _offersToPricesList;
		private IEnumerable<OfferToOffersPackage> _offersToOffersPackage;
		private IEnumerable<OfferDb> _offersToRemains;

		/// <summary>
		/// Result sets must be read in the order the procedure returns them, since each Read
		/// consumes the next set, so moving a line mismatches types and columns. Passing true
		/// buffers every set, so the data outlives the reader and the connection.
		/// </summary>
		private void CommonQuery(long databaseTimestamp)
		{
			using (SqlConnection connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			using (var constricter = connection.QueryMultiple("USP_ESHOP_GET_EXPORT_DATA", new
			{
				databaseTimestamp
			}, commandType: CommandType.StoredProcedure, commandTimeout: 600))
			{
				_goodsGroupList = constricter.Read<GoodsGroup>(true).ToList();
				_unitsList = constricter.Read<Unit>(true).ToList();
				// Each row is cut at the columns named id into a Good, its Producer and its
				// Country, and the lambda attaches the two parts to the good.
				_goodsList = constricter.Read<Good, Producer, Country, Good>(
				(good, producer, country) =>
				{
					good.ProducerBlock = producer;
					good.CountryBlock = country;
					return good;
				}, splitOn: "id", buffered: true);
				_goodsToGroupsList = constricter.Read<KeyValuePair<Guid, long>>(true);
				_offersToPricesList = constricter.Read<OfferToPrices>(true);
				_offersToOffersPackage = constricter.Read<OfferToOffersPackage>(true);
				_offersToRemains=constricter.Read<OfferDb>(true);
			}
		}

		public List<GoodsGroup> GetGoodsGroups(long databaseTimestamp)
		{
			if (_goodsGroupList == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _goodsGroupList;
		}

		public List<Unit> GetUnits(long databaseTimestamp)
		{
			if (_unitsList == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _unitsList;
		}

		public IEnumerable<Good> GetGoods(long databaseTimestamp)
		{
			if (_goodsList == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _goodsList;
		}

		/// <summary>
		/// The grouping is rebuilt on every call: pairs (A,1), (A,5), (B,2) become A→[1,5] and
		/// B→[2], and goods without a link get no key.
		/// </summary>
		public Dictionary<Guid, List<long>> GetGoodsToGroups(long databaseTimestamp)
		{
			if (_goodsToGroupsList == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _goodsToGroupsList.GroupBy(pair => pair.Key)
				.ToDictionary(pair => pair.Key, pair => pair.Select(valuePair => valuePair.Value).ToList());
		}

		public IEnumerable<OfferToPrices> GetOffersToPrices(long databaseTimestamp)
		{
			if (_offersToPricesList == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _offersToPricesList;
		}

		public IEnumerable<OfferToOffersPackage> GetOffersToOffersPackage(long databaseTimestamp)
		{
			if (_offersToOffersPackage == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _offersToOffersPackage;
		}

		/// <summary>
		/// Sums QUANTITY over all rows of one offer into a single OfferToRemain under one fixed
		/// Guid, so rows (X,3) and (X,4) give X one remain of 7. The Select is deferred, so each
		/// enumeration builds new objects.
		/// </summary>
		public IEnumerable<OfferToRemains> GetOffersToRemains(long databaseTimestamp)
		{
			if (_offersToRemains == null)
			{
				CommonQuery(databaseTimestamp);
			}
			return _offersToRemains
				.GroupBy(db => db.ID_OFFER)
				.Select(db => new OfferToRemains
				{
					ID_OFFER = db.Key,
					Remains = new List<OfferToRemain>
					{
						new OfferToRemain(db.Sum(q=>q.QUANTITY), new Guid("0a30117a-4e47-4249-a2c1-ed0aa3636415"))
					}
				});
		}

		/// <summary>
		/// Removes every ESHOP_GOODS row with IS_DELETED = 1, with no timestamp filter.
		/// </summary>
		public void DeleteSendedEshopGoods()
		{
			using (SqlConnection connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				connection.Execute("DELETE dbo.ESHOP_GOODS WHERE IS_DELETED = 1");
			}
		}

		/// <summary>
		/// Условия хранения справочника; удаленное условие приходит с пометкой удаления.
		/// </summary>
		public List<StorageCondition> GetStorageConditions()
		{
			using (SqlConnection connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				return connection.Query<StorageCondition>(@"
SELECT
    sc.ID_STORAGE_CONDITION_GLOBAL AS Id,
    CAST(ISNULL(sc.DATE_DELETED, 0) AS bit) AS DeletionFlag,
    sc.NAME AS Name
FROM
    dbo.STORAGE_CONDITION sc
", commandTimeout: 600).ToList();
			}
		}

		/// <summary>
		/// Действующие (не удаленные) штрихкоды каждого товара по его глобальному коду.
		/// </summary>
		public Dictionary<Guid, List<String>> GetGoodsToBarcodes()
		{
			using (SqlConnection connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				// Key is bracketed because KEY is a reserved word in T-SQL. A good with no live
				// barcode gets no entry, and a good with several gets all of them in its list.
				return connection.Query<KeyValuePair<Guid, string>>(@"
SELECT
    g.ID_GOODS_GLOBAL AS [Key],
    b.CODE AS Value
FROM
    dbo.BAR_CODE b
    JOIN dbo.GOODS g ON g.ID_GOODS = b.ID_GOODS
WHERE
    b.DATE_DELETED IS NULL
", commandTimeout: 600)
					.GroupBy(pair => pair.Key)
					.ToDictionary(group => group.Key, group => group.Select(pair => pair.Value).ToList());
			}
		}
	}
}
