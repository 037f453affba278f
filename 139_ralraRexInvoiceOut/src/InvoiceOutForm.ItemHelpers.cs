/*
 * Imports goods into a sales (outgoing) invoice from device data files, highlights lines whose
 * best-before date is close, checks protect codes, and fills the claim controls from the document.
 * A data file becomes XML documents, then lot rows for the store, then invoice items built from
 * store remains, which are added to `_invoiceOut.Items` after the user confirms. The highlight
 * style for each mnemocode lives in the shared `_highlightItems` dictionary, which the load, save,
 * checkbox and settings handlers all read or write. The nested classes connect the form to the
 * generic add-items and change-monitoring frameworks by calling back into its private methods.
 */
namespace ralraRex.InvoiceOut
{
    using ralraRex.ClaimType.BusinessLogic;
    using ralraRex.ClaimType.BusinessObjects;
    using ralraRex.Client.Core;
    using ralraRex.Client.Core.Controls;
    using ralraRex.Client.Core.TCD;
    using ralraRex.Client.Core.TCD_Gardelia;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Controls;
    using ralraRex.CommonEx.DocumentReserve;
    using ralraRex.Kiz.Presentations.BasePresentations;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.MetaGe;
    using ralraRex.MetaData.Interfaces;
    using ralraRex.MetaData.Server;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Форма Расходной накладной
    /// </summary>
    public partial class InvoiceOutForm : Form, IObject, IKizView<INVOICE_OUT_ITEM>
    {
        // добавление товара из файла данных
        private void AddFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // обработка файла на управляющем ПК
            FileWrapper tcdWrapper = new FileWrapper { IdStore = _invoiceOut.ID_STORE };
            XmlDocument errDoc;
            // The error document is logged and shown before the null check, so the user sees the
            // rejected records even when no usable data comes back.
            List<XmlDocument> list = tcdWrapper.GetXmlData(out errDoc);
            // некорректные
            TCDErrorLogger.WriteAndShowErrorLog(errDoc);
            // A null list means there is nothing to import, and the invoice is left untouched.
            if (list == null)
            {
                return;
            }

            // Maps the rows of each returned DataTable to TCD_LOT_DATA objects.
            SqlLoader<TCD_LOT_DATA> loader = new SqlLoader<TCD_LOT_DATA>();
            List<TCD_LOT_DATA> dataList = new List<TCD_LOT_DATA>();
            foreach (XmlDocument xmlDoc in list)
            {
                // Each XML document is resolved on its own against the invoice's store, with
                // Guid.Empty as the last argument.
                DataTable table = _invoiceOutBl.GetInvoiceOutLots(xmlDoc, _invoiceOut.ID_STORE, Guid.Empty);
                List<TCD_LOT_DATA> subDataList = loader.GetList(table);

                dataList.AddRange(subDataList);
            }
            // Rows from every file are combined so the user reviews them all in one dialog.
            AddDataFromTcd(dataList);
        }

