/*
 * Assembles the MindBoxData export in one call. Fixed shop details and a single ruble currency are
 * built in code, while categories and goods come from two stored procedures. Each database read
 * opens its own connection from a new DataService_BL, fills a DataSet and maps the first table
 * through a SqlLoader, returning an empty list when no table comes back. Goods rows are then
 * grouped by Id, so each goods item becomes one offer that carries all of its categories.
 */
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    class MindBoxRepository
    {
        /// <summary>
        /// The four parts load in the order written, each read on its own connection; an exception
        /// in any read ends the whole load.
        /// </summary>
        public MindBoxData LoadData()
        {
            return new MindBoxData
            {
                Shop = GetShopInfo(),
                Currencies = GetCurrencies(),
                Categories = GetCategories(),
                Offers = GetOffers()
            };
        }

        private MindBoxShop GetShopInfo()
        {
            return new MindBoxShop()
            {
                ShopName = "Sample Store",
                CompanyName = "Sample Store",
                Url = "https://store.example"
            };
        }

        private List<MindBoxCurrency> GetCurrencies()
        {
            var currencies = new List<MindBoxCurrency>();
            // Rate is 1 because this is the only currency listed.
            var rub = new MindBoxCurrency()
            {
                Code = "RUB",
                Rate = 1
            };
            currencies.Add(rub);

            return currencies;
        }

        private List<MindBoxCategory> GetCategories()
        {
            var dataServive = new DataService_BL();
            var loarder = new SqlLoader<MindBoxCategory>();
            using (var sqlConnect = new SqlConnection(dataServive.ConnectionString))
            {
                sqlConnect.Open();
                using (var query = new SqlCommandEx("USP_MINDBOX_GROUPS_LIST", sqlConnect))
                {
                    var SqlDataLoader = new SqlDataAdapter(query.SqlCommand);
                    query.CommandType = CommandType.StoredProcedure;
                    var ds = new DataSet();
                    SqlDataLoader.Fill(ds);
                    return ds.Tables.Count < 1 ? new List<MindBoxCategory>() : loarder.GetList(ds.Tables[0]);
                }
            }
        }

        private List<GroupedOffer> GetOffers()
        {
            var offerList = GetOffersList();
            // Example: rows (Id 5, category A) and (Id 5, category B) become one GroupedOffer
            // built from the first row, with categories [A, B]. The FirstOrDefault filter always
            // matches, since every item in a group has an Id equal to the key.
            return offerList.GroupBy(o => o.Id).Select(g =>
                new GroupedOffer(g.FirstOrDefault(o => o.Id == g.Key), 
                                 g.Select(o => o.CategoryId).ToArray())).ToList();
        }

        private List<MindBoxOffer> GetOffersList()
        {
            var dataServive = new DataService_BL();
            var loarder = new SqlLoader<MindBoxOffer>();
            using (var sqlConnect = new SqlConnection(dataServive.ConnectionString))
            {
                sqlConnect.Open();
                using (var query = new SqlCommandEx("USP_MINDBOX_GOODS_LIST", sqlConnect))
                {
                    var SqlDataLoader = new SqlDataAdapter(query.SqlCommand);
                    query.CommandType = CommandType.StoredProcedure;
                    var ds = new DataSet();
                    SqlDataLoader.Fill(ds);
                    return ds.Tables.Count < 1 ? new List<MindBoxOffer>() : loarder.GetList(ds.Tables[0]);
                }
            }
        }
    }
}
