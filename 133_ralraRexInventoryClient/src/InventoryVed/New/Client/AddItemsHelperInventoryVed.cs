/*
 * Builds and recalculates rows of an inventory list document loaded by ID, plugging into a generic
 * add-items helper through the overridden item hooks. The constructor loads the document and
 * builds a pricing calculator from its pricing model. New or edited rows then get codes and store
 * places from the controller. They are priced either by that calculator or, for rows tied to a
 * lot, by plain sum arithmetic. AddItemsByCorretion turns supplier comparison corrections into
 * rows, merges them into the document's items and saves the document, using the loaded document,
 * calculator and controller that the other methods also read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Dictionary.Server;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Inventory.Client.InventoryVed.New.Server;
using ralraRex.Inventory.Client.InventorySved.Correct;
using ralraRex.MetaData;
using ralraRex.MetaData.Extensions;
using ralraRex.Pricing.Compilation;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Client.Core.Controls;
using ralraRex.MetaData.Core;
using ralraRex.BusinessObjects;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    class AddItemsHelperInventoryVed : AddItemsHelper<INVENTORY_VED_ITEM>
    {
        private readonly InventoryController controller;

        /// <summary>
        /// Virtual so a subclass can supply the controller. With the parameterless constructor the
        /// readonly field stays null, so such a subclass has to override this before any path that
        /// calls it.
        /// </summary>
        protected virtual InventoryController GetController()
        {
            return controller;
        }

        private INVENTORY_VED_BL invVedbl = new INVENTORY_VED_BL();
        private SCALING_RATIO_BL srBL = new SCALING_RATIO_BL();
        /// <summary>
        /// Read once per helper instance, so a licence change while the helper lives is not seen.
        /// </summary>
        private bool isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia);
        private InventoryVedItemCalculator _calculator;
        protected INVENTORY_VED inventoryVed;
        protected ValuesChangedEventArgs valuesChangedEventArgs;
        private REGISTER_PRICE_BL rpBL = new REGISTER_PRICE_BL();

        /// <summary>
        /// Leaves the document, calculator and controller unset. The calculator-based methods then
        /// return without change, because they test the calculator for null.
        /// </summary>
        public AddItemsHelperInventoryVed()
        {
        }

        public AddItemsHelperInventoryVed(System.Guid inventoryVedId)
        {
            // The document must be loaded first: the calculator below is initialised from it, and
            // later rows copy its store, store place and contractor.
            inventoryVed = invVedbl.Load(inventoryVedId, false);
            OnInitCalculator(inventoryVed);
            controller = new InventoryController();
            // ValuesChangedArgs therefore returns null for a helper built this way.
            valuesChangedEventArgs = null;
        }

        protected override bool InitItem(INVENTORY_VED_ITEM item)
        {
            // The register price is looked up only for rows not tied to a lot; rows with a lot
            // keep what they already carry.
            if (item.ID_LOT_GLOBAL == System.Guid.Empty)
            {
                item.REGISTER_PRICE = GetController().GetRegisterPrice(item, inventoryVed);
            }
            // With the Gardelia module the counted quantity always starts at zero, so it has to be
            // entered by hand.
            if (isGardelia)
                item.QUANTITY = 0m;
            return true;
        }

        /// <summary>
        /// Runs codes, then store place, then pricing, so the calculation sees a filled row. Only a
        /// new row passes true for the retail-price flag, which makes CalculateByModel start from
        /// that entry; an edited row starts from the default entry.
        /// </summary>
        protected override void CalculateItem(INVENTORY_VED_ITEM editingItem, INVENTORY_VED_ITEM newItem, EEditMode itemEditMode)
        {
            //заполняем код товара 1С
            InitCode1C(new List<INVENTORY_VED_ITEM> { editingItem });
            RefreshItemsStorePlace(new List<INVENTORY_VED_ITEM> { editingItem }, inventoryVed.ID_CONTRACTOR);
            CalculateItemEx(editingItem, null, 0, false, itemEditMode == EEditMode.New);
        }

        public void InitCode1C(List<INVENTORY_VED_ITEM> list)
        {
            // A null list is ignored, while an empty one is still passed to the controller.
            if (list == null)
                return;
            GetController().InitCodeSTUAndBarcode(list);
        }

        public void RefreshItemsStorePlace(List<INVENTORY_VED_ITEM> items, long idContractor)
        {
            if (items == null || items.Count == 0)
                return;
            GetController().RefreshItemsStorePlace(items, idContractor);
        }

        /// <summary>
        /// Rows tied to a lot only get their sums recomputed from existing prices and quantity.
        /// Otherwise a null or empty entry name lets the pricing model pick the starting entry, and
        /// a named entry is recalculated from the given value.
        /// </summary>
        public void CalculateItemEx(INVENTORY_VED_ITEM item, string entryName, decimal value, bool hasAdprice,
            bool hasRetailPrice)
        {
            if (item.ID_LOT_GLOBAL != System.Guid.Empty)
            {
                CalculateSum(item);
                return;
            }

            if (string.IsNullOrEmpty(entryName))
                CalculateByModel(item, hasAdprice, hasRetailPrice);
            else
                InvokeCalculator(item, entryName, value, hasAdprice, hasRetailPrice);
        }

        /// <summary>
        /// Recomputes the derived money fields from quantity and unit prices without the
        /// calculator. Example: quantity 2, supplier price with VAT 110 and VAT per unit 10 give
        /// 220, 20 and a net supplier sum of 200. The net supplier sum depends on the two lines
        /// above it, and the retail VAT and sums depend on the net retail price, so the order must
        /// stay.
        /// </summary>
        public void CalculateSum(INVENTORY_VED_ITEM item)
        {
            item.SUP_SUM_VAT = item.QUANTITY * item.SUP_PRICE_VAT;
            item.SUP_VAT_SUM = item.QUANTITY * item.SUP_VAT_PER_UNIT;
            item.SUPPLIER_SUM = item.SUP_SUM_VAT - item.SUP_VAT_SUM;
            // Strips sale VAT from the retail price by dividing by (100 + VAT_SAL) / 100.
            item.RETAIL_PRICE = item.RETAIL_PRICE_VAT / ((100 + item.VAT_SAL) / 100);
            item.RETAIL_VAT_PER_UNIT = item.RETAIL_PRICE_VAT - item.RETAIL_PRICE;
            item.RETAIL_SUM = item.QUANTITY * item.RETAIL_PRICE;
            item.RETAIL_VAT_SUM = item.QUANTITY * item.RETAIL_VAT_PER_UNIT;
            item.RETAIL_SUM_VAT = item.QUANTITY * item.RETAIL_PRICE_VAT;
        }

        private void CalculateByModel(INVENTORY_VED_ITEM item, bool hasAdprice, bool hasRetailPrice)
        {
            if (_calculator == null)
                return;

            // Picks the entry whose stored value drives recalculation: the default entry, replaced
            // when a flag is set. The retail-price flag is tested last, so it wins when both flags
            // are true.
            var entry = _calculator.Entries.Find("КВ");
            if (hasAdprice)
                entry = _calculator.Entries.Find("ПРНац");
            if (hasRetailPrice)
                entry = _calculator.Entries.Find("ЦРсНДС");
            // Passes the entry's current value, so the model recalculates from what that entry
            // already holds.
            InvokeCalculator(item, entry.Name, entry.Value, hasAdprice, hasRetailPrice);
        }

        private void InvokeCalculator(INVENTORY_VED_ITEM item, string entryName, decimal value, bool hasAdprice,
            bool hasRetailPrice)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            if (entryName == null)
                throw new ArgumentNullException("entryName");

            if (_calculator == null)
                return;

            // PricingItem is set before CalcEntry so the calculation reads and writes this row.
            var entry = _calculator.Entries.Find(entryName);
            _calculator.PricingItem = item;
            _calculator.CalcEntry(entry, value, hasAdprice, hasRetailPrice);
            // Derives VAT per unit from the prices the calculation produced.
            item.RETAIL_VAT_PER_UNIT = item.RETAIL_PRICE_VAT - item.RETAIL_PRICE;
        }

        public void OnInitCalculator(INVENTORY_VED _inventory)
        {
            // Cleared first so that, if construction or Init throws, the helper has no calculator
            // and the pricing methods return without change instead of using an earlier one.
            _calculator = null;

            try
            {
                // Linked pricing models get their own calculators, built on demand by ID and
                // initialised with the same document.
                _calculator = new InventoryVedItemCalculator(_inventory.ID_PRICING_PRICING_MODEL,
                    new LinkedPricingModels(_inventory.ID_PRICING_PRICING_MODEL, id =>
                    {
                        var modelCalculator = new InventoryVedItemCalculator(id, null);
                        modelCalculator.Init(_inventory);
                        return modelCalculator;
                    }));
                _calculator.Init(_inventory);
            }
            catch
            {
            }
        }

        protected override bool IsDuplicate(INVENTORY_VED_ITEM sourceItem, INVENTORY_VED_ITEM newItem)
        {
            return InventoryItemUtils.IsDuplicate(sourceItem, newItem);
        }

        protected override decimal GetItemQuantity(INVENTORY_VED_ITEM item)
        {
            return item.QUANTITY;
        }

        protected override void SetItemQuantity(INVENTORY_VED_ITEM item, decimal quantity)
        {
            item.QUANTITY = quantity;
        }

        protected override ValuesChangedEventArgs ValuesChangedArgs
        {
            get { return valuesChangedEventArgs; }
        }

        //проведение по корректировкам по сличению с поставщиком
        public void AddItemsByCorretion(List<INVENTORY_SVED_CORRECT_ITEM> items)
        {
            try
            {
                // Actual register prices are fetched in one call for all goods IDs, and the left
                // join below gives 0 to goods without a price.
                var goodsIds = items.Select(s => s.ID_GOODS).ToList();
                List<Tuple<long, decimal>> goodsRegisterPrices = rpBL.GetActualRegisterPrices(goodsIds);

                //мёрж коллекций
                var correctedItems = items.AsQueryable()
                    .LeftOuterJoin(goodsRegisterPrices.AsQueryable(), x => x.ID_GOODS, y => y.Item1, (x, y) =>
                        new
                        {
                            INVENTORY_SVED_CORRECT_ITEM = x,
                            ACTUAL_REGISTER_PRICE = y != null ? y.Item2 : 0m
                        })
                    .ToList();

                var inventoryVedItems = new List<INVENTORY_VED_ITEM>();

                correctedItems.ForEach(s =>
                {
                    // Store and store place come from the document, quantity from the correction's
                    // real quantity, and the retail price with VAT from the correction's price.
                    var invItem = new INVENTORY_VED_ITEM()
                    {
                        ID_INVENTORY_VED_ITEM_GLOBAL = System.Guid.NewGuid(),
                        ID_INVENTORY_VED_GLOBAL = inventoryVed.ID_INVENTORY_VED_GLOBAL,
                        ID_LOT_GLOBAL = s.INVENTORY_SVED_CORRECT_ITEM.ID_LOT_GLOBAL,
                        ID_GOODS = s.INVENTORY_SVED_CORRECT_ITEM.ID_GOODS,
                        ID_SCALING_RATIO = srBL.FindBaseScalingRatio(s.INVENTORY_SVED_CORRECT_ITEM.ID_GOODS),
                        QUANTITY = s.INVENTORY_SVED_CORRECT_ITEM.QUANTITY_REAL,
                        CODE_STU = string.Empty,
                        REGISTER_PRICE = s.ACTUAL_REGISTER_PRICE,
                        ID_STORE_PLACE = inventoryVed.ID_STORE_PLACE,
                        ID_STORE = inventoryVed.ID_STORE,
                        RETAIL_PRICE_VAT = s.INVENTORY_SVED_CORRECT_ITEM.PRICE,
                        ID_SUPPLIER = s.INVENTORY_SVED_CORRECT_ITEM.ID_SUPPLIER
                    };

                    //заполняем код товара 1С
                    InitCode1C(new List<INVENTORY_VED_ITEM> { invItem });

                    RefreshItemsStorePlace(new List<INVENTORY_VED_ITEM> { invItem }, inventoryVed.ID_CONTRACTOR);

                    // Only the sum arithmetic is applied, not the pricing model, so the correction
                    // price stays as the retail price.
                    CalculateSum(invItem);

                    inventoryVedItems.Add(invItem);
                });

                List<INVENTORY_VED_ITEM> addedItems;

                // The base helper merges the rows into the document's items before the whole
                // document is saved.
                AddItems(inventoryVed.ITEMS, inventoryVedItems, out addedItems);

                controller.Save(inventoryVed);
            }
            catch (Exception ex)
            {
                // On any failure, the links to the inventory row and document are cleared on every
                // source correction item before the exception is rethrown.
                items.ForEach(s =>
                {
                    s.ID_INVENTORY_VED_ITEM_GLOBAL = System.Guid.Empty;
                    s.ID_INVENTORY_VED_GLOBAL = System.Guid.Empty;
                });

                throw ex;
            }
        }
    }
}
