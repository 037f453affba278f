/*
 * Wires the sales-invoice edit form to its base document and to operational requests. When a base
 * document is chosen, the handler copies header fields from the selected row, loads candidate
 * goods rows, drops rows failing the VAT-rate check, and adds the rest. For operational-request
 * bases it first regroups rows by lot against request links. The other handlers keep store, price
 * list type, contract bindings, reservations and request links in step as items are edited,
 * deleted or re-priced. Most changes are followed by RefreshForm with the matching DocumentChanged
 * flag so the form redraws.
 */
using ralraRex.MetaData.Extensions;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.Client;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Server;
using ralraRex.InvoiceOut.Helper;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TabOrder;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Server;
using ralraRex.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Interfaces;
using System.Text;
using ralraRex.InvoiceOut.Bill.New.Client;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Реализация представления редактирования РН
    /// </summary>
    public partial class InvoiceOutForm : Form, IObject, IKizView<INVOICE_OUT_ITEM>
    {
        #region Реализация операционных заявок
        /// <summary>
        /// Удаление связей ро.и. с док-в при изменении количества РО.и. 
        /// </summary>
        /// <param name="item"></param>
        private void RequestOperationalRemoveByChangeQuantity(INVOICE_OUT_ITEM item)
        {
            // Links are taken in ascending request number, so lower-numbered requests keep their
            // quantity first when the item quantity shrinks. Links without a loaded request are
            // skipped here and neither capped nor zeroed.
            var ros = item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT
                .Where(di => di.Value.REQUEST_OPERATIONAL != null)/* доп. проверка, обязательно должен быть экземпляр РО */
                .OrderBy(di => di.Value.REQUEST_OPERATIONAL.NUMBER);

            // qroi is what remains of the item quantity to share out. Example: quantity 5, links
            // 3, 4, 2: the first keeps 3 (qroi 2), the second is cut to 2 (qroi 0), the third is
            // set to 0.
            var qroi = item.QUANTITY;
            foreach (var ro in ros)
            {
                if (qroi <= 0)
                {
                    ro.Value.QUANTITY = 0;
                    continue;
                }

                // A link is only lowered, never raised, so links never hold more in total than the
                // item quantity.
                if (qroi - ro.Value.QUANTITY < 0)
                    ro.Value.QUANTITY = qroi;
                
                qroi -= ro.Value.QUANTITY;
            }

            {
                // The lazy query reads the dictionary itself, so it is turned into a list before
                // Clear; enumerating it after Clear would yield nothing.
                var rosGreaterThanZero = item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Select(ro => ro.Value);
                if (rosGreaterThanZero.Any())
                {
                    var listRosGreatThanZero = rosGreaterThanZero.ToList();
                    // Links cut to zero above are dropped; the survivors are re-added keyed by
                    // their request id.
                    listRosGreatThanZero.RemoveAll(ro => ro.QUANTITY == 0);

                    item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Clear();

                    listRosGreatThanZero.ForEach(ro =>
                    {
                        item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Add(ro.ID_REQUEST_OPERATIONAL_GLOBAL, ro);
                    });
                }
            }
        }

        private void txtDocumentBase_ValueChanged(object sender, ralraRex.CommonEx.Controls.BaseDocumentSelectValuesChangedEventArgs e)
        {
            // The flag tells the args whether the document has no items yet, which affects which
            // selected value counts as the effective base document.
            DataRowItem value = e.CalculateEffectiveBaseDocumentValue(_invoiceOut.Items.Count == 0);

            _invoiceOut.BASE_DOCUMENT_NAME = value == null ? string.Empty : value.Text;
            _invoiceOut.ID_DOC_BASE_GLOBAL = value == null ? Guid.Empty : value.Guid;
            // The table id stays 0 when nothing or no document type is selected.
            _invoiceOut.ID_TABLE_DATA_BASE = value == null || e.SelectedDocumentType == null ? 0 : e.SelectedDocumentType.GetIdTableData();

            RefreshForm(DocumentChanged.BaseDocChanged);

            // Without a document type there is no base, so every item loses its request links and
            // nothing is loaded.
            if (e.SelectedDocumentType == null)
            {
                RequestOperational2DocumentClear();
                return;
            }

            // For a single outgoing-invoice base, consignee, payer, contract and price list type
            // are copied from that row, with a refresh after each so dependent controls follow.
            if (!string.IsNullOrEmpty(_invoiceOut.BASE_DOCUMENT_NAME) && e.SelectedDocuments.Count == 1 && e.SelectedDocumentType.Type == BaseDocumentType.INVOICE_OUT)
            {
                _invoiceOut.ID_CONTRACTOR_TO = Utils.GetLong(e.SelectedDocuments[0], "ID_CONSIGNEE");
                RefreshForm(DocumentChanged.ContractorToChanged);

                _invoiceOut.ID_PAYER = Utils.GetLong(e.SelectedDocuments[0], "ID_CONTRACTOR");
                RefreshForm(DocumentChanged.PayerChanged);

                _invoiceOut.ID_CONTRACTS_GLOBAL = Utils.GetGuid(e.SelectedDocuments[0], "ID_CONTRACTS_GLOBAL");
                RefreshForm(DocumentChanged.ContractChanged);

                _invoiceOut.ID_PRICE_LIST_TYPE = Utils.GetGuid(e.SelectedDocuments[0], "ID_PRICE_LIST_TYPE");
                RefreshForm(DocumentChanged.PriceListTypeChanged);
            }

            // For a single order base, the recipient becomes both consignee and payer.
            if (!string.IsNullOrEmpty(_invoiceOut.BASE_DOCUMENT_NAME) && e.SelectedDocuments.Count == 1 && e.SelectedDocumentType.Type == BaseDocumentType.ORDER)
            {
                _invoiceOut.ID_CONTRACTOR_TO = Utils.GetLong(e.SelectedDocuments[0], "ID_CONTRACTOR_RECIPIENT");
                RefreshForm(DocumentChanged.ContractorToChanged);

                _invoiceOut.ID_PAYER = Utils.GetLong(e.SelectedDocuments[0], "ID_CONTRACTOR_RECIPIENT");
                RefreshForm(DocumentChanged.PayerChanged);
            }

            // LoadItems filters by ID_STORE and ID_CONTRACTOR_TO, so the contractor set just above
            // is already in effect, while the store is still the one chosen before this selection.
            List<INVOICE_OUT_ITEM> items = LoadItems(e);

            // Проверка: 18% в 20%
            if (DateTime.Now >= new DateTime(2019, 1, 1))
            {
                // Items are checked against the current date; those that fail are kept out of the
                // document and their goods names are gathered for one warning.
                Vat18To20Validator vat18To20Validator = new Vat18To20Validator();
                StringBuilder str = new StringBuilder();

                List<INVOICE_OUT_ITEM> validItems = new List<INVOICE_OUT_ITEM>();

                foreach (var item in items)
                {
                    if (vat18To20Validator.Validate(item, DateTime.Now))
                        validItems.Add(item);
                    else
                        str.Append(string.Format(" {0},", item.GOODS_NAME));
                }

                if (!string.IsNullOrEmpty(str.ToString()))
                {
                    // The trailing comma left by the last appended name is trimmed before the
                    // message is shown.
                    var msg = "Товар(ы)" + str.ToString().TrimEnd(',') + " в документ не добавлен(ы) по причине некорректной ставки НДС. Добавьте позицию вручную, предварительно проверив ставку.";
                    MessageBox.Show(this, msg, @"Внимание!", MessageBoxButtons.OK);

                    items = validItems;
                }
            }
            // Проверка: 18% в 20%

            bool isClean = _invoiceOut.Items.Count == 0;
            // isClean is read before AddItems, so it reflects whether the document was empty
            // before this selection; only then is the store taken from the first loaded row.
            if (isClean && items.Count > 0)
            {
                _invoiceOut.ID_STORE = items[0].ID_STORE;
                RefreshForm(DocumentChanged.StoreChanged);

                // A new store can make the chosen price list type belong to another store, so it
                // is checked right after.
                ClearPriceListTypeIfStoreDirrefs();
            }

            {
                List<REQUEST_OPERATIONAL> reqOperList = new List<REQUEST_OPERATIONAL>();

                IEnumerable<REQUEST_OPERATIONAL_LOT> reqOperOrigLots = null; 
                {
                    IEnumerable<REQUEST_OPERATIONAL_LOT> reqOperLots = null;
                    bool allReqOperHaveEqContractorsAndContracts = false;
                    {
                        if (e.SelectedDocumentType.Type == BaseDocumentType.REQUEST_OPERATIONAL_DOCUMENT)
                        {
                            //загружаем выбранные заявки
                            var reqOperIDs = new List<Guid>();
                            foreach (DataRow row in e.SelectedDocuments)
                            {
                                // Rows the document type cannot parse, or that parse to null, are
                                // skipped.
                                if (e.SelectedDocumentType.ParseRow(row, out DataRowItem data))
                                {
                                    if (data != null) reqOperIDs.Add(data.Guid);
                                }
                            }
                            reqOperList = new REQUEST_OPERATIONAL_BL().Load(reqOperIDs);

                            //проверка на соответствующие контрагент->контракт (равенство)
                            allReqOperHaveEqContractorsAndContracts = _context.CheckInvoiceOutByRequestOperationalEquals(reqOperList);

                            // Request lots are merged only when all selected requests share the
                            // same contractors and contracts; otherwise rows are added as loaded.
                            if (allReqOperHaveEqContractorsAndContracts)
                            {
                                //загружаем весь перечень операционных заявок, который был в выбранных ранее заявках
                                // и оставляем только незакрытые позиции
                                reqOperLots = new REQUEST_OPERATIONAL_BL().LoadListLots(reqOperIDs, storeContractor.Store.Id, _invoiceOut.ID_INVOICE_OUT_GLOBAL);
                                // A lot stays open while performed plus taken quantity is below
                                // the requested one; e.g. requested 10, performed 6, taken 3
                                // stays, performed 7 and taken 3 drops.
                                reqOperOrigLots = reqOperLots.Where(x => x.Q_PERF + x.Q_TAKE < x.Q_REQ);

                                items = AddItemsByRequestOperational(items, reqOperList, reqOperLots);
                            }
                        }

                        // When adding fails, the base document control is cleared with this
                        // handler detached, so the Clear does not run this handler again.
                        if (!AddItems(items, null))
                        {
                            txtDocumentBase.ValueChanged -= txtDocumentBase_ValueChanged;
                            txtDocumentBase.Clear();
                            txtDocumentBase.ValueChanged += txtDocumentBase_ValueChanged;
                        }

                        #region Задание договора операционной заявки
                        {
                            if (e.SelectedDocumentType.Type == BaseDocumentType.REQUEST_OPERATIONAL_DOCUMENT)
                            {
                                // The contract is taken from the first request only when the
                                // stricter check on requests and open lots also passes.
                                if (allReqOperHaveEqContractorsAndContracts && reqOperList != null && reqOperList.Any() && _context.CheckInvoiceOutByRequestOperational(reqOperList, reqOperOrigLots))
                                {
                                    // проверка на соответствующие контрагент->контракт (условие сохранения КД в договор РН)
                                    // задание контракта РО для РН
                                    var reqOper = reqOperList.First();
                                    // Assigning a different contract leaves goods binding to the
                                    // selector's change path; when the contract is already set,
                                    // goods are bound here directly.
                                    if (contractsSelect.Guid != reqOper.ID_CONTRACTS_GLOBAL)
                                        contractsSelect.Guid = reqOper.ID_CONTRACTS_GLOBAL;
                                    else
                                        BindContractGoods();
                                }
                            }
                        }
                        #endregion


                        // Reservations are updated for the document after items have been added.
                        _reserve.AfterSave(_invoiceOut, _editModeInit);
                    }
                }
            }
        }
        #endregion

        #region Реализация операционных заявок
        /// <summary>
        /// Groups incoming rows by lot and merges them with items already in the document. A lot
        /// already present reuses the existing item and its link dictionary, and that item is
        /// changed in place without being returned again.
        /// </summary>
        private List<INVOICE_OUT_ITEM> AddItemsByRequestOperational(List<INVOICE_OUT_ITEM> items, List<REQUEST_OPERATIONAL> reqOperList, IEnumerable<REQUEST_OPERATIONAL_LOT> reqOperOrigLots)
        {
            var newItems = new List<INVOICE_OUT_ITEM>();
            var groupByLotItems = items.GroupBy(i => i.ID_LOT_GLOBAL);
           
            // The flag is reset per group and marks whether the group maps onto an existing
            // document item.
            var invoiceOutItem = false;
            foreach (var g in groupByLotItems)
            {
                INVOICE_OUT_ITEM item;
                Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> ro2di;
                {
                    item = _invoiceOut.Items.Find(i => i.ID_LOT_GLOBAL == g.Key);
                    ro2di = new Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM>();

                    var document = g.First();

                    {
                        invoiceOutItem = false;
                        // A lot not yet in the document takes the group's first row as its item
                        // and starts with an empty link dictionary.
                        if (item == null)
                            item = document;
                        else
                        {
                            ro2di = item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT;
                            invoiceOutItem = true;
                        }
                    }

                    g.Foreach(i =>
                    {
                    });
                   
                    // Per-item request ids are cleared; request ties are then carried only by the
                    // link dictionary, and the quantity is recomputed as the sum of its link
                    // quantities.
                    item.ID_REQUEST_OPERATIONAL_GLOBAL = Guid.Empty;
                    item.ID_REQUEST_OPERATIONAL_ITEM_GLOBAL = Guid.Empty;
                    item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT = ro2di;
                    item.QUANTITY = ro2di.Sum(di => di.Value.QUANTITY);               
                }

                if (!invoiceOutItem)
                    newItems.Add(item);
            }

            // If every group matched an existing item, the original list is returned; otherwise
            // only the new lot items are.
            if ((newItems.Any()))
                items = newItems;

            return items;
        }
        /// <summary>
        /// сброс заявок Товаров РН, все становятся не заявочными
        /// </summary>
        private void RequestOperational2DocumentClear()
        {
            // Both the request id and all links are cleared on every item in the document.
            _invoiceOut.Items.ForEach(io =>
            {
                io.ID_REQUEST_OPERATIONAL_GLOBAL = Guid.Empty;
                io.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT.Clear();
            });
        }
        /// <summary>
        /// задание пар ЗаявкаОператива<->ОтусмотрТовара
        /// </summary>
        private void AddOrUpdateRequestOperational2DocumentItem(Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> ro2di, INVOICE_OUT_ITEM item, Guid ID_INVOICE_OUT_ITEM_GLOBAL, REQUEST_OPERATIONAL_LOT reqOperLot, REQUEST_OPERATIONAL reqOper)
        {
            // Links are keyed by request id, so an item holds at most one link per request; a
            // repeat call overwrites that link.
            if (!ro2di.ContainsKey(item.ID_REQUEST_OPERATIONAL_GLOBAL))
            {
                // A new link ties the request to this document and item row, tagged with the
                // outgoing-invoice goods table, and takes the item's current quantity.
                ro2di.Add(item.ID_REQUEST_OPERATIONAL_GLOBAL, new REQUEST_OPERATIONAL_2_DOCUMENT_ITEM(){
                    ID_REQUEST_OPERATIONAL_GLOBAL = item.ID_REQUEST_OPERATIONAL_GLOBAL,
                    ID_REQUEST_OPERATIONAL_ITEM_GLOBAL = item.ID_REQUEST_OPERATIONAL_ITEM_GLOBAL,
                    ID_DOCUMENT_GLOBAL = item.ID_INVOICE_OUT_GLOBAL,
                    ID_DOCUMENT_ITEM_GLOBAL = ID_INVOICE_OUT_ITEM_GLOBAL,
                    ID_TABLE_DATA = (long)eTableDataGlobal.UTM_INVOICE_OUT_GOODS,
                    QUANTITY = item.QUANTITY,
                    REQUEST_OPERATIONAL_LOT = reqOperLot,
                    REQUEST_OPERATIONAL = reqOper});
            }
            else
            {
                var val = ro2di[item.ID_REQUEST_OPERATIONAL_GLOBAL];
                val.ID_REQUEST_OPERATIONAL_GLOBAL = item.ID_REQUEST_OPERATIONAL_GLOBAL;
                val.ID_REQUEST_OPERATIONAL_ITEM_GLOBAL = item.ID_REQUEST_OPERATIONAL_ITEM_GLOBAL;                
                val.ID_DOCUMENT_GLOBAL = item.ID_INVOICE_OUT_GLOBAL;
                val.ID_DOCUMENT_ITEM_GLOBAL = ID_INVOICE_OUT_ITEM_GLOBAL;
                val.ID_TABLE_DATA = (long)eTableDataGlobal.UTM_INVOICE_OUT_GOODS;
                val.QUANTITY = item.QUANTITY;
                // On update, a null lot or request keeps the one already stored instead of erasing
                // it.
                if (reqOperLot != null)
                    val.REQUEST_OPERATIONAL_LOT = reqOperLot;

                if (reqOper != null)
                    val.REQUEST_OPERATIONAL = reqOper;
            }
        }
        /// <summary>
        /// задание пар ЗаявкаОператива<->ОтусмотрТовара
        /// </summary>
        private void AddRequestOperational2DocumentItem(REQUEST_OPERATIONAL_2_DOCUMENT_ITEM item, Dictionary<Guid, REQUEST_OPERATIONAL_2_DOCUMENT_ITEM> ro2di)
        {
            // An existing link for the same request wins; the incoming one is ignored, not merged.
            if (!ro2di.ContainsKey(item.ID_REQUEST_OPERATIONAL_GLOBAL))
            {
                ro2di.Add(item.ID_REQUEST_OPERATIONAL_GLOBAL, item);
            }
        }
        #endregion
        /// <summary>
        /// Each parsed selected row is expanded into goods rows for the current invoice, base
        /// document, store and consignee; unparsed rows add nothing.
        /// </summary>
        private List<INVOICE_OUT_ITEM> LoadItems(ralraRex.CommonEx.Controls.BaseDocumentSelectValuesChangedEventArgs e)
        {
            var items = new List<INVOICE_OUT_ITEM>();

            foreach (DataRow row in e.SelectedDocuments)
            {
                DataRowItem data;
                if (e.SelectedDocumentType.ParseRow(row, out data))
                {
                    var invoiceOutItems = _invoiceOutItemBl.ListByDocBase(_invoiceOut.ID_INVOICE_OUT_GLOBAL, data.Guid, _invoiceOut.ID_STORE, _invoiceOut.ID_CONTRACTOR_TO);
                    items.AddRange(invoiceOutItems);
                }
            }

            return items;
        }

        /// <summary>
        /// Binds the item's goods to the selected contract unless the lookup reports them already
        /// found.
        /// </summary>
        private bool BindContractGoods(INVOICE_OUT_ITEM item)
        {
            var isBind = Contracts.Client.ContractsGoods.ContractsGoodsBind.IsBind(contractsSelect.Contract, item);
            if ((isBind != Contract.ContractGoodsSearchResult.Found))
                Contracts.Client.ContractsGoods.ContractsGoodsBind.Bind(contractsSelect.Contract, item);

            return true;
        }

        /// <summary>
        /// Runs the binding for every item in the document against the currently selected contract.
        /// </summary>
        private void BindContractGoods()
        {
            foreach (var item in _invoiceOut.Items)
            {
                BindContractGoods(item);
            }
        }

        private void storeContractor_ValueChanged(object sender, EventArgs e)
        {
            // Store id 0 stands for no selected store.
            _invoiceOut.ID_STORE = storeContractor.Store != null ? storeContractor.Store.Id : 0;
            RefreshForm(DocumentChanged.StoreChanged);

            ClearPriceListTypeIfStoreDirrefs();
        }

        /// <summary>
        /// Keeps the price list type consistent with the store: if a type is chosen and its store
        /// differs, it is cleared along with its date, and all item prices are fetched again.
        /// </summary>
        private void ClearPriceListTypeIfStoreDirrefs()
        {
            // Nothing happens when no price list type is selected or it belongs to the current
            // store.
            if (priceListTypeSelect.PriceListType == null || priceListTypeSelect.PriceListType.ID_STORE == _invoiceOut.ID_STORE)
                return;

            _invoiceOut.ID_PRICE_LIST_TYPE = Guid.Empty;
            RefreshForm(DocumentChanged.PriceListTypeChanged);

            _invoiceOut.DATE_PL = DateTime.MinValue;

            GetPrice(_invoiceOut.Items);
            RefreshForm(DocumentChanged.ItemsChanged);
        }

        /// <summary>
        /// Used once the last item is removed, so an empty document shows no base document.
        /// </summary>
        private void ClearDocumentBase()
        {
            _invoiceOut.BASE_DOCUMENT_NAME = string.Empty;
            RefreshForm(ralraRex.InvoiceOut.InvoiceOutForm.DocumentChanged.BaseDocChanged);
        }

        private void InvoiceOutForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveHighlighting();
        }

        /// <summary>
        /// The add-from-stock menu entry is enabled only when the user holds the given privilege
        /// and a store with a positive id is chosen.
        /// </summary>
        private void btnAction_Click(object sender, EventArgs e)
        {
            string id_f_role_security = "f93b1c1f-7771-429e-8973-dc9e58b17b43";
            string privilegeIdsStr = "6eba32bb-cf04-4c8f-a2f0-d2bf876d3188";

            bool visibleAddFromWarnhouse = SecurityContextEx.Context.TryPermission(id_f_role_security, "0", privilegeIdsStr);
            addItemsFromStock.Enabled = visibleAddFromWarnhouse && storeContractor.Store != null && storeContractor.Store.Id > 0;

            // The menu opens at the mouse pointer, growing upward and to the right.
            actionStrip.Show(Cursor.Position, ToolStripDropDownDirection.AboveRight);
        }

        private void textDiscount_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter is swallowed and focus moves forward through tab-stop controls, including
            // nested ones, wrapping after the last.
            if (e.KeyData == Keys.Return)
            {
                e.SuppressKeyPress = true;
                SelectNextControl((Control)sender, true, true, true, true);
            }
        }

        private void DeleteItem()
        {
            // If the marking-code selection step declines, nothing is deleted.
            if (!GTINUtilsEx.TrySelectKiz(Kz.UI, gridGoods))
                return;

            // Bound items are copied out first because the deletion below changes the grid's
            // selected rows.
            var gridItems = new List<INVOICE_OUT_ITEM>();
            foreach (DataGridViewRow r in gridGoods.DataGridView.SelectedRows)
                gridItems.Add((INVOICE_OUT_ITEM)r.DataBoundItem);

            foreach (var item in gridItems)
            {
                // Each item's reservation is released and its lot entry removed from _dict before
                // the rows themselves are deleted.
                _reserve.DelReserve(_invoiceOut, new List<IReserveDocItem>() { item });
                _dict.Remove(item.ID_LOT_GLOBAL);
            }

            GTINUtilsEx.DeleteSelected<INVOICE_OUT_ITEM>(Kz.UI, gridGoods, _invoiceOut.Items, null);

            RefreshForm(DocumentChanged.ItemsRemoved);

            if (_invoiceOut.Items.Count == 0)
                ClearDocumentBase();
        }

        private void DeleteItem(INVOICE_OUT_ITEM item)
        {
            List<INVOICE_OUT_ITEM> items = new List<INVOICE_OUT_ITEM>();
            items.Add(item);

            // The reservation is released before the item leaves the list.
            _reserve.DelReserve(_invoiceOut, new List<IReserveDocItem>() { item });

            _invoiceOut.Items.Remove(item);
            RefreshForm(DocumentChanged.ItemsRemoved);

            if (_invoiceOut.Items.Count == 0)
                ClearDocumentBase();
        }

        private bool EditItem(INVOICE_OUT_ITEM item, INVOICE_OUT_ITEM newItem, EEditMode editMode)
        {
            using (var form = new InvoiceOutItemFormNew())
            {
                // Remaining stock and totals are refreshed before the dialog opens so it starts
                // from current figures; the callback lets the dialog refresh availability while
                // editing.
                item.REMAINS = _reserve.UpdReserve(_invoiceOut, item);

                RecalcInvoiceOutItem(item, item.VAT_DISCOUNT);

                form.InitForm(_invoiceOut, item, newItem, editMode, CanModifyDocument, GetPrice, this,
                    (IReserveDocItem i) => { i.ACCESSIBLE = _reserve.UpdReserve(_invoiceOut, i); });

                // On cancel the item keeps the refreshed figures, but nothing from the dialog is
                // applied.
                if (form.ShowDialog() != DialogResult.OK)
                    return false;

                form.Item.REMAINS = _reserve.UpdReserve(_invoiceOut, form.Item);
             
                RecalcInvoiceOutItem(form.Item, form.Item.VAT_DISCOUNT); 
              
                // The request links are handed to the edited copy before CopyTo and set on item
                // again afterwards, so the item keeps the links it had before editing.
                form.Item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT = item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT;
                form.Item.CopyTo(item);
                item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT = form.Item.REQUEST_OPERATIONAL_2_DOCUMENT_ITEM_DICT;

            }

            return true;
        }
    }
}
