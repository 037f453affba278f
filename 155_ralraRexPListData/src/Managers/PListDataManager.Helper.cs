/*
 * Projection queries used around price lists: the stores attached to a list, the goods entries of
 * the list that contains a given goods item, and the lists used by e-shop regions. Each method
 * opens its own connection from the manager's provider.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using Dapper;
using System.Linq;
using ralraRex.PList.Data.Models;
using ralraRex.MetaData;

namespace ralraRex.PList.Data.Managers
{
	public partial class PListDataManager
    {
		/// <summary>
		/// Maps the join of list-store links with store names into StoreProjection. Links flagged
		/// IS_DELETED are included, with IsDeleted set.
		/// </summary>
		public List<StoreProjection> GetListStores(Guid idList)
		{
			const string sql = @"
select ID_P_LIST_STORE as Id, ls.ID_STORE as IdStore, PRIORITY, s.NAME as StoreName, ls.IS_DELETED as IsDeleted
from dbo.P_LIST_STORE ls
	join dbo.STORE s on s.ID_STORE = ls.ID_STORE
where ls.ID_P_LIST = @idList";

			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				return conn.Query<StoreProjection>(sql, new { idList }).ToList();
			}
		}

		/// <summary>
		/// Runs two queries on one connection. The first finds the list that owns the given goods
		/// item; FirstOrDefault yields Guid.Empty when there is none, and that value is passed
		/// unchanged to the out parameter and to the second query. The second query returns the
		/// distinct pairs of global goods id and goods item id for that whole list.
		/// </summary>
		public List<PriceListGoodsItemProjection> GetAllPriceListGoodsItems(Guid idPriceListGoodsItem, out Guid idPriceList)
		{
			var sql = "select ID_P_LIST from dbo.P_LIST_ITEM where ID_P_LIST_GOODS_ITEM = @idPriceListGoodsItem";

			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				idPriceList = conn.Query<Guid>(sql, new { idPriceListGoodsItem }).FirstOrDefault();

				sql = "select distinct ID_GOODS_GLOBAL as IdGoodsGlobal, ID_P_LIST_GOODS_ITEM as IdPriceListGoodsItem from dbo.P_LIST_ITEM where ID_P_LIST = @idPriceList";

				return conn.Query<PriceListGoodsItemProjection>(sql, new { idPriceList }).ToList();
			}
		}

		/// <summary>
		/// A list qualifies if any region uses it as its main list or as its discount list. The
		/// distinct keyword removes repeats when several regions, or both columns, point at the
		/// same list.
		/// </summary>
		public List<P_LIST> GetEshopLists()
		{
			const string sql = "select distinct p.* from dbo.P_LIST p join dbo.ESHOP_REGIONS r on r.ID_P_LIST = p.ID_P_LIST or r.ID_P_LIST_DISCOUNT = p.ID_P_LIST";
			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				return conn.Query<P_LIST>(sql).ToList();
			}
		}
	}
}
