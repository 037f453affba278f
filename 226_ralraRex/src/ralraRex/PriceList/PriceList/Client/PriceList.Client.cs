/*
 * Merges a store's current price-list items into a saved price list and then marks that list
 * confirmed and unloaded. PriceListUpdater.Update first loads the store's candidate items and the
 * stored list through PRICE_LIST_BL, and matches the two by ID_LOT_GLOBAL. It then updates
 * quantity and deletion date on matching lines, prices and appends new lines with a
 * PriceListCalculator, and saves the list. Only after that does it call Confirm and set
 * IS_UNLOADED. TABLE_PRICE_LIST is the row type for that input and for the lists returned by its
 * two static loaders, which run the same procedure with different mode arguments.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.PriceList.PriceList.Server;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.Pricing.Compilation;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Row object filled by SqlLoader from a result table. Only ID_PRICE_LIST and NAME carry the
    /// TableField attribute; the other three properties do not.
    /// </summary>
    [Serializable]
    public class TABLE_PRICE_LIST
    {
        private Guid id_price_list;
        private int id_store;
        private bool is_select;
        private bool is_unloaded;
        private string name;

        [TableField]
        public Guid ID_PRICE_LIST
        {
            get { return id_price_list; }
            set { id_price_list = value; }
        }

        [TableField]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        public int ID_STORE
        {
            get { return id_store; }
            set { id_store = value; }
        }

        public bool IS_SELECT
        {
            get { return is_select; }
            set { is_select = value; }
        }

        public bool IS_UNLOADED
        {
            get { return is_unloaded; }
            set { is_unloaded = value; }
        }

        /// <summary>
        /// Runs the load procedure in its update mode and maps only the first result table; any
        /// further tables in the DataSet are ignored.
        /// </summary>
        public static List<TABLE_PRICE_LIST> GetListUpdate()
        {
            DataService_BL bl = new DataService_BL();
            SqlLoader<TABLE_PRICE_LIST> l = new SqlLoader<TABLE_PRICE_LIST>();
            DataSet ds = bl.Execute("EXEC USP_PRICE_LISTS_LOAD 'UPDATEPL'");

            return l.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Same as GetListUpdate but in export mode; again only Tables[0] is read.
        /// </summary>
        public static List<TABLE_PRICE_LIST> GetListExport()
        {
            DataService_BL bl = new DataService_BL();
            SqlLoader<TABLE_PRICE_LIST> l = new SqlLoader<TABLE_PRICE_LIST>();
            DataSet ds = bl.Execute("EXEC USP_PRICE_LISTS_LOAD 'EXPORTPL'");

            return l.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Writes just the list id as an ID_PRICE_LIST node under root; name, store and the two
        /// flags are not written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_PRICE_LIST", ID_PRICE_LIST);
        }
        /// <summary>
        /// Wraps the id in a DataRowItem with 0 and two empty strings as the other arguments.
        /// </summary>
        public MetaData.Client.DataRowItem ToDataRowItem()
        {
            return new ralraRex.MetaData.Client.DataRowItem(0, ID_PRICE_LIST, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Keeps one PRICE_LIST_BL for every call, so one instance can update several lists in turn.
    /// </summary>
    public class PriceListUpdater
    {
        private Server.PRICE_LIST_BL bl = new Server.PRICE_LIST_BL();
        /// <summary>
        /// Order matters: the merged list is saved before Confirm runs, and IS_UNLOADED is set on
        /// the caller's object only after both server calls return, so an exception from either
        /// leaves the flag unchanged.
        /// </summary>
        public void Update(TABLE_PRICE_LIST priceList)
        {
            OnAddFromStore(priceList);
            Confirm(priceList.ID_PRICE_LIST);
            priceList.IS_UNLOADED = true;
        }

        /// <summary>
        /// Loads the store's items with Guid.Empty as the lot argument, together with their
        /// supplier prices, and the stored list with its own items. It then merges the first set
        /// into the second and saves it.
        /// </summary>
        private void OnAddFromStore(TABLE_PRICE_LIST price_list)
        {
            List<PriceListItemSupplierPrice> supplierPrices;
            List<PRICE_LIST_ITEM> items = bl.LoadItems(
                price_list.ID_PRICE_LIST, Guid.Empty, price_list.ID_STORE, out supplierPrices);

            PRICE_LIST factItems = bl.Load(price_list.ID_PRICE_LIST);
            // The supplier prices returned with the store items are handed to the stored list
            // before any pricing starts.
            factItems.RefreshSupplierPrices(supplierPrices);

            Dictionary<Guid, PRICE_LIST_ITEM> ids4UpdateInFact = new Dictionary<Guid, PRICE_LIST_ITEM>();

            // Indexes existing lines by lot; Dictionary.Add throws ArgumentException if the stored
            // list holds two lines with the same ID_LOT_GLOBAL.
            foreach (PRICE_LIST_ITEM item in factItems.Items)
            {
                ids4UpdateInFact.Add(item.ID_LOT_GLOBAL, item);
            }           
            // The outer calculator gets a LinkedPricingModels factory that, for a model id x,
            // builds a further calculator with the same formula and null links and initialises it
            // on the same list. Init must run on the outer calculator before RecalcItem uses it.
            PriceListCalculator plc = new PriceListCalculator(factItems.ID_PRICING_PRICING_MODEL, factItems.FORMULA,
                new LinkedPricingModels(factItems.ID_PRICING_PRICING_MODEL, x => 
                {
                    var calc = new PriceListCalculator(x, factItems.FORMULA, null);
                    calc.Init(factItems);
                    return calc;
                }));
            plc.Init(factItems);

            foreach (PRICE_LIST_ITEM item in items)
            {
                Guid id_lot_global = item.ID_LOT_GLOBAL;
                // Existing lot: only QTY, DATE_DELETED and SELECTED change, and the line's prices
                // are not recalculated.
                if (ids4UpdateInFact.ContainsKey(id_lot_global))
                {
                    PRICE_LIST_ITEM fact_item = ids4UpdateInFact[id_lot_global];
                    fact_item.QTY = item.QTY;
                    // A zero quantity on a live line stamps the deletion date. For example, QTY 0
                    // with DATE_DELETED at MinValue gets DateTime.Now, while a date that is
                    // already set is kept.
                    if (fact_item.QTY == 0 && fact_item.DATE_DELETED == DateTime.MinValue)
                    {
                        fact_item.DATE_DELETED = DateTime.Now;
                    }

                    // A positive quantity revives a deleted line by resetting DATE_DELETED to
                    // MinValue, the value that stands for not deleted. A negative QTY matches
                    // neither branch and leaves the date alone.
                    if (fact_item.QTY > 0 && fact_item.DATE_DELETED != DateTime.MinValue)
                    {
                        fact_item.DATE_DELETED = DateTime.MinValue;
                    }

                    fact_item.SELECTED = true;
                    continue;
                }

                // New lot: it is marked selected, priced, then appended to the stored list's Items
                // so that Save writes it.
                item.SELECTED = true;

                RecalcItem(plc, item);

                factItems.Items.Add(item);
            }

            Save(factItems);
        }

        /// <summary>
        /// When the formula gives a price, it is rounded and pushed into the entry found by the
        /// name literal below. Otherwise every entry is calculated.
        /// </summary>
        private void RecalcItem(PriceListCalculator plc, PRICE_LIST_ITEM item)
        {
            plc.PricingItem = item;
            double priceSal;
            bool calculatedByFormulaOk = plc.TryCalculateByFormula(out priceSal);
            if (!calculatedByFormulaOk) plc.CalcAllEntries();
            if (calculatedByFormulaOk)
            {
                priceSal = (double)plc.RoundPrice((decimal)priceSal);
                plc.CalcEntry(plc.Entries.Find("ЦРсНДС"), (decimal)priceSal, false, true);
            }
        }

        private void Save(PRICE_LIST price_list)
        {
            bl.Save(price_list);
        }

        private void Confirm(Guid id_global)
        {
            bl.Confirm(id_global);
        }
    }
}
