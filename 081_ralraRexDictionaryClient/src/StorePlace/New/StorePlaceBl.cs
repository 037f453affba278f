/*
 * Wraps the stored procedures behind the store-place dictionary. It loads one store place with its
 * goods and lots, looks up goods and lots to add, loads marking items, and saves, deletes,
 * restores and assigns lots. Lists of ids and whole objects go to the server as XML parameters
 * built by ObjectXmlSerializer. Load reads a multi-result reply through the nested
 * StorePlaceLoader, then gives each lot the KizItem rows whose ID_LOT_GLOBAL equals its
 * IdLotGlobal. The class keeps no fields, so its calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace.New
{
    internal class StorePlaceBl
    {
        public StorePlace Load(Guid id, bool isCopy)
        {
            var spForLoad = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, id),
                CustomDataService.CreateNullableSqlParameter("@copy", SqlDbType.Bit, isCopy)
            };
            // StorePlaceLoader reads up to three result sets in this order: the store place, its
            // goods, then its lots; the copy flag is passed to the procedure unchanged.
            var loader = CustomDataService.ExecStoredProc("STORE_PLACE_LOAD_NEW", spForLoad).AsCustomDataServiceReader<StorePlaceLoader>();
            var result = loader.Single;

            // Marking items are fetched for this id with an empty lot id and then matched to lots
            // in memory. A KizItem whose lot matches no loaded lot is dropped, and one lot may
            // receive several items.
            var kiz = LoadKizItems(id, Guid.Empty);
            foreach (var item in result.Lots)
            {
                // Each lot scans the whole marking list, so the cost grows as lots times items;
                // for example, 20 lots and 100 items make 2000 comparisons.
                foreach (var kizItem in kiz)
                {
                    if (item.IdLotGlobal == kizItem.ID_LOT_GLOBAL)
                    {
                        item.Kiz.Add(kizItem);
                    }
                }
            }

            return result;
        }

        public List<StorePlaceGoods> LoadGoods(List<DataRowItem> items)
        {
            // Only the Id of each row is sent; the ids are wrapped as ID_GOODS elements, and the
            // InnerXml string goes into an Xml-typed parameter.
            List<long> lst = items.ConvertAll(i => i.Id);
            var xml = ObjectXmlSerializer.ToXml(lst, "ID_GOODS");

            var spForLoad = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@xmlparams", SqlDbType.Xml, xml.InnerXml)
            };
            // The plain generic loader is used here rather than StorePlaceLoader's nested one, so
            // these goods keep Original at false.
            var loader = CustomDataService.ExecStoredProc("STORE_PLACE_LOAD_GOODS_NEW", spForLoad).AsCustomDataServiceReader<GenericCollectionDataLoader<StorePlaceGoods>>();

            return loader.Collection;
        }

        public List<StorePlaceLot> LoadLots(List<DataRowItem> items)
        {
            // Same pattern as LoadGoods, but with each row's Guid and ID_LOT_GLOBAL elements; the
            // lots returned likewise keep Original at false.
            List<Guid> lst = items.ConvertAll(i => i.Guid);
            var xml = ObjectXmlSerializer.ToXml(lst, "ID_LOT_GLOBAL");

            var spForLoad = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@xmlparams", SqlDbType.Xml, xml.InnerXml)
            };
            var loader = CustomDataService.ExecStoredProc("STORE_PLACE_LOAD_LOTS_NEW", spForLoad).AsCustomDataServiceReader<GenericCollectionDataLoader<StorePlaceLot>>();

            return loader.Collection;
        }

        public List<KizItem> LoadKizItems(Guid storePlaceId, Guid lotId)
        {
            // Unlike the other methods, this one opens its own SqlConnection from DataService_BL's
            // connection string; the using blocks dispose the command and connection even if Fill
            // throws.
            var ds = new DataService_BL();
            using (var connection = new SqlConnection(ds.ConnectionString))
            using (var sqlCommand = new SqlCommandEx("STORE_PLACE_LOAD_KIZ", connection))
            {
                sqlCommand.AddParameterIn("@id_store_place", SqlDbType.UniqueIdentifier, storePlaceId);
                sqlCommand.AddParameterIn("@id_lot_global", SqlDbType.UniqueIdentifier, lotId);
                sqlCommand.CommandType = CommandType.StoredProcedure;

                var adapter = new SqlDataAdapter(sqlCommand.SqlCommand);
                var dataset = new DataSet();

                connection.Open();
                adapter.Fill(dataset);
                var provider = new SqlLoader<KizItem>(ds);

                // Only the first table of the filled DataSet is mapped to KizItem objects; any
                // further tables are ignored.
                return provider.GetList(dataset.Tables[0]);
            }
        }

        public void Save(StorePlace item)
        {
            // The whole StorePlace is serialized into @xmldata, while its id is sent separately as
            // @id.
            var xml = ObjectXmlSerializer.ToXml(item);

            var spForSave = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, item.IdStorePlace),
                CustomDataService.CreateNullableSqlParameter("@xmldata", SqlDbType.Xml, xml.InnerXml)
            };

            CustomDataService.ExecStoredProc("STORE_PLACE_SAVE_NEW", spForSave).AsNonQuery();
        }

        public void Delete(Guid id)
        {
            var spForDelete = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, id)
            };

            CustomDataService.ExecStoredProc("STORE_PLACE_DELETE_NEW", spForDelete).AsNonQuery();
        }

        public void Restore(Guid id)
        {
            var spForDelete = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, id)
            };

            CustomDataService.ExecStoredProc("STORE_PLACE_RESTORE_NEW", spForDelete).AsNonQuery();
        }

        public void AssingnStorePlaceToLots(List<Guid> lots, Guid id)
        {
            // Each lot Guid becomes an ID_LOT_GLOBAL element, and id names the store place the
            // lots are assigned to.
            var xml = ObjectXmlSerializer.ToXml(lots, "ID_LOT_GLOBAL");

            var spForLoad = new[]
            {
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, id),
                CustomDataService.CreateNullableSqlParameter("@xmldata", SqlDbType.Xml, xml.InnerXml)
            };

            CustomDataService.ExecStoredProc("store_place_lot_assign_new", spForLoad).AsNonQuery();
        }

        /// <summary>
        /// Extends the generic loader so one reply fills the Single store place and then appends to
        /// its Goods and Lots lists.
        /// </summary>
        private class StorePlaceLoader : GenericCollectionDataLoader<StorePlace>
        {
            private readonly StorePlaceLotsLoader _lotsLoader = new StorePlaceLotsLoader();
            private readonly StorePlaceGoodsLoader _goodsLoader = new StorePlaceGoodsLoader();

            protected override void InternalRead(SqlDataReader reader)
            {
                //первый результирующий набор считывается GenericCollectionDataLoader'ом. 
                base.InternalRead(reader);

                // A reply that holds only the store-place set ends here, leaving Goods and Lots
                // untouched.
                if (!reader.NextResult())
                    return;

                // Without a store-place row there is nothing to attach goods or lots to, so their
                // sets are skipped.
                if (Single == null)
                    return;

                //Загрузим товары
                _goodsLoader.Read(this, new SqlDataReaderEventArgs(reader));
                Single.Goods.AddRange(_goodsLoader.Collection);

                //Загрузим партии
                if (!reader.NextResult())
                    return;

                // Reached only when a third result set exists; otherwise the method has already
                // returned with goods filled and lots not added.
                _lotsLoader.Read(this, new SqlDataReaderEventArgs(reader));
                Single.Lots.AddRange(_lotsLoader.Collection);
            }

            private class StorePlaceGoodsLoader : GenericCollectionDataLoader<StorePlaceGoods>
            {
                /// <summary>
                /// Goods read as part of an existing store place are flagged Original, which sets
                /// them apart from goods fetched through LoadGoods.
                /// </summary>
                public override StorePlaceGoods Create()
                {
                    var result = base.Create();
                    result.Original = true;

                    return result;
                }
            }

            private class StorePlaceLotsLoader : GenericCollectionDataLoader<StorePlaceLot>
            {
                /// <summary>
                /// The same marking as for goods, applied to each lot read with the store place.
                /// </summary>
                public override StorePlaceLot Create()
                {
                    var result = base.Create();
                    result.Original = true;

                    return result;
                }
            }
        }
    }
}
