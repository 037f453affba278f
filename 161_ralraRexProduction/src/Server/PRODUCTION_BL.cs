/*
 * Server-side data access for production documents: each public method runs one stored procedure
 * and either maps its result sets to business objects or runs it with no result. A whole
 * production is loaded by the nested ProductionLoader, which reads consecutive result sets
 * (header, items, recipe components, lots) and links them into one object graph. Load then adds
 * marking codes from table index 4 of a dataset built from the same reader. Save, Delete, Restore,
 * Proc and UnProc send ids, plus an XML snapshot for Save, and KizReturnToCirculation opens its
 * own SqlConnection instead of going through CustomDataService.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Production.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;

#endregion

namespace ralraRex.Production.Server
{
  public class PRODUCTION_BL
  {
    /// <summary>
    /// Reads up to four result sets in a fixed order: header, items, calculation card items, lots.
    /// Each later set is read only if the header row exists and the previous NextResult succeeded,
    /// so a procedure returning fewer sets gives a partly filled production rather than an error.
    /// </summary>
    private class ProductionLoader : GenericCollectionDataLoader<PRODUCTION>
    {
      protected override void InternalRead(SqlDataReader reader)
      {
        base.InternalRead(reader);

        // Читаем данные из таблицы производства
        if (Single == null)
          return;
        // With a header but no second result set, the production is returned with no items.
        if (!reader.NextResult())
          return;
        var itemLoader = new GenericCollectionDataLoader<PRODUCTION_ITEM>();
        itemLoader.Read(this, new SqlDataReaderEventArgs(reader));

        // Склеиваем
        var linkItems = new Dictionary<Guid, PRODUCTION_ITEM>();
        // This second map is keyed by production item id; Dictionary.Add throws on a repeated id,
        // so item ids must be unique in the result set.
        var linkItemsGuid = new Dictionary<Guid, PRODUCTION_ITEM>();
        foreach (var item in itemLoader.Collection)
        {
          // Items are keyed by goods id. When two items share a goods id, the first one is kept
          // for attaching recipe components.
          if (!linkItems.ContainsKey(item.IdGoodsGlobal))
            linkItems.Add(item.IdGoodsGlobal, item);
          linkItemsGuid.Add(item.IdProductionItemGlobal, item);
          Single.Items.Add(item);
        }

        if (!reader.NextResult())
          return;

        var itemsCArd = new GenericCollectionDataLoader<PRODUCTION_CALCULATION_CARD_ITEM>();
        itemsCArd.Read(this, new SqlDataReaderEventArgs(reader));
        foreach (var item in itemsCArd.Collection)
        {
          // Components are matched by IdMakeGoodsGlobal to the first item with that goods id. For
          // example, if items A and B both have goods G, every component for G goes to A only. A
          // component whose goods id matches no item makes the indexer throw KeyNotFoundException.
          var o = linkItems[item.IdMakeGoodsGlobal];
          o.Items.Add(item);
        }

        if (!reader.NextResult())
          return;

        var itemsLot = new GenericCollectionDataLoader<PRODUCTION_ITEM_LOT>();
        itemsLot.Read(this, new SqlDataReaderEventArgs(reader));
        foreach (var item in itemsLot.Collection)
        {
          // Lots are matched by production item id; a lot whose item id was not in the items set
          // makes the indexer throw.
          var o = linkItemsGuid[item.IdProductionItemGlobal];
          o.Lots.Add(item);
        }

      }
    }

    /// <summary>
    /// Reads one production item, then all rows of the second result set as its calculation card
    /// items, added as a whole without matching by key.
    /// </summary>
    private class ProductionItemLoader : GenericCollectionDataLoader<PRODUCTION_ITEM>
    {
      protected override void InternalRead(SqlDataReader reader)
      {
        base.InternalRead(reader);

        // Читаем данные из таблицы производства
        if (Single == null)
          return;

        // переходим к следующему результирующему набору
        if (!reader.NextResult())
          return;
        // читаем данные из таблицы карточек расчета
        var itemLoader = new GenericCollectionDataLoader<PRODUCTION_CALCULATION_CARD_ITEM>();
        itemLoader.Read(this, new SqlDataReaderEventArgs(reader));
        Single.Items.AddRange(itemLoader.Collection);
      }
    }

    public PRODUCTION Load
      (
      Guid id, bool isCopy
      )
    {
      var reader = CustomDataService.ExecStoredProc
        (
          "USP_PRODUCTION_LOAD",
           CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.UniqueIdentifier, id),
           CustomDataService.CreateNullableSqlParameter("@is_copy", SqlDbType.Bit, isCopy));

      // Single is null when the procedure returns no header row, and Load then returns null.
      var item = reader.AsCustomDataServiceReader<ProductionLoader>().Single;

      // The dataset is built from the same reader the loader has just consumed, and only table
      // index 4 is used below.
      var ds = reader.AsDataSet();

      // Загрузка кизов для позиций производства в случае, когда такие позиции есть
      if (item != null
          && item.Items != null
          && ds.Tables.Count > 4)
      {
        var kizLoader = new SqlLoaderEx<KizItem>();
        var kizList = kizLoader.GetList(ds.Tables[4]);

        // Every marking code is compared with every lot of every item, so the work grows as items
        // × lots × codes. A code whose lot id matches lots under several items is added to each of
        // them.
        foreach (var productionItem in item.Items)
        {
          foreach (var productionItemLot in productionItem.Lots)
          {
            foreach (var kizItem in kizList)
            {
              if (kizItem.ID_LOT_GLOBAL == productionItemLot.IdLotGlobal)
              {
                productionItemLot.Kiz.Add(kizItem);
              }
            }
          }
        }
      }
      return item;
    }

    /// <summary>
    /// Returns null when the procedure yields no item row; otherwise the item comes with its
    /// calculation card items from the second result set.
    /// </summary>
    public PRODUCTION_ITEM LoadItem
      (
      Guid idProductionItemGlobal,
      Int64 idStore,
      Guid idGoodsGlobal
      )
    {
      var reader = CustomDataService.ExecStoredProc
        (
          "USP_PRODUCTION_ITEM_LOAD",
          CustomDataService.CreateNullableSqlParameter("@ID_PRODUCTION_ITEM_GLOBAL", SqlDbType.UniqueIdentifier, idProductionItemGlobal),
          CustomDataService.CreateNullableSqlParameter("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier, idGoodsGlobal),
          CustomDataService.CreateNullableSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)
        );

      var list = reader.AsCustomDataServiceReader<ProductionItemLoader>().Single;
      return list;
    }

    public PRODUCTION_ITEM_LOT LoadLot
      (
      Guid idProductionItemGlobal,
      Int64 calculationCardItemIdGoods,
      Guid idLotGlobal 
      )
    {
      var reader = CustomDataService.ExecStoredProc
        (
          "USP_PRODUCTION_ITEM_LOAD_LOT",
          CustomDataService.CreateNullableSqlParameter("@ID_PRODUCTION_ITEM_GLOBAL", SqlDbType.UniqueIdentifier, idProductionItemGlobal),
          CustomDataService.CreateNullableSqlParameter("@CALCULATION_CARD_ITEM_ID_GOODS", SqlDbType.BigInt, calculationCardItemIdGoods),
          CustomDataService.CreateNullableSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, idLotGlobal)
        );

      // Returns the lot from Single, which is null when the procedure returns no row.
      var loader = reader.AsCustomDataServiceReader<GenericCollectionDataLoader<PRODUCTION_ITEM_LOT>>().Single;
      return loader;
    }

    /// <summary>
    /// Метод имеет смысл только для позиций производства тех. карт, 
    /// которые находятся в ГОС контракте. Для этого и сделан отдельный метод
    /// </summary>
    public List<ProductionItemProcQuantityOfGosContract> LoadProductionItemsProcItemsQuantityOfGosContract
      (
      List<Guid> idProductionItemsGlobal,
      Guid idGosContractGlobal
      )
    {
      // Returns null, not an empty list, when no ids are given or the contract id is empty, so
      // callers must check for null. A null id list throws from Any before any database call.
      if (idProductionItemsGlobal.Any() && idGosContractGlobal != Guid.Empty)
      {
        // Two ids give <guids><guid>id1</guid><guid>id2</guid></guids>, passed as one XML
        // parameter.
        var productionItemsGlobalsXml =
          new XElement("guids", from i
            in idProductionItemsGlobal
                                select new XElement("guid", i));
        var reader = CustomDataService.ExecStoredProc
          (
            "USP_PRODUCTION_ITEMS_LOAD_PROC_ITEMS_QUANTITY_OF_GOS_CONTRACT",
            CustomDataService.CreateNullableSqlParameter("@ID_PRODUCTION_ITEMS_GLOBAL_XML", SqlDbType.Xml, productionItemsGlobalsXml.ToString()),
            CustomDataService.CreateNullableSqlParameter("@ID_GOS_CONTRACT_GLOBAL", SqlDbType.UniqueIdentifier, idGosContractGlobal)
          );
        var list = reader.AsCustomDataServiceReader<GenericCollectionDataLoader<ProductionItemProcQuantityOfGosContract>>().Collection; 
        return list;  
      }
      return null;
    }

    public ProductionItemProcSumOfGosContract LoadProductionItemsProcItemsSumOfGosContract
      (
      Guid idGosContractGlobal
      )
    {
      // An empty contract id returns null without calling the database.
      if (idGosContractGlobal != Guid.Empty)
      {
        var reader = CustomDataService.ExecStoredProc
          (
            "USP_PRODUCTION_ITEMS_LOAD_PROC_ITEMS_SUM_OF_GOS_CONTRACT",
            CustomDataService.CreateNullableSqlParameter("@ID_GOS_CONTRACT_GLOBAL", SqlDbType.UniqueIdentifier, idGosContractGlobal)
          );
        var item = reader.AsCustomDataServiceReader<GenericCollectionDataLoader<ProductionItemProcSumOfGosContract>>().Single;
        return item;
      }
      return null;
    }

    public List<PRODUCTION_ITEM_LOT> ConcurLots(Int64 idStore,
                                      DateTime date,
                                      Guid idProductionItemGlobal,
                                      Guid idGoodsGlobal,
                                      Int64 idScalingRatio,
                                      decimal quantity,
                                      bool isIndividualRecipe,
                                      IEnumerable<PRODUCTION_CALCULATION_CARD_ITEM> items)
    {
      // Despite its name, this variable holds the list of lots the procedure returns. The
      // calculation card items are serialized with the element name ITEM, and only InnerXml of the
      // result is sent.
      var xml =
        CustomDataService.ExecStoredProc
          (
          "USP_PRODUCTION_CONCUR_LOT",
          CustomDataService.CreateNullableSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore),
          CustomDataService.CreateNullableSqlParameter("@DATE", SqlDbType.DateTime, date),
          CustomDataService.CreateNullableSqlParameter("@ID_PRODUCTION_ITEM_GLOBAL", SqlDbType.UniqueIdentifier, idProductionItemGlobal),
          CustomDataService.CreateNullableSqlParameter("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier, idGoodsGlobal),
          CustomDataService.CreateNullableSqlParameter("@ID_SCALING_RATIO", SqlDbType.BigInt, idScalingRatio),
          CustomDataService.CreateNullableSqlParameter("@QTY", SqlDbType.Decimal, quantity),
          CustomDataService.CreateNullableSqlParameter("@IS_INDIVIDUAL_RECIPE", SqlDbType.Bit, isIndividualRecipe),
          CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.Xml, items.ToXml("ITEM").InnerXml)
          )
          .AsCustomDataServiceReader<GenericCollectionDataLoader<PRODUCTION_ITEM_LOT>>().Collection;
      return xml;
    }


    public void Save
      (
      PRODUCTION obj
      )
    {
      // The id is passed separately from the XML body of the whole production.
      CustomDataService.ExecStoredProc
        (
        "USP_PRODUCTION_SAVE",
        CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, obj.IdProductionGlobal),
        CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.Xml, obj.ToXml().InnerXml)
        )
        .AsNonQuery();
    }

    public void Delete
      (DataRowItem item)
    {
      // Only the row's Guid is sent.
      CustomDataService.ExecStoredProc
        (
          "USP_PRODUCTION_DEL",
          CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)
        ).AsNonQuery();
    }

    public void Restore
      (DataRowItem item)
    {
      // Takes the same single id parameter as Delete.
      CustomDataService.ExecStoredProc
        (
          "USP_PRODUCTION_REST",
          CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)
        ).AsNonQuery();
    }

    /// <summary>
    /// The current user's id is sent as the modifier. CreateMovementToIdStoreTypeGlobal is
    /// optional, and when it is omitted null is passed through the nullable parameter.
    /// </summary>
    public void Proc
      (
      DataRowItem item,
      Guid? CreateMovementToIdStoreTypeGlobal = null)
    {
      CustomDataService.ExecStoredProc(
          "USP_PRODUCTION_PROC",
          CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid),
          CustomDataService.CreateNullableSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID),
          CustomDataService.CreateNullableSqlParameter("@CREATE_MOVEMENT_TO_ID_STORE_TYPE_GLOBAL", SqlDbType.UniqueIdentifier, CreateMovementToIdStoreTypeGlobal)
          )
          .AsNonQuery();
    }

    public void UnProc
      (
      DataRowItem item
      )
    {
      // Takes the same id and modifier as Proc, without the store type parameter.
      CustomDataService.ExecStoredProc
        (
          "USP_PRODUCTION_UNPROC",
          CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid),
          CustomDataService.CreateNullableSqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.USER_GUID)
        ).AsNonQuery();
    }

    /// <summary>
    /// Загружаем данные расчетной карточки по параметрам
    /// </summary>
    /// <param name="idGoods">Идентификатор товара расчетной карточки</param>
    /// <param name="idMakeGoodsGlobal">Глобальный идентификатор товара под которым будет формироваться позиция производства</param>
    public PRODUCTION_CALCULATION_CARD_ITEM LoadProductionCalculationCardItem
      (
      long idGoods,
      Guid idMakeGoodsGlobal
      )
    {
      // Single is null when the procedure returns no row, so this method can return null.
      var item = CustomDataService.ExecStoredProc(
        "USP_PRODUCTION_CALCULATION_CARD_ITEM_LOAD",
        CustomDataService.CreateNullableSqlParameter("@ID_GOODS", SqlDbType.BigInt, idGoods),
        CustomDataService.CreateNullableSqlParameter("@ID_MAKE_GOODS_GLOBAL", SqlDbType.UniqueIdentifier, idMakeGoodsGlobal)
        )
        .AsCustomDataServiceReader<GenericCollectionDataLoader<PRODUCTION_CALCULATION_CARD_ITEM>>().Single;

      return item;
    }

    public void KizReturnToCirculation(Guid productionId)
    {
      // The connection string comes from DataService_BL, and this call does not share a connection
      // with the CustomDataService calls above.
      var dataService = new DataService_BL();
      using (var sqlCon = new SqlConnection(dataService.ConnectionString))
      {

        using (var com = new SqlCommand("USP_PRODUCTION_KIZ_RETURN_TO_CIRCULATION", sqlCon))
        {

          com.Parameters.Add("@ID_PRODUCTION_GLOBAL", SqlDbType.UniqueIdentifier).Value = productionId;

          com.CommandType = CommandType.StoredProcedure;
          // The connection is opened only after the command is set up, and both using blocks close
          // and dispose it even if ExecuteNonQuery throws.
          sqlCon.Open();
          com.ExecuteNonQuery();

        }
      }
    }
  }
}