        /// <summary>
        /// Shows the lot list for confirmation and builds invoice items from store remains. If the
        /// invoice already has lines, it asks whether to replace them or append, then adds the
        /// items and refreshes the form.
        /// </summary>
        private void AddDataFromTcd(List<TCD_LOT_DATA> list)
        {
            using (FrmSetLots frmSetLots = new FrmSetLots
                                           {
                                               DataList = list
                                           })
            {
                // Any result other than OK cancels the import before any item is built.
                if (frmSetLots.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            List<INVOICE_OUT_ITEM> newItems = _invoiceOutItemBl.RemainsByStoreAndTCDData(_invoiceOut.ID_INVOICE_OUT_GLOBAL, _invoiceOut.ID_STORE, Guid.Empty, list);

            // Defaults to OK, so an empty invoice skips the question and the new items are simply
            // appended.
            DialogResult res = DialogResult.OK;
            if (_invoiceOut.Items.Count > 0)
            {
                using (FrmTCDQuestion frmTCDQuestion = new FrmTCDQuestion())
                {
                    res = frmTCDQuestion.ShowDialog();
                }
            }

            // None or Cancel from the question discards the new items and leaves the invoice
            // unchanged.
            if (res == DialogResult.None || res == DialogResult.Cancel)
            {
                return;
            }

            // Abort means replace. Reserves for the current lines are released while they are
            // still in the list, then the list is cleared and the grid refreshed, and only then
            // are the new items added.
            if (res == DialogResult.Abort)
            {
                _reserve.DelReserve(_invoiceOut, _invoiceOut.Items.ConvertAll(x => (IReserveDocItem)x));
                _invoiceOut.Items.Clear();
                RefreshForm(DocumentChanged.ItemsRemoved);
            }
            AddItemsFromPda(newItems, null);

            RefreshForm(DocumentChanged.ItemsAdded);
            ClearDocumentBase();

        }

        #region Подсветка просроченных позиций

        /// <summary>
        /// The settings editor is enabled only when the document can be modified. Checking the box
        /// loads the stored "BestBefore3Month" style, or an empty style if none is stored.
        /// Unchecking clears the current style and disables the editor either way. Refreshing the
        /// grid reruns the per-cell styling.
        /// </summary>
        private void OnHLCheckedChanged(object sender, EventArgs e)
        {
            bool edit = CanModifyDocument;
            tisHLSettings.Enabled = edit;

            if (chkHLBestBefore3Month.Checked)
            {
                _currentHighlightTextItem = _highlightItems.ContainsKey("BestBefore3Month") ? _highlightItems["BestBefore3Month"] : TextItem.Empty;
                tisHLSettings.Init(_currentHighlightTextItem);
            }
            else
            {
                _currentHighlightTextItem = TextItem.Empty;
                tisHLSettings.Init(_currentHighlightTextItem);
                tisHLSettings.Enabled = false;
            }

            gridGoods.DataGridView.Refresh();
        }

        /// <summary>
        /// Highlights a line when its best-before date falls on or before today plus three months,
        /// so already expired lines are included. Both sides are compared as dates, so time of day
        /// is ignored. AddMonths clamps to the last day of the target month, so the 31st plus three
        /// months can land on the 30th. DateTime.MinValue means no date and is never highlighted.
        /// </summary>
        private void ModifyCellStyle(INVOICE_OUT_ITEM item, DataGridViewCellStyle style)
        {
            if (chkHLBestBefore3Month.Checked)
            {
                DateTime dd = DateTime.Now;
                DateTime dtnow = dd.Date;
                if (dtnow.AddMonths(3) >= item.BEST_BEFORE.Date && item.BEST_BEFORE != DateTime.MinValue)
                {
                    _currentHighlightTextItem.Apply(style);
                }
            }
        }

        /// <summary>
        /// The editor's style always becomes the current one, but it is stored in the dictionary
        /// only while the checkbox is on. The key is created first, so the following assignment
        /// cannot fail.
        /// </summary>
        private void tisHLSettings_SettingsChanged(object sender, EventArgs e)
        {
            _currentHighlightTextItem = tisHLSettings.Item;
            if (chkHLBestBefore3Month.Checked)
            {
                if (!_highlightItems.ContainsKey("BestBefore3Month"))
                {
                    _highlightItems.Add("BestBefore3Month", TextItem.Empty);
                }
                _highlightItems["BestBefore3Month"] = _currentHighlightTextItem;
            }
            gridGoods.DataGridView.Refresh();
        }

        /// <summary>
        /// Reads the XML string stored under "InvoiceOutForm$Highlight", the same shape
        /// SaveHighlighting writes. Each /Xml/Highlight node gives a mnemocode and its
        /// TextItemSettings, and /Xml/Checked names a checkbox. Malformed stored XML, or a
        /// mnemocode already in the dictionary (Dictionary.Add throws on duplicates), raises an
        /// exception. The catch absorbs it, so the rest of the loading, including the checkbox
        /// restore, is skipped.
        /// </summary>
        private void LoadHighlighting()
        {
            string sXML = Utils.RegistryLoad("InvoiceOutForm$Highlight", null);

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(sXML);
                XmlNodeList highlights = doc.SelectNodes("/Xml/Highlight");

                foreach (XmlNode highlight in highlights)
                {
                    string mnemocode = Utils.GetString(highlight, "Mnemocode");

                    XmlNode tis = highlight.SelectSingleNode("TextItemSettings");
                    TextItem textItemInfo = TextItem.Deserialize(tis);

                    _highlightItems.Add(mnemocode, textItemInfo);
                }

                #region Запоминаем состояние чекбокса
                XmlNode root = doc.SelectSingleNode("/Xml");
                {
                    string checkControlName = Utils.GetString(root, "Checked");
                    if (!string.IsNullOrEmpty(checkControlName))
                    {
                        // The checkbox is found by name, searching child controls recursively. It
                        // is ticked only if it exists, is a CheckBox and is enabled.
                        Control[] ctls = Controls.Find(checkControlName, true);
                        if (ctls != null && ctls.Length > 0 && ctls[0] is CheckBox && ctls[0].Enabled)
                        {
                            ((CheckBox)ctls[0]).Checked = true;
                        }
                    }
                }
                #endregion
            }
            catch
            {
                ;
            }
            gridGoods.DataGridView.Refresh();
        }

        /// <summary>
        /// Returns without writing when the document cannot be modified, so opening a read-only
        /// invoice leaves the stored settings as they were.
        /// </summary>
        private void SaveHighlighting()
        {
            bool edit = CanModifyDocument;
            if (!edit)
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "Xml");

            #region Запоминаем состояние чекбоксов
            if (chkHLBestBefore3Month.Checked)
            {
                // Stores the control's name, which LoadHighlighting passes to Controls.Find to
                // locate it again.
                Utils.AddNode(root, "Checked", nameof(chkHLBestBefore3Month));
            }
            #endregion

            foreach (KeyValuePair<string, TextItem> kvp in _highlightItems)
            {
                XmlNode highlightNode = Utils.AddNode(root, "Highlight");
                Utils.AddNode(highlightNode, "Mnemocode", kvp.Key);
                XmlNode tisNode = Utils.AddNode(highlightNode, "TextItemSettings");
                kvp.Value.Serialize(tisNode);
            }

            Utils.RegistrySave("InvoiceOutForm$Highlight", doc.InnerXml);
        }
        #endregion

