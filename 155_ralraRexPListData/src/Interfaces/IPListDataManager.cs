/*
 * Storage contract for price lists. It covers fetching lists singly, all together, by base list or
 * by a set of ids, along with their items, stores and goods-item projections. It also covers
 * saving a list together with its store links, and deleting or restoring a list by id.
 */
using System;
using System.Collections.Generic;
using ralraRex.PList.Data.Models;

namespace ralraRex.PList.Data.Interfaces
{
    public interface IPListDataManager
    {
        P_LIST GetById(Guid id);
        List<P_LIST> GetAllList();
        List<P_LIST> GetChildLists(Guid idBaseList);
        List<P_LIST> GetLists(params Guid[] ids);
        List<P_LIST_ITEM> GetItems(Guid idPriceList);
        void Save(P_LIST list, IList<P_LIST_STORE> stores);
        void Delete(Guid id);
        void Restore(Guid id);
        List<StoreProjection> GetListStores(Guid idList);
        List<PriceListGoodsItemProjection> GetAllPriceListGoodsItems(Guid idPriceListGoodsItem, out Guid idPriceList);

        /// <summary>
        ///   Получение списка прайс-листов интернет-магазина (предустановленные прайс-листы)
        /// </summary>
        List<P_LIST> GetEshopLists();
    }
}
