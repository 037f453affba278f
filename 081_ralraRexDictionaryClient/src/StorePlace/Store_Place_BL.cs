/*
 * Server-side data access for store places. Load, save, delete and restore each call one stored
 * procedure keyed by the store place GUID. It also checks that a store place's position is unique
 * and fills in the store-place names of many goods items in one batch. Save sends the whole record
 * as XML, so the stored procedure receives the goods list together with the header.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.StorePlace
{
    public class Store_Place_BL : ServerComponent
    {
        #region Public Methods

        public void Save(STORE_PLACE item)
        {
            CustomDataService.ExecStoredProc("USP_STORE_PLACE_SAVE",
                CustomDataService.CreateSqlParameter("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier, item.ID_STORE_PLACE),
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, item.ToXml().InnerXml)
            ).AsNonQuery();
        }

        public STORE_PLACE Load(System.Guid itemGuid, bool isCopy)
        {
            // An empty GUID means a new record, so a blank STORE_PLACE is returned without a
            // database call.
            if (itemGuid == System.Guid.Empty)
                return new STORE_PLACE();

            return CustomDataService.ExecStoredProc("USP_STORE_PLACE_LOAD",
                CustomDataService.CreateSqlParameter("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier, itemGuid),
                CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy)
            ).AsCustomDataServiceReader<StorePlaceLoader>().Single;
        }

        public void Delete(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc("USP_STORE_PLACE_DELETE",
                CustomDataService.CreateSqlParameter("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
            ).AsNonQuery();
        }

        public void Restore(DataRowItem dataRowItem)
        {
            CustomDataService.ExecStoredProc("USP_STORE_PLACE_RESTORE",
                CustomDataService.CreateSqlParameter("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier, dataRowItem.Guid)
            ).AsNonQuery();
        }

        /// <summary>
        /// The picked goods are serialized under a "GOODS" root and sent with the store place id.
        /// The procedure returns ready-made StorePlaceGoods rows for the form to merge.
        /// </summary>
        public List<StorePlaceGoods> LoadGoods(System.Guid idStorePlace, List<DataRowItem> goods)
        {
            var xmlGoods = goods.ToXml("GOODS").InnerXml;
            return CustomDataService.ExecStoredProc("USP_STORE_PLACE_GOODS_LOAD",
                    CustomDataService.CreateSqlParameter("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier, idStorePlace),
                    CustomDataService.CreateNullableSqlParameter("@XMLPARAMS", SqlDbType.NText, xmlGoods)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<StorePlaceGoods>>().Collection;
        }

        #endregion

        #region Internal Classes

        /// <summary>
        /// Row shape of the batch query in RefreshItemsStorePlaces: one goods id with its joined
        /// store-place names.
        /// </summary>
        private class GoodsStorePlace
        {
            private long _idGoods;
            private string _storePlace;

            [DataProperty("ID_GOODS")]
            public long IdGoods
            {
                get { return _idGoods; }
                set { _idGoods = value; }
            }

            [DataProperty("STORE_PLACE")]
            public string StorePlace
            {
                get { return _storePlace; }
                set { _storePlace = value; }
            }
        }

        #endregion

        /// <summary>
        /// A position is taken when another store place (different id) has the same layout, level,
        /// layout number and level number, with nulls compared as 0, for the same contractor. For a
        /// store place not yet saved, the subquery finds no row, so the self contractor from
        /// fn_const_contractor_self is used. The query returns 1 only when such a clash exists, and
        /// the method returns its negation.
        /// </summary>
        public bool IsUniqueStorePlace(STORE_PLACE storePlace)
        {
            object objectUnique = CustomDataService.ExecText(@"
select convert(bit, 1)
where exists (select null
              from store_place sp
              where sp.id_store_place<>@id
              and isnull(sp.id_store_place_layout,0) = isnull(@id_layout,0)
              and isnull(sp.id_store_place_level,0) = isnull(@id_level,0)
              and isnull(sp.layout_n,0) = isnull(@layout_n,0)
              and isnull(sp.level_n,0) = isnull(@level_n,0)
              and sp.id_contractor = isnull((select id_contractor from store_place where id_store_place = @id), dbo.fn_const_contractor_self()))
", CustomDataService.CreateSqlParameter("@id", SqlDbType.UniqueIdentifier, storePlace.ID_STORE_PLACE),
                CustomDataService.CreateNullableSqlParameter("@id_layout", SqlDbType.BigInt, storePlace.IdStorePlaceLayout),
                CustomDataService.CreateNullableSqlParameter("@id_level", SqlDbType.BigInt, storePlace.IdStorePlaceLevel),
                CustomDataService.CreateNullableSqlParameter("@layout_n", SqlDbType.Int, storePlace.LayoutN),
                CustomDataService.CreateNullableSqlParameter("@level_n", SqlDbType.Int, storePlace.LevelN)).AsScalar();

            return !objectUnique.GetBool();
        }

        public static void RefreshItemsStorePlaces(List<IStorePlaceItem> items, long idContractor)
        {
            // When the module is unlicensed the method returns before touching anything, so the
            // items keep their current StorePlaces text.
            if (!LicenseChecker.TryModuleLicensed(LicensedModules.InventoryManagement))
                return; //бесмысленно, места хранения недоступны

            // Items are grouped by IdGoods so each goods id is queried once and its result is
            // copied to every item sharing it. Each item is cleared first, so goods without any
            // store place end up with an empty string.
            var dicIdGoods = new System.Collections.Generic.Dictionary<long, List<IStorePlaceItem>>();
            foreach (var item in items)
            {
                if (!dicIdGoods.ContainsKey(item.IdGoods))
                    dicIdGoods.Add(item.IdGoods, new List<IStorePlaceItem>());
                item.StorePlaces = string.Empty;
                dicIdGoods[item.IdGoods].Add(item);
            }


            // #tab is a session temp table, visible only on the connection that created it. The
            // connection is opened first and held open by the using block while the create, the
            // inserts and the select run.
            using (var cds = new CustomDataService())
            {
                //табица с товарами критерия
                cds.OpenConnection();
                CustomDataService.ExecText("create table #tab(id_goods bigint not null primary key)").AsNonQuery();
                var cmd = CustomDataService.CreateCommandText("insert into #tab(id_goods) values(@id_goods)");
                var parIdGoods = new SqlParameter("@id_goods", SqlDbType.BigInt);
                cmd.Parameters.Add(parIdGoods);
                // One prepared insert is reused with only the parameter value changing. The
                // dictionary keys are distinct, which the table's primary key requires.
                cmd.Prepare();
                foreach (var idGoods in dicIdGoods.Keys)
                {
                    parIdGoods.Value = idGoods;
                    cmd.ExecuteNonQuery();
                }

                //выборка
                var collection = CustomDataService.ExecText(@"
set @id_contractor = isnull(@id_contractor, dbo.fn_const_contractor_self()) 
select
    a.id_goods,
    a.store_place
from 
(
    select 
        id_goods = t.id_goods,
        store_place = substring(convert(varchar(max), (select
                                                           sp = '; '+sp.name
                                                       from mv_store_place_goods tt
                                                       inner join store_place sp on sp.id_store_place = tt.id_store_place
                                                       where tt.id_goods = t.id_goods
                                                       and tt.id_contractor = @id_contractor
                                                       for xml path(''), type).query('sp/text()')), 3, 4000)
    from #tab t
) a
where a.store_place is not null",
                    CustomDataService.CreateNullableSqlParameter("@id_contractor", SqlDbType.BigInt, idContractor)).
                    AsCustomDataServiceReader<GenericCollectionDataLoader<GoodsStorePlace>>().Collection;

                // The select joins each goods id's store-place names for the contractor with FOR
                // XML PATH. For example, names A and B give "; A; B", and substring from position
                // 3 yields "A; B", cut at 4000 characters. A null contractor falls back to
                // fn_const_contractor_self. Goods with no place are filtered out in SQL and keep
                // the empty string set earlier.
                foreach (var g in collection)
                {
                    if (dicIdGoods.ContainsKey(g.IdGoods))
                        foreach (var item in dicIdGoods[g.IdGoods])
                            item.StorePlaces = g.StorePlace;
                }
            }
        }
    }
}