        /// <summary>
        /// Loops over a copy so that items can be removed from the original list during the loop.
        /// Each line with a non-null PROTECT_CODE shows a dialog, and any result other than OK
        /// drops that line. The returned list is the same instance that was passed in, now changed.
        /// Example: for three lines where only the second has a code and its dialog is cancelled,
        /// the list comes back with the first and third.
        /// </summary>
        private List<INVOICE_OUT_ITEM> ValidateProtectCode(List<INVOICE_OUT_ITEM> items)
        {
            List<INVOICE_OUT_ITEM> updateItem = new List<INVOICE_OUT_ITEM>(items);

            foreach (INVOICE_OUT_ITEM item in updateItem)
            {
                if (item.PROTECT_CODE != null)
                {
                    ValidateProtectCodeForm validateProtectCodeForm = new ValidateProtectCodeForm(item);
                    validateProtectCodeForm.ShowDialog();
                    if (validateProtectCodeForm.DialogResult != DialogResult.OK)
                    {
                        items.Remove(item);
                    }
                }
            }

            return items;
        }

        public object GetObject()
        {
            return InvoiceOut;
        }
        // методы, которые работают с ClaimType

        // Получаем список типов рекламаций
        private List<CLAIM_TYPE> GetClaimTypeList()
        {
            ClaimTypeBl claimTypeBl = new ClaimTypeBl();
            return claimTypeBl.GetClaimTypeList();
        }

        // Конфигурируем добавление строк в ComboBox
        private void ConfigClaimsBox()
        {
            // Clearing before refilling keeps each combo index equal to the position in
            // `_claimTypes`, which ConfigClaimsInformationControls relies on when selecting.
            ClaimTypeBox.Items.Clear();

            _claimTypes.ForEach(itm => { ClaimTypeBox.Items.Add(itm.RECLAMATION); });
        }

        // Конфигурация необходимых контролов для видимого отображения полнлых данных из InvoiceOut
        private void ConfigClaimsInformationControls()
        {
            ConfigClaimsBox();

            // Matches by comparing MNEMOCODE with the string form of the invoice's CLAIM_TYPE.
            // With no match, the combo selection is left as it is.
            CLAIM_TYPE claim = _claimTypes.FirstOrDefault(itm => itm.MNEMOCODE == _invoiceOut.CLAIM_TYPE.ToString());

            if (claim != null)
            {
                int index = _claimTypes.IndexOf(claim);
                ClaimTypeBox.SelectedIndex = index;
            }

            ClaimNumberBox.Text = _invoiceOut.CLAIM_NUMBER;
            DoNotPassCheckBox.Checked = _invoiceOut.NOT_PASS;
            DoNotCollectCheckBox.Checked = _invoiceOut.NOT_COLLECT;
            TlpCheckBox.Checked = _invoiceOut.TLP;
            ExpressDdeliveryCheckBox.Checked = _invoiceOut.EXPRESS_DELIVERY;
        }

        /// <summary>
        /// Every non-digit character typed is swallowed, control characters included.
        /// </summary>
        private void ClaimNumberBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            var key = e.KeyChar;

            if (!Char.IsDigit(key))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A sale counts as a realization when the sender's INN differs from the recipient's.
        /// </summary>
        private bool IsRealization()
        {
            return this._invoiceOut.INN_FROM != this._invoiceOut.INN_TO;
        }

