/*
 * Manages the goods lines and prices of an outgoing invoice form. Lots reach `_invoiceOut.Items`
 * from several sources: the stock search panel (selection, barcode or code scan), an approved
 * request, the whole store, a PDA and the TCD reader. Stock-panel, request and store lots go
 * through `LoadItems`/`LoadItemFromLot` and `AddItems`, which spots repeated lots through `_dict`
 * (keyed by lot guid) and merges them into the existing line. Each line's price comes from
 * `GetPriceSource` and then falls back through bill, contract, price list and lot. Header handlers
 * for price list type, date, contract, payer, consignee and request write to `_invoiceOut`, call
 * `RefreshForm` with the matching `DocumentChanged` flag, fill in dependent empty fields and
 * reprice every line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ralraRex.BusinessObjects;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.Store;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.Client;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.InternetOrder;
using ralraRex.InvoiceOut.Bill.New.Client;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces;
using ralraRex.Registrator.Server;
using ralraRex.StockRobot;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Форма документа "Расходной накладной".
    /// </summary>
    public partial class InvoiceOutForm : Form, IObject, IKizView<INVOICE_OUT_ITEM>
    {
        /// <summary>
        /// Cancels the stock picker when the document is read-only; otherwise limits it to this
        /// document's date, id, contract, request and store, with multi-select on and, on first
        /// init, only lots with remains.
        /// </summary>
        void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!CanModifyDocument)
            {
                e.Cancel = true;
                return;
            }
            var wrapper = (StockSelectWrapper)e.PluginWrapper;
            wrapper.StockFilter.StockFilterDocumentType = ralraRex.CommonEx.StockFilter.New.StockFilterDocumentType.InvoiceOut;
            // Lets the picker ask for the quantity a lot already has in this document.
            wrapper.DocQuantityValueNeeded = DocQuantityValueNeeded;
            wrapper.StockFilter.DocDate = _invoiceOut.DATE;
            wrapper.StockFilter.IdDocumentGlobal = _invoiceOut.ID_INVOICE_OUT_GLOBAL;
            wrapper.StockFilter.Contract = _invoiceOut.ID_CONTRACTS_GLOBAL;
            wrapper.StockFilter.CheckTaskProgram = true;
            wrapper.StockFilter.Request = _invoiceOut.ID_REQUEST;
            // Contractor and store can be changed in the picker only while the document is empty,
            // so once the first line exists every later line comes from that store.
            wrapper.StockFilter.ContractorEnabled = wrapper.StockFilter.StoreEnabled = _invoiceOut.Items.Count == 0;
            wrapper.StockFilter.StoreId = _invoiceOut.ID_STORE;
            // A base document whose name contains "счет" (case-insensitive; null counts as empty)
            // is a reserving document, so the picker is also limited to that document's reserve;
            // `searchPanel_ValuesChanged` and `LoadItemFromLot` use the same test.
            if ((_invoiceOut.BASE_DOCUMENT_NAME ?? string.Empty).IndexOf("счет", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                wrapper.StockFilter.IdReserveDoc = _invoiceOut.ID_DOC_BASE_GLOBAL;
            }
            wrapper.MultiSelect = true;
            if (e.Init)
            {
                wrapper.StockFilter.Remains = true;
            }
        }

        /// <summary>
        /// Takes the first line whose lot guid matches; when there is none, the event is left
        /// unchanged.
        /// </summary>
        void DocQuantityValueNeeded(object sender, DocQuantityValueNeededEventArgs e)
        {
            INVOICE_OUT_ITEM item = _invoiceOut.Items.Find(x => x.ID_LOT_GLOBAL == e.Lot.Guid);
            if (item != null)
                e.SetQuantity(item.QUANTITY);
        }

        /// <summary>
        /// Handles a picker selection or scan: builds lines, fixes the store on the first addition,
        /// adds or merges the lines, then updates KIZ counts and refreshes the form.
        /// </summary>
        void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModifyDocument)
            {
                return;
            }
            var newItems = LoadItems(e);
            // For example, an empty document and three lots picked from store 5 set `ID_STORE` to
            // 5 before any line is added; a document that already has lines keeps its store.
            bool first = _invoiceOut.Items.Count == 0 && newItems.Count > 0;
            if (first)
            {
                _invoiceOut.ID_STORE = newItems[0].ID_STORE;
                RefreshForm(DocumentChanged.StoreChanged);
                ClearPriceListTypeIfStoreDirrefs();
            }
            // `AddItems` returns true only when at least one line was newly inserted rather than
            // merged; only then is the base document dropped, unless it is a "счет" base.
            if (AddItems(newItems, e))
            {
                if (!((_invoiceOut.BASE_DOCUMENT_NAME ?? string.Empty).IndexOf("счет", StringComparison.InvariantCultureIgnoreCase) >= 0))
                {
                    ClearDocumentBase();
                }
            }
            // Runs whether or not anything was added.
            _kizController.IncreaseInQuantity(e.Kiz);
            RefreshForm(DocumentChanged.ItemChanged);
        }

        /// <summary>
        /// Builds one line per selected lot, in the order given, and overwrites the default
        /// quantity with the event's `BarcodeQuantity`.
        /// </summary>
        List<INVOICE_OUT_ITEM> LoadItems(ValuesChangedEventArgs e)
        {
            List<INVOICE_OUT_ITEM> newItems = new List<INVOICE_OUT_ITEM>();
            foreach (DataRowItem row in e.Lots)
            {
                INVOICE_OUT_ITEM item = LoadItemFromLot(row.Guid);
                item.QUANTITY = e.BarcodeQuantity;
                BindContractGoods(item);
                if (item != null)
                {
                    newItems.Add(item);
                }
            }
            return newItems;
        }

        /// <summary>
        /// Starts with quantity 1 and lets the business layer fill the lot fields. Under a "счет"
        /// base it marks the line as reserved by that document and loads the reserved remains; a
        /// non-empty `ID_DOCUMENT_RESERVED` later makes `GetPriceSource` pick `Bill`.
        /// </summary>
        INVOICE_OUT_ITEM LoadItemFromLot(Guid guid)
        {
            INVOICE_OUT_ITEM item = new INVOICE_OUT_ITEM()
            {
                QUANTITY = 1,
                ID_INVOICE_OUT_GLOBAL = _invoiceOut.ID_INVOICE_OUT_GLOBAL,
                ID_LOT_GLOBAL = guid,
            };
            _invoiceOutItemBl.GetLotValues(item);
            if ((_invoiceOut.BASE_DOCUMENT_NAME ?? string.Empty).IndexOf("счет", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                item.ID_DOCUMENT_RESERVED = _invoiceOut.ID_DOC_BASE_GLOBAL;
                item.DOCUMENT_RESERVED = _invoiceOut.BASE_DOCUMENT_NAME;
                item.REMAINS_RESERVE = _invoiceOutItemBl.GetReservedInfo(_invoiceOut.ID_INVOICE_OUT_GLOBAL, item);
            }
            return item;
        }

        /// <summary>
        /// Returns the line already held for the same lot, but only if it is a different instance
        /// from the one passed in; otherwise null.
        /// </summary>
        INVOICE_OUT_ITEM FindDuplicate(INVOICE_OUT_ITEM item)
        {
            INVOICE_OUT_ITEM findedItem;
            if (_dict.TryGetValue(item.ID_LOT_GLOBAL, out findedItem))
            {
                if (findedItem != item)
                {
                    return findedItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Each incoming line either edits the existing line for its lot (Edit mode, incoming line
        /// passed as `newItem`) or is edited itself in Insert mode. Successful inserts go into both
        /// `Items` and `_dict`. Every success, merged or new, lands in `selectedItems` so the grid
        /// can highlight it. An empty input returns false with an empty list.
        /// </summary>
        bool AddItemsFromStock(IList<INVOICE_OUT_ITEM> newItems, out List<INVOICE_OUT_ITEM> selectedItems, ValuesChangedEventArgs valuesChangedEventArgs)
        {
            selectedItems = new List<INVOICE_OUT_ITEM>();
            if (newItems.Count == 0)
            {
                return false;
            }
            bool added = false;

            foreach (INVOICE_OUT_ITEM newItem in newItems)
            {
                INVOICE_OUT_ITEM findedItem = FindDuplicate(newItem);
                EEditMode itemEditMode = findedItem == null ? EEditMode.Insert : EEditMode.Edit;
                INVOICE_OUT_ITEM editingItem = findedItem ?? newItem;
                INVOICE_OUT_ITEM editedItem = findedItem == null ? null : newItem;

                // `singleItems` is true only for a one-line batch, the only case where `EditItem`
                // can open the per-line editor.
                bool editingResult = EditItem(singleItems: newItems.Count == 1, editingItem: editingItem, newItem: editedItem, itemEditMode: itemEditMode, valuesChangedEventArgs: valuesChangedEventArgs);

                if (editingResult)
                {
                    if (findedItem == null)
                    {
                        _invoiceOut.Items.Add(newItem);
                        // The key is absent here because `FindDuplicate` just failed for it; a
                        // second line for the same lot in the same batch is then found as a
                        // duplicate and merged.
                        _dict.Add(newItem.ID_LOT_GLOBAL, newItem);
                        added = true;
                    }
                    selectedItems.Add(findedItem ?? newItem);
                }
            }
            // Lot and reserved prices are fetched again for all lines, including ones added
            // earlier.
            _invoiceOutBl.GetLotPrice(_invoiceOut.Items);
            _invoiceOutBl.GetReservedPrice(_invoiceOut.Items);
            return added;
        }

        /// <summary>
        /// For a barcode scan whose goods were found globally or locally, the scanned quantity is
        /// set (insert) or added (edit). Insert lines are always recalculated; edited lines only on
        /// barcode scans. A code search on an existing line replaces its quantity with the new
        /// line's. Example: a line with quantity 2 and a local barcode scan with quantity 1 end at
        /// 3, recalculated.
        /// </summary>
        bool EditItem(bool singleItems, INVOICE_OUT_ITEM editingItem, INVOICE_OUT_ITEM newItem, EEditMode itemEditMode, ValuesChangedEventArgs valuesChangedEventArgs)
        {
            bool isScan = valuesChangedEventArgs != null;
            bool isFromBarcode = isScan && valuesChangedEventArgs.SearchType == SearchType.Barcode;
            bool isFromCode = isScan && valuesChangedEventArgs.SearchType == SearchType.Code;

            if (isFromBarcode)
            {
                if (valuesChangedEventArgs.BarcodeSource == GoodsFoundSource.Glob || valuesChangedEventArgs.BarcodeSource == GoodsFoundSource.Local)
                {
                    SetItemQuantity(item: editingItem, quantity: valuesChangedEventArgs.BarcodeQuantity, mode: itemEditMode);
                }
            }

            // `&&` binds tighter than `||`, so this reads: Insert, or Edit from a barcode.
            if (itemEditMode == EEditMode.Insert || itemEditMode == EEditMode.Edit && (isFromBarcode != false))
            {
                CalculateItem(editingItem: editingItem, itemEditMode: itemEditMode);
            }

            if (itemEditMode == EEditMode.Edit)
            {
                if (isFromCode)
                {
                    editingItem.QUANTITY = newItem.QUANTITY;
                }
            }

            // Returns true without a dialog for batches, null event args (store, request) and
            // barcode or code scans; only a single-line scan of another search type reaches
            // `EditSingleItem`.
            if (!singleItems || !isScan || isFromBarcode || isFromCode)
            {
                return true;
            }

            return EditSingleItem(editingItem: editingItem, newItem: newItem, itemEditMode: itemEditMode);
        }

        /// <summary>
        /// Edit adds to the current quantity (2 plus 3 gives 5), Insert replaces it, and any other
        /// mode leaves it unchanged.
        /// </summary>
        void SetItemQuantity(INVOICE_OUT_ITEM item, int quantity, EEditMode mode)
        {
            if (mode == EEditMode.Edit)
            {
                item.QUANTITY += quantity;
            }
            else if (mode == EEditMode.Insert)
            {
                item.QUANTITY = quantity;
            }
        }

        /// <summary>
        /// The price source is applied only on insert; for `Lot` the price fields already loaded
        /// from the lot are kept. On every call the reserve is updated, and the result becomes
        /// `REMAINS`. The line is then recalculated with its own `VAT_DISCOUNT`.
        /// </summary>
        void CalculateItem(INVOICE_OUT_ITEM editingItem, EEditMode itemEditMode)
        {
            if (itemEditMode == EEditMode.Insert)
            {
                var priceSource = GetPriceSource(editingItem);
                switch (priceSource)
                {
                    case PriceSource.Lot: break;
                    default: GetPrice(item: editingItem, priceSource: priceSource); break;
                }
                editingItem.LOT_PRICE = editingItem.PRICE_SAL;
            }
            editingItem.REMAINS = _reserve.UpdReserve(_invoiceOut, editingItem);
            RecalcInvoiceOutItem(editingItem, editingItem.VAT_DISCOUNT);
        }

        /// <summary>
        /// Delegates to the three-argument `EditItem` overload; when an insert is abandoned there,
        /// the line's reserve is deleted, since the line never joins the document.
        /// </summary>
        bool EditSingleItem(INVOICE_OUT_ITEM editingItem, INVOICE_OUT_ITEM newItem, EEditMode itemEditMode)
        {
            bool editItemResult = EditItem(editingItem, newItem, itemEditMode);
            if (!editItemResult && itemEditMode == EEditMode.Insert)
            {
                _reserve.DelReserve(InvoiceOut, new List<ralraRex.CommonEx.DocumentReserve.IReserveDocItem> { editingItem });
            }
            return editItemResult;
        }

        /// <summary>
        /// An empty list returns false without refreshing anything. Otherwise lines pass
        /// `ValidateProtectCode` first, and the grid then reselects the lines that were added or
        /// merged.
        /// </summary>
        bool AddItems(List<INVOICE_OUT_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
            {
                return false;
            }
            items = ValidateProtectCode(items);
            List<INVOICE_OUT_ITEM> selectedItems;
            bool hasNewItem = AddItemsFromStock(items, out selectedItems, e);
            ralraRexSearchPanel.RefreshGrid(gridGoods, selectedItems);
            RefreshForm(DocumentChanged.ItemsAdded);
            return hasNewItem;

        }

        /// <summary>
        /// PDA lines with `ID_LOT` 0 are skipped. A line whose `ID_LOT` matches a grid row adds its
        /// quantity to that row: row lot 7 with quantity 2 plus PDA quantity 3 becomes 5 and is not
        /// added again. Matching uses the integer lot id and the grid's bound list, not `_dict`.
        /// The remaining lines go to `AddItemsHelperInvoiceOut`. Any non-empty input returns true.
        /// </summary>
        bool AddItemsFromPda(List<INVOICE_OUT_ITEM> items, ValuesChangedEventArgs e)
        {
            if (items.Count == 0)
            {
                return false;
            }

            var helper = new AddItemsHelperInvoiceOut(this, e);

            var findedOldItems = new List<INVOICE_OUT_ITEM>();
            var findItems = new List<INVOICE_OUT_ITEM>();
            var bind = gridGoods.BindingSource.DataSource as IList;

            foreach (var item in items)
            {
                if (item.ID_LOT != 0)
                {
                    var isNotAdd = false;
                    foreach (INVOICE_OUT_ITEM bindItem in bind)
                    {
                        if (item.ID_LOT == bindItem.ID_LOT)
                        {
                            bindItem.QUANTITY = bindItem.QUANTITY + item.QUANTITY;
                            isNotAdd = true;
                            findedOldItems.Add(bindItem);
                            break;
                        }
                    }
                    if (!isNotAdd) findItems.Add(item);
                }
            }

            List<INVOICE_OUT_ITEM> newItems;
            helper.AddItems(_invoiceOut.Items, findItems, out newItems);

            // The helper may leave `newItems` null, so only a filled list is merged into the grid
            // selection.
            if (newItems != null)
                findedOldItems.AddRange(newItems);

            ralraRexSearchPanel.RefreshGrid(gridGoods, findedOldItems);
            RefreshForm(DocumentChanged.ItemsAdded);

            return true;
        }

        /// <summary>
        /// Locks the document row under the table name "INVOICE_OUT". On a lock conflict the unlock
        /// dialog decides: Unlock forces the lock off and tries again; Cancel throws
        /// `OperationCanceledException`; any other choice returns false. The loop repeats as long
        /// as the user keeps choosing Unlock and locking still fails.
        /// </summary>
        bool TryLock(Guid rowGuid)
        {
            MetaBindableLock mbl = new MetaBindableLock("INVOICE_OUT", rowGuid);
            while (true)
            {
                try
                {
                    mbl.Lock();
                }
                catch (ralraRex.MetaData.LockException ex)
                {
                    ralraRex.CommonEx.Base.ObjectController.UnlockOption option = ralraRex.CommonEx.Base.ObjectController.UnlockForm.Show(ex);
                    if (option == ralraRex.CommonEx.Base.ObjectController.UnlockOption.Unlock)
                    {
                        Unlock(rowGuid);
                    }
                    else if (option == ralraRex.CommonEx.Base.ObjectController.UnlockOption.Cancel)
                    {
                        throw new OperationCanceledException();
                    }
                    else
                    {
                        return false;
                    }
                    continue;
                }
                break;
            }
            return true;
        }

        /// <summary>
        /// Uses the same table name and row guid as `TryLock`, so it releases that lock.
        /// </summary>
        public void Unlock(Guid rowGuid)
        {
            MetaBindableLock mbl = new MetaBindableLock("INVOICE_OUT", rowGuid);
            mbl.Unlock();
        }

        /// <summary>
        /// Cancels the picker on a read-only document; otherwise lists only price list types for
        /// the document's store.
        /// </summary>
        void priceListTypeSelect_BeforePluginShow(object sender, PriceListTypeSelectBeforePluginShowCancelEventArgs e)
        {
            if (!CanModifyDocument)
            {
                e.Cancel = true;
                return;
            }
            e.IdStore = _invoiceOut.ID_STORE;
        }

        /// <summary>
        /// Stores the chosen type and, when the document has no store yet, takes the price list's
        /// store. `DATE_PL` becomes the document date when a type is set and `DateTime.MinValue`
        /// when cleared; then every line is repriced.
        /// </summary>
        void priceListTypeSelect_ValueChanged(object sender, EventArgs e)
        {
            _invoiceOut.ID_PRICE_LIST_TYPE = priceListTypeSelect.Guid;
            RefreshForm(DocumentChanged.PriceListTypeChanged);
            if (_invoiceOut.ID_STORE == 0 && priceListTypeSelect.PriceListType != null)
            {
                _invoiceOut.ID_STORE = priceListTypeSelect.PriceListType.ID_STORE;
                RefreshForm(DocumentChanged.StoreChanged);
            }

            _invoiceOut.DATE_PL = _invoiceOut.ID_PRICE_LIST_TYPE != Guid.Empty ? _invoiceOut.DATE : DateTime.MinValue;
            GetPrice(_invoiceOut.Items);
            RefreshForm(DocumentChanged.ItemsChanged);
        }

        /// <summary>
        /// Later checks override earlier ones, giving the priority reserve document &gt; contract
        /// &gt; non-dynamic price list &gt; lot. A line with both a contract and a reserving
        /// document gets `Bill`; a dynamic price list counts as none.
        /// </summary>
        PriceSource GetPriceSource(INVOICE_OUT_ITEM item)
        {
            var priceSource = PriceSource.Lot;
            if (priceListTypeSelect.PriceListType != null && !priceListTypeSelect.PriceListType.IS_DYNAMIC)
            {
                priceSource = PriceSource.PriceList;
            }
            if (contractsSelect.Contract != null)
            {
                priceSource = PriceSource.Contract;
            }
            if (item.ID_DOCUMENT_RESERVED != Guid.Empty)
            {
                priceSource = PriceSource.Bill;
            }
            return priceSource;
        }

        void GetPrice(INVOICE_OUT_ITEM item)
        {
            var priceSource = GetPriceSource(item);
            GetPrice(item, priceSource);
        }

        /// <summary>
        /// Refreshes the line's lot and reserved fields first, so the chosen branch and its
        /// fallbacks read current `LOT_*`/`RESERVE_*` values, then copies the resulting sale price
        /// to `LOT_PRICE`.
        /// </summary>
        void GetPrice(INVOICE_OUT_ITEM item, PriceSource priceSource)
        {
            _invoiceOutBl.GetLotPrice(new List<INVOICE_OUT_ITEM>() { item });
            _invoiceOutBl.GetReservedPrice(new List<INVOICE_OUT_ITEM>() { item });
            switch (priceSource)
            {
                case PriceSource.Lot:
                    GetPriceLot(item);
                    break;
                case PriceSource.PriceList:
                    GetPricePriceList(item);
                    break;
                case PriceSource.Contract:
                    GetPriceContract(item);
                    break;
                case PriceSource.Bill:
                    GetPriceBill(item);
                    break;
            }
            item.LOT_PRICE = item.PRICE_SAL;
        }

        /// <summary>
        /// Takes the reserved VAT and price with zero markup; a line with no reserving document
        /// falls back to the contract price.
        /// </summary>
        void GetPriceBill(INVOICE_OUT_ITEM item)
        {
            if (item.ID_DOCUMENT_RESERVED != Guid.Empty)
            {
                item.VAT_SAL = item.RESERVE_VAT_SAL;
                item.PRICE_SAL = item.RESERVE_PRICE_SAL;
                item.ADPRICE_SAL = 0;
            }
            else
            {
                GetPriceContract(item);
            }
        }

        /// <summary>
        /// Uses the contract goods price only when an entry exists with a price above 0. The price
        /// is scaled by `NUMERATOR`/`DENOMINATOR` (100 with 1/10 gives 10), with lot VAT and zero
        /// markup; otherwise it falls back to the price list.
        /// </summary>
        void GetPriceContract(INVOICE_OUT_ITEM item)
        {
            ralraRex.Contracts.BusinessObjects.CONTRACTS_GOODS contactGoods;
            ralraRex.Contracts.Client.Contract.ContractsGoodsUtils.GetContractsGoods(contractsSelect.Contract, item, out contactGoods);
            if (contactGoods != null && contactGoods.PRICE > 0)
            {
                item.VAT_SAL = item.LOT_VAT_SAL;
                item.PRICE_SAL = contactGoods.PRICE * item.NUMERATOR / item.DENOMINATOR;
                item.ADPRICE_SAL = 0;
            }
            else
            {
                GetPricePriceList(item);
            }
        }

        /// <summary>
        /// Looks up the lot's price on `DATE_PL`; when no price is found, the lot's own prices are
        /// used, ending the fallback chain bill → contract → price list → lot.
        /// </summary>
        void GetPricePriceList(INVOICE_OUT_ITEM item)
        {
            ralraRex.PriceList.PriceListType.BusinessObjects.LotPrice lotPrice = priceListTypeSelect.LotPrice(item.ID_LOT_GLOBAL, _invoiceOut.DATE_PL);
            if (lotPrice != null)
            {
                item.ADPRICE_SAL = lotPrice.ADPRICE_SAL;
                item.VAT_SAL = lotPrice.VAT_SAL;
                item.PRICE_SAL = lotPrice.PRICE_SAL;
            }
            else
            {
                GetPriceLot(item);
            }
        }

        /// <summary>
        /// Copies the lot's sale price, VAT and markup onto the line.
        /// </summary>
        void GetPriceLot(INVOICE_OUT_ITEM item)
        {
            item.PRICE_SAL = item.LOT_PRICE_SAL;
            item.VAT_SAL = item.LOT_VAT_SAL;
            item.ADPRICE_SAL = item.LOT_ADPRICE_SAL;
        }

        /// <summary>
        /// Each line gets its own source, since only some lines may carry a reserving document.
        /// </summary>
        void GetPrice(List<INVOICE_OUT_ITEM> items)
        {
            foreach (INVOICE_OUT_ITEM item in items)
            {
                GetPrice(item);
            }
        }

        /// <summary>
        /// Copies the new date into the document and, when `needDuplicateBillDate` allows, into the
        /// document date and its control. `DATE_PL` follows the date only while a price list type
        /// is set.
        /// </summary>
        void dateInvoiceOut2_ValueChanged(object sender, EventArgs e)
        {
            _invoiceOut.DATE = dateInvoiceOut2.Value;
            if (needDuplicateBillDate())
            {
                _invoiceOut.DOC_DATE = _invoiceOut.DATE;
                dateDocNum.Value = _invoiceOut.DATE;
            }
            RefreshForm(DocumentChanged.DocDateChanged);
            //если ид прайса пусто то даты прайса не будет, иначе заполняем с расходной накладной
            _invoiceOut.DATE_PL = _invoiceOut.ID_PRICE_LIST_TYPE != Guid.Empty ? _invoiceOut.DATE : DateTime.MinValue;
            // Lines are repriced for a date change only when a price list type is set.
            if (_invoiceOut.ID_PRICE_LIST_TYPE != Guid.Empty)
            {
                GetPrice(_invoiceOut.Items);
                RefreshForm(DocumentChanged.ItemsChanged);
            }
        }

        /// <summary>
        /// Filters the contract picker by document date and type, consignee, payer and store;
        /// `GetDefaultContract` builds the same arguments.
        /// </summary>
        void contractsSelect_BeforePluginShow(object sender, ContractsBeforePluginShowCancelEventArgs e)
        {
            e.DocDate = _invoiceOut.DATE;
            e.DocumentType = ralraRex.Contracts.Client.ContractsDocumentType.INVOICE_OUT;
            e.IdConsignee = _invoiceOut.ID_CONTRACTOR_TO;
            e.IdPayer = _invoiceOut.ID_PAYER;
            e.IdStore = _invoiceOut.ID_STORE;
        }

        /// <summary>
        /// Stores the contract. A contract fills an empty payer and then an empty consignee, and
        /// sets the payment date when payment delay is used. The contract goods are then rebound
        /// and every line repriced, also when the contract was cleared.
        /// </summary>
        void contractsSelect_ValueChanged(object sender, EventArgs e)
        {
            _invoiceOut.ID_CONTRACTS_GLOBAL = contractsSelect.Guid;
            RefreshForm(DocumentChanged.ContractChanged);

            if (contractsSelect.Contract != null)
            {
                if (_invoiceOut.ID_PAYER == 0)
                {
                    _invoiceOut.ID_PAYER = contractsSelect.Contract.ID_CONTRACTOR;
                    RefreshForm(DocumentChanged.PayerChanged);
                    SetContractorToFromPayerIfNeeded();
                }
                if (_usePaymentDelay)
                {
                    // `TYPE_OF_DELAY` true counts calendar days (`DAYS_OF_DELAY` 10 gives today
                    // plus 10); false counts bank days, skipping the holidays and weekends read
                    // from the "HOLIDAYS_AND_WEEKENDS" option.
                    if (contractsSelect.Contract.TYPE_OF_DELAY)
                    {
                        datePayer.Value = DateTime.Today.AddDays(contractsSelect.Contract.DAYS_OF_DELAY);
                    }
                    else
                    {
                        var holidaysAndWeekends = CommonEx.SysOptions.HolidaysAndWeekendsConfiguration.Deserialize(CommonEx.SysOption.GetValue("HOLIDAYS_AND_WEEKENDS"));
                        _holidaysAndWeekends.AddRange(holidaysAndWeekends.Holidays);
                        _holidaysAndWeekends.AddRange(holidaysAndWeekends.Weekends);
                        // An empty holiday list uses the calculator's parameterless constructor.
                        var bankDaysCalculator = _holidaysAndWeekends.Count == 0 ? new ralraRex.MetaData.BankDaysCalculator() : new ralraRex.MetaData.BankDaysCalculator(_holidaysAndWeekends);
                        datePayer.Value = bankDaysCalculator.AddBankDays(DateTime.Today, contractsSelect.Contract.DAYS_OF_DELAY);
                    }
                }
            }
            BindContractGoods();
            GetPrice(_invoiceOut.Items);
            RefreshForm(DocumentChanged.ItemsChanged);
        }

        /// <summary>
        /// Stores the consignee. When the Gardelia branch sets the payer, the generic branch below
        /// is skipped because the payer is no longer 0.
        /// </summary>
        void textContractorTo_OnValueChanged(object sender, EventArgs e)
        {
            _invoiceOut.ID_CONTRACTOR_TO = textContractorTo.Id;
            RefreshForm(DocumentChanged.ContractorToChanged);
            // Если включён соответствующий режим, а потребитель - это наша компания, плательщиком автоматически ставится контрагент с кодом 1514
            if (isGardelia && _invoiceOut.ID_PAYER == 0 && storeContractor.Contractor != null && textContractorTo.Value.Row != null)
            {
                // Our company is matched to the consignee by comparing INN values; a consignee
                // with no INN string never matches.
                var ourContractor = _contractorBl.GetRow(storeContractor.Contractor.Id);
                var contractorToInn = textContractorTo.Value.Row["INN"] as string;
                if (contractorToInn != null && ourContractor.INN == contractorToInn)
                {
                    _invoiceOut.ID_PAYER = _contractorBl.GetContractorIdByCode(1514) ?? 0;
                    RefreshForm(DocumentChanged.PayerChanged);
                    ClearContractIfPayerDiffers();
                    SetDefaultContractIfNeeded();
                }
            }
            // Otherwise an empty payer defaults to the consignee, then the contract is checked
            // against the new payer.
            if (_invoiceOut.ID_PAYER == 0 && _invoiceOut.ID_CONTRACTOR_TO != 0)
            {
                _invoiceOut.ID_PAYER = _invoiceOut.ID_CONTRACTOR_TO;
                RefreshForm(DocumentChanged.PayerChanged);
                ClearContractIfPayerDiffers();
                SetDefaultContractIfNeeded();
            }
        }

        /// <summary>
        /// Shows a disabled text box with the control background and an enabled one with the window
        /// background.
        /// </summary>
        void textNumber_EnabledChanged(object sender, EventArgs e)
        {
            if (((TextBox)sender).Enabled)
            {
                ((TextBox)sender).BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                ((TextBox)sender).BackColor = System.Drawing.SystemColors.Control;
            }
        }

        /// <summary>
        /// The order matters: the consignee is filled first, then a contract of another contractor
        /// is cleared, and only then can a default contract for the new payer be chosen.
        /// </summary>
        void textPayer_ValueChanged(object sender, EventArgs e)
        {
            _invoiceOut.ID_PAYER = textPayer.Id;
            RefreshForm(DocumentChanged.PayerChanged);
            SetContractorToFromPayerIfNeeded();
            ClearContractIfPayerDiffers();
            SetDefaultContractIfNeeded();
        }

        /// <summary>
        /// Acts only when there is no contract and a payer is set, then rebinds contract goods and
        /// reprices all lines.
        /// </summary>
        void SetDefaultContractIfNeeded()
        {
            if (_invoiceOut.ID_CONTRACTS_GLOBAL == Guid.Empty && _invoiceOut.ID_PAYER != 0)
            {
                _invoiceOut.ID_CONTRACTS_GLOBAL = GetDefaultContract();
                RefreshForm(DocumentChanged.ContractChanged);
                BindContractGoods();
                GetPrice(_invoiceOut.Items);
                RefreshForm(DocumentChanged.ItemsChanged);
            }
        }

        /// <summary>
        /// Drops a contract whose contractor is not the payer and reprices, since its contract
        /// prices no longer apply.
        /// </summary>
        void ClearContractIfPayerDiffers()
        {
            if (contractsSelect.Contract != null && contractsSelect.Contract.ID_CONTRACTOR != _invoiceOut.ID_PAYER)
            {
                _invoiceOut.ID_CONTRACTS_GLOBAL = Guid.Empty;
                RefreshForm(DocumentChanged.ContractChanged);
                BindContractGoods();
                GetPrice(_invoiceOut.Items);
                RefreshForm(DocumentChanged.ItemsChanged);
            }
        }

        /// <summary>
        /// The consignee defaults to the payer only when it is empty.
        /// </summary>
        void SetContractorToFromPayerIfNeeded()
        {
            if (_invoiceOut.ID_CONTRACTOR_TO == 0 && _invoiceOut.ID_PAYER != 0)
            {
                _invoiceOut.ID_CONTRACTOR_TO = _invoiceOut.ID_PAYER;
                RefreshForm(DocumentChanged.ContractorToChanged);
            }
        }

        /// <summary>
        /// Uses the same filter the contract picker gets, so the default is one the user could have
        /// picked.
        /// </summary>
        Guid GetDefaultContract()
        {
            var args = new ContractsBeforePluginShowCancelEventArgs
            {
                DocDate = _invoiceOut.DATE,
                DocumentType = ralraRex.Contracts.Client.ContractsDocumentType.INVOICE_OUT,
                IdConsignee = _invoiceOut.ID_CONTRACTOR_TO,
                IdPayer = _invoiceOut.ID_PAYER,
                IdStore = _invoiceOut.ID_STORE
            };
            return contractsSelect.GetDefaultContract(args);
        }

        /// <summary>
        /// Offers requests of the consignee and excludes our own store contractor, using 0 when
        /// there is none.
        /// </summary>
        void ucRequest_RequestFilterNeeded(object sender, ralraRex.Request.Client.RequestFilterNeededEventArgs e)
        {
            var filter = new ralraRex.Request.Client.RequestFilter()
            {
                IdContractor = textContractorTo.Id,
                ExcludeContractor = storeContractor.Contractor == null ? 0 : storeContractor.Contractor.Id
            };
            e.Filter = filter;
        }

        /// <summary>
        /// A request fills an empty payer and runs the same cascade as a payer change. On an empty
        /// document with a store, the request's approved lots from that store are added with their
        /// quantities; the null event args mean no editor dialog and no barcode quantity handling.
        /// </summary>
        void ucRequest_ValueChanged(object sender, EventArgs e)
        {
            _invoiceOut.ID_REQUEST = ucRequest.Guid;
            RefreshForm(DocumentChanged.RequestChanged);
            if (ucRequest.Request != null && _invoiceOut.ID_PAYER == 0)
            {
                _invoiceOut.ID_PAYER = ucRequest.Request.ID_CONTRACTOR;
                RefreshForm(DocumentChanged.PayerChanged);
                SetContractorToFromPayerIfNeeded();
                ClearContractIfPayerDiffers();
                SetDefaultContractIfNeeded();
            }
            if (ucRequest.Request != null && _invoiceOut.Items.Count == 0 && _invoiceOut.ID_STORE > 0)
            {
                var concuredLots = ucRequest.ConcurLotsFromStore(_invoiceOut.ID_STORE);
                List<INVOICE_OUT_ITEM> concuredGoods = new List<INVOICE_OUT_ITEM>();
                foreach (var concurLot in concuredLots)
                {
                    var item = LoadItemFromLot(concurLot.IdLotGlobal);
                    item.QUANTITY = concurLot.Qty;
                    concuredGoods.Add(item);
                }
                AddItems(concuredGoods, null);
            }
        }

        /// <summary>
        /// Builds lines for every lot of the store contractor's store and adds them with null event
        /// args; each grid row is then selected and deselected, leaving none selected.
        /// </summary>
        void addItemsFromStock_Click(object sender, EventArgs e)
        {
            if (!CanModifyDocument)
            {
                return;
            }
            var idInvoiceOut = _invoiceOut == null ? Guid.Empty : _invoiceOut.ID_INVOICE_OUT_GLOBAL;
            List<INVOICE_OUT_ITEM> newGoods = _invoiceOutBl.GenerateInvoiceOutItemsByStore(storeContractor.Store.Id, idInvoiceOut);
            AddItems(newGoods, null);
            foreach (DataGridViewRow row in gridGoods.DataGridView.Rows)
            {
                row.Selected = true;
                row.Selected = false;
            }
        }

        /// <summary>
        /// Passes the contractor type and the document date to the payer picker's grid query.
        /// </summary>
        void textPayer_BeforePluginShow(object sender, CancelEventArgs e)
        {
            var ctrl = textPayer.PluginForm.Grid();
            ctrl.SetParameterValue("@ContractType", _contractorType);
            ctrl.SetParameterValue("@ContractDate", _invoiceOut.DATE);
        }

        /// <summary>
        /// When the option is on, shows one info message if any line's lot barcode was not printed;
        /// the scan stops at the first such line.
        /// </summary>
        public static void WarnNotPrintedBarCode(INVOICE_OUT obj)
        {
            if (ShowWarnIfBarCodeNotPrinted)
            {
                bool notPrinted = false;

                foreach (INVOICE_OUT_ITEM item in obj.Items)
                {
                    if (!item.IS_PRINTED_LOT)
                    {
                        notPrinted = true;
                        break;
                    }
                }

                if (notPrinted)
                {
                    Logger.ShowInfo("В документе есть партии по которым штрих-код не был напечатан");
                }
            }
        }

        /// <summary>
        /// Reads the store's lots from the TCD through a progress reader that loads them with
        /// `GetInvoiceOutLots`, then hands the data to `AddDataFromTcd`.
        /// </summary>
        void добавитьИзТСДToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tcdData = ralraRex.Client.Core.TCD.TCDProgressReader<ralraRex.Client.Core.TCD.TCD_LOT_DATA>.Init(_invoiceOutBl.GetInvoiceOutLots, _invoiceOut.ID_STORE, Guid.Empty);
            AddDataFromTcd(tcdData);
        }
    }
}
