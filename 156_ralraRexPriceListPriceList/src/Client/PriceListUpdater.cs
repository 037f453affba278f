/*
 * Merges a store's current lots into a saved price list and then marks that list as unloaded.
 * Update runs three steps in order: merge and save, confirm on the server, then set the in-memory
 * flag. The merge loads two things through one PRICE_LIST_BL instance: the store's lots with their
 * supplier prices, and the items already saved in the list. It then matches them by global lot id.
 * Lots already in the list get their quantity refreshed. New lots are priced by a
 * PriceListCalculator and appended before the whole list is saved.
 */
using System;
using System.Collections.Generic;

using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.PriceList.PriceList.Server;
using ralraRex.Pricing.Compilation;


namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceListUpdater
    {
        /// <summary>
        /// IS_UNLOADED is set only after both the save and Confirm return, so a failure in either
        /// leaves the flag false.
        /// </summary>
        public void Update(TABLE_PRICE_LIST priceList)
        {
            OnAddFromStore(priceList);
            Confirm(priceList.ID_PRICE_LIST);
            priceList.IS_UNLOADED = true;
        }

        // calculation
        #region calculation

        private void OnAddFromStore(TABLE_PRICE_LIST price_list)
        {
            List<PriceListItemSupplierPrice> supplierPrices;
            // Passing Guid.Empty as the second argument loads lots without narrowing to one item;
            // supplierPrices comes back through the out parameter.
            var priceListLots = bl.LoadItems(price_list.ID_PRICE_LIST, Guid.Empty, price_list.ID_STORE, out supplierPrices);
            var factItems = bl.Load(price_list.ID_PRICE_LIST);

            factItems.RefreshSupplierPrices(supplierPrices);

            // The saved items are indexed by ID_LOT_GLOBAL. Dictionary.Add throws if two saved
            // items share a lot id.
            Dictionary<Guid, PRICE_LIST_ITEM> dicFactItems = new Dictionary<Guid, PRICE_LIST_ITEM>();
            foreach (var item in factItems.Items)
                dicFactItems.Add(item.ID_LOT_GLOBAL, item);

            // Each linked pricing model gets its own calculator, built from the same formula and
            // items but with no further links. The main calculator is built on the list's own
            // model.
            PriceListCalculator plc = new PriceListCalculator(factItems.ID_PRICING_PRICING_MODEL, factItems.FORMULA
                , new LinkedPricingModels(factItems.ID_PRICING_PRICING_MODEL, id => { var plc1 = new PriceListCalculator(id, factItems.FORMULA, null); plc1.Init(factItems); return plc1;}));
            plc.Init(factItems);

            foreach (var lot in priceListLots)
            {
                Guid idLot = lot.ID_LOT_GLOBAL;
                if (dicFactItems.ContainsKey(idLot))
                {
                    var item = dicFactItems[idLot];
                    item.QTY = lot.QTY;
                    // A quantity of zero stamps a deletion date if none is set. A positive
                    // quantity clears an existing one. DateTime.MinValue stands for "not deleted".
                    if (item.QTY == 0 && item.DATE_DELETED == DateTime.MinValue)
                        item.DATE_DELETED = DateTime.Now; if (item.QTY > 0 && item.DATE_DELETED != DateTime.MinValue)item.DATE_DELETED = DateTime.MinValue;
                    item.SELECTED = true;
                }
                else
                {
                    // Only lots missing from the saved list are priced. Existing items keep their
                    // prices and get only quantity, deletion state and selection updated.
                    lot.SELECTED = true;
                    RecalcItem(plc, lot);
                    factItems.Items.Add(lot);
                }
            }
            Save(factItems);
        }

        /// <summary>
        /// Tries the formula first. On success, it rounds the price and writes it into the entry
        /// named ЦРсНДС. Otherwise it calculates every entry from the pricing model.
        /// </summary>
        private void RecalcItem(PriceListCalculator plc, PRICE_LIST_ITEM item)
        {
            plc.PricingItem = item;
            double dPrice;
            bool bCalculated = plc.TryCalculateByFormula(out dPrice);
            if (!bCalculated)
                plc.CalcAllEntries();

            if (bCalculated)
            {
                dPrice = (double)plc.RoundPrice((decimal)dPrice);
                plc.CalcEntry(plc.Entries.Find("ЦРсНДС"),(decimal) dPrice, false, true);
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

        #endregion calculation

        /// <summary>
        /// One business-logic instance serves every load, save and confirm call made by this
        /// updater.
        /// </summary>
        PRICE_LIST_BL bl = new PRICE_LIST_BL();
    }
}