        /// <summary>
        /// These explicit IKizView members expose the search panel's barcode control, the invoice
        /// lines and the goods grid to the marking-code view logic.
        /// </summary>
        Control IKizView<INVOICE_OUT_ITEM>.BarcodeView => searchPanel.BarcodeControl;

        IList<INVOICE_OUT_ITEM> IKizView<INVOICE_OUT_ITEM>.Items => _invoiceOut.Items;

        TableEditorControl IKizView<INVOICE_OUT_ITEM>.ItemsView => gridGoods;

        /// <summary>
        /// While the search panel is scanning, it returns false at once, so neither F6 nor the base
        /// shortcut handling runs. Masking with Keys.KeyCode ignores modifiers, so Shift+F6 also
        /// opens the code panel.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (searchPanel.IsScanned)
            {
                return false;
            }

            if ((keyData & Keys.KeyCode) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adapts the generic add-items helper to invoice lines. Two lines are duplicates when they
        /// share ID_LOT_GLOBAL. Quantities go through QUANTITY, pricing, reserves and editing go
        /// through the owning form, and the search arguments come from the constructor.
        /// </summary>
        private class AddItemsHelperInvoiceOut : AddItemsHelper<INVOICE_OUT_ITEM>
        {
            private readonly InvoiceOutForm _invoiceOutForm;
            private readonly ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperInvoiceOut(InvoiceOutForm invoiceOutForm, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _invoiceOutForm = invoiceOutForm;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs => _valuesChangedEventArgs;

            protected override bool IsDuplicate(INVOICE_OUT_ITEM sourceItem, INVOICE_OUT_ITEM newItem)
            {
                return sourceItem.ID_LOT_GLOBAL == newItem.ID_LOT_GLOBAL;
            }

            protected override decimal GetItemQuantity(INVOICE_OUT_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(INVOICE_OUT_ITEM item, decimal quantity)
            {
                // A quantity of zero removes the line from the invoice instead of keeping a zero
                // row.
                if (quantity != 0)
                {
                    item.QUANTITY = quantity;
                }
                else
                {
                    _invoiceOutForm.DeleteItem(item);
                }
            }

            protected override bool InitItem(INVOICE_OUT_ITEM item)
            {
                // The item is accepted only if the form can bind it to contract goods.
                return _invoiceOutForm.BindContractGoods(item);
            }

            /// <summary>
            ///     редактировать товар в накладной
            /// </summary>
            /// <param name="editingItem">редактируемый товар из накладной</param>
            /// <param name="newItem">полученный с UspdDevice товар</param>
            /// <param name="itemEditMode">режим редактирования</param>
            /// <returns></returns>
            public override bool EditSingleItem(INVOICE_OUT_ITEM editingItem, INVOICE_OUT_ITEM newItem,
                EEditMode itemEditMode)
            {
                // If the form's edit fails for a line being added, its reserve is released so that
                // a rejected new line holds no stock.
                var result = _invoiceOutForm.EditItem(editingItem, newItem, itemEditMode);

                if (!result && itemEditMode == EEditMode.Add)
                {
                    _invoiceOutForm._reserve.DelReserve(_invoiceOutForm.InvoiceOut, new List<IReserveDocItem> { editingItem });
                }

                return result;
            }

            protected override void CalculateItem(INVOICE_OUT_ITEM editingItem, INVOICE_OUT_ITEM newItem,
                EEditMode itemEditMode)
            {
                // The contract price is applied only when the line is added. The reserve is
                // updated on every call, and its return value becomes REMAINS, before the line is
                // recalculated with its own VAT_DISCOUNT.
                if (itemEditMode == EEditMode.Add)
                    _invoiceOutForm.GetPrice(editingItem); //расчет цены из договора если контрагент был из справочника контрогентов
                editingItem.REMAINS = _invoiceOutForm._reserve.UpdReserve(_invoiceOutForm._invoiceOut, editingItem);
                _invoiceOutForm.RecalcInvoiceOutItem(editingItem, editingItem.VAT_DISCOUNT);
            }

            /// <summary>
            /// Найти редактируемый товар в накладной
            /// </summary>
            /// <param name="single">если true, то показываем пользователю сообщение о том, что поиск не дал результата</param>
            /// <param name="editingItem">редактируемый товар из накладной</param>
            /// <param name="newItem">полученный с UspdDevice товар</param>
            /// <param name="itemEditMode">редим редактирования</param>
            /// <returns></returns>
            protected override bool EditItem(bool single, INVOICE_OUT_ITEM editingItem, INVOICE_OUT_ITEM newItem,
                EEditMode itemEditMode)
            {
                // isInit is true when the search panel supplied arguments. For a new-item barcode
                // search, the quantity grows from the existing one in Edit mode and from 0 in Add
                // mode. Example: Edit mode with 2 on the line and BarcodeQuantity 1 gives 3, and
                // Add mode gives 1. An existing-item barcode search sets the quantity to
                // BarcodeQuantity.
                bool isInit = ValuesChangedArgs != null;
                bool isNewItemByBarcode = isInit && ValuesChangedArgs.SearchType == SearchType.NewItemByBarcode;
                bool isExistingItemByBarcode = isInit && ValuesChangedArgs.SearchType == SearchType.ExistingItemByBarcode;

                if (isInit)
                {
                    if (isNewItemByBarcode)
                    {
                        var quantity = itemEditMode == EEditMode.Edit ? GetItemQuantity(editingItem) : 0;

                        SetItemQuantity(editingItem, quantity + ValuesChangedArgs.BarcodeQuantity);
                    }

                    if (isExistingItemByBarcode)
                    {
                        SetItemQuantity(editingItem, ValuesChangedArgs.BarcodeQuantity);
                    }
                }
                else
                {
                    // т.к если мы не в add, то можем перетащить
                    var quantity = GetItemQuantity(editingItem);
                    SetItemQuantity(editingItem, quantity + (newItem == null ? 0 : newItem.QUANTITY));

                }

                if (isExistingItemByBarcode)
                {
                    SetItemQuantity(editingItem, ValuesChangedArgs.BarcodeQuantity);

                }

                // Because && binds tighter than ||, recalculation runs for every Add, but in Edit
                // mode only for a new-item barcode scan. Existing-item scans and plain edits skip
                // it.
                if (itemEditMode == EEditMode.Add || itemEditMode == EEditMode.Edit && isNewItemByBarcode != false)
                {
                    /*
                     * я сделал условие такое, т.к.  если мы находимся не в add и товар добавили по штрихкоду, то
                     * будет вызываться ф-я CalculateItem, которая будет пересчитывать товар, но нам не нужно каждый раз,
                     * как мы чтото сканируем, нам нужно лишь показать пользователю, что позиция есть
                     */
                    CalculateItem(editingItem, newItem, itemEditMode);
                }


                // The single-item editor opens only when search arguments exist and the search is
                // not for an existing item by barcode. A new-item barcode search additionally
                // needs AllowEditSingleItemByBarcode. Only that editor's failure makes this method
                // return false.
                if (single)
                {
                    if (isInit)
                    {
                        if (!isNewItemByBarcode || AllowEditSingleItemByBarcode)
                        {
                            if (!isExistingItemByBarcode)
                            {
                                var singleResult = EditSingleItem(editingItem, newItem, itemEditMode);
                                if (!singleResult)
                                    return false;
                            }
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Lets the change monitor push control values into the invoice, validate it and save it
        /// through the form's own methods. Each override casts the form to InvoiceOutForm and the
        /// object to INVOICE_OUT.
        /// </summary>
        private class InvoiceOutMonitorChangesFeature : MonitorChangesFeature
        {
            protected override void UpdateEditingObject(Form editingForm, object editObject)
            {
                ((InvoiceOutForm)editingForm).Control2Object((INVOICE_OUT)editObject);
            }

            protected override bool ValidateEditingObject(Form editingForm, object editObject)
            {
                return ((InvoiceOutForm)editingForm).ValidateObject((INVOICE_OUT)editObject);
            }

            protected override void SaveEditingObject(Form editingForm, object editObject)
            {
                // Saves with reloading afterwards and with a document reserve created.
                var invoiceOut = (INVOICE_OUT)editObject;

                ((InvoiceOutForm)editingForm).Save(ref invoiceOut, EAfterSave.Load, ECreateDocReserve.Create);
            }

        }

        /// <summary>
        /// Tells RefreshForm what kind of change happened, as the import path does with
        /// ItemsRemoved and ItemsAdded.
        /// </summary>
        private enum DocumentChanged
        {
            ItemChanged,
            ItemsChanged,
            ItemsAdded,
            ItemsRemoved,
            BaseDocChanged,
            StoreChanged,
            PriceListTypeChanged,
            DocDateChanged,
            ContractChanged,
            ContractorToChanged,
            PayerChanged,
            RequestChanged
        }

        /// <summary>
        /// Chooses whether Save reloads the document afterwards. The change monitor passes Load.
        /// </summary>
        private enum EAfterSave
        {
            None,
            Load
        }

        private enum PriceSource
        {
            Lot,
            PriceList,
            Contract,
            Bill
        }

    }
}
