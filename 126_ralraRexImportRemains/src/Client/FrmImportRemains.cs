/*
 * Edits an import-remains document and its item grid. Object2Control puts the document into the
 * controls and binds grdItems to its Items list, and Control2Object writes the header back. Items
 * come from the search panel (GetItemByIdGoods, then AddItems through the nested AddItemsHelper
 * subclass) and are edited in the grid or in FrmImportRemainsItem. They are priced by the shared
 * iric calculator, which InitCalculator builds from the document's pricing model and which must
 * exist before any grid edit or search opens. After each change CalculateSummary recomputes the
 * header totals, while validation and KIZ entry go to ImportRemainsController and Kz.UI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Common;
using ralraRex.Contracts;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.ImportRemains.Client.Client;
using ralraRex.ImportRemains.Client.Client.Validation;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Controls;
using ralraRex.Pricing.Client;
using ralraRex.Controls.NewControls;
using ralraRex.Pricing.Compilation;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.TabOrder;
using ralraRex.ImportRemains.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.ImportRemains.Client
{
	/// <summary>
	/// Форма для редактирования ввода остатков
	/// </summary>
    public class FrmImportRemains : BaseForm, IBaseFormMethods
    {
        #region Поля
        /// <summary>
        /// Price calculator shared by every item calculation on the form. It is null while the
        /// document has no pricing model or the last build failed, and InitCalculator is the only
        /// place that rebuilds it.
        /// </summary>
        private ImportRemainsItemCalculator iric;
        /// <summary>
        /// These three menu items are replaced by new instances in FrmImportRemains_Load; only the
        /// instances created there are placed in the grid's context menu.
        /// </summary>
        private ToolStripMenuItem tsmiAdd = new ToolStripMenuItem();
        private ToolStripMenuItem tsmiDel = new ToolStripMenuItem();
        private ToolStripMenuItem tsmiEdit = new ToolStripMenuItem();
        /// <summary>
        /// Created in FrmImportRemains_Load only when the document can be modified, so
        /// ButtonKizClick checks it for null before use.
        /// </summary>
        private HandMadeValidatorForItemsGrid handMadeValidator;
        /// <summary>
        /// Compares an item before and after KIZ entry, so that only the changed properties are
        /// passed to handMadeValidator.
        /// </summary>
        private KellermanSoftware.CompareNetObjects.CompareLogic comparer;
        private bool isGardelia;
        /// <summary>
        /// Built on the first AddItems call and reused afterwards; the search arguments are swapped
        /// in before each use.
        /// </summary>
        private AddItemsHelper<IMPORT_REMAINS_ITEM> _addItemsHelper;
        #endregion
        #region Конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        public FrmImportRemains()
        {
            isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Мультисклад);
            // With this setup null and empty strings count as equal, child objects and collections
            // are compared in order, and MaxDifferences of int.MaxValue lets every difference be
            // reported instead of stopping at the first.
            KellermanSoftware.CompareNetObjects.ComparisonConfig comparerConfig = new KellermanSoftware.CompareNetObjects.ComparisonConfig();
            comparerConfig.TreatStringEmptyAndNullTheSame = true;
            comparerConfig.CompareChildren = true;
            comparerConfig.IgnoreCollectionOrder = false;
            comparerConfig.SkipInvalidIndexers = true;
            comparerConfig.IgnoreObjectDisposedException = true;
            comparerConfig.MaxDifferences = int.MaxValue;

            comparer = new KellermanSoftware.CompareNetObjects.CompareLogic(comparerConfig);
            // The grid handlers are attached after InitializeComponent because grdItems is created
            // there.
            InitializeComponent();
            grdItems.DataGridView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(DataGridView_MouseDoubleClick);
            grdItems.GridCellBeginEdit += (OnBeginEdit);
            grdItems.GridCellEndEdit += (OnEndEdit);
            grdItems.DataGridView.CellFormatting += OnCellFormatting;
        }
        #endregion
        #region Обработчики событий
        /// <summary>
        /// Форматирование ячеек грида
        /// </summary>
        private void OnCellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // The row index goes through the BindingSource, so it follows the grid's current order
            // of rows.
            ralraRex.ImportRemains.Server.IMPORT_REMAINS_ITEM item = (IMPORT_REMAINS_ITEM)grdItems.BindingSource[e.RowIndex];
            // Applies the weight display style to the QUANTITY cell when the item is sold by
            // weight.
            ralraRex.MetaData.MetaGe.DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
        }
        /// <summary>
        /// Обработка окончания редактирования в гриде
        /// </summary>
        private void OnEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridViewColumn column =
                grdItems.DataGridView.Columns[e.ColumnIndex];

            // The grid row index is used directly as an index into the document's Items list,
            // which assumes the grid rows line up with that list.
            IMPORT_REMAINS editObject = (ralraRex.ImportRemains.Server.IMPORT_REMAINS)EditObject;
            IMPORT_REMAINS_ITEM editItem = editObject.Items[e.RowIndex];

            if (column == null)
                return;

            // Пересчитываем позицию
            CalculateItem(editItem);

            // Every row is reset, not only the edited one, so any value the calculation changed is
            // shown again.
            for (int i = 0; i < grdItems.BindingSource.Count; ++i)
                grdItems.BindingSource.ResetItem(i);

            grdItems.DataGridView.Refresh();
            CalculateSummary();
        }
        /// <summary>
        /// Посчитать позицию. Для грида после редактирования
        /// </summary>
        private void CalculateItem(IMPORT_REMAINS_ITEM item)
        {
            iric.PricingItem = item;

            // Only the entry named "КВ" is recalculated, with the item's quantity as input; if the
            // pricing model has no such entry, the item is left unchanged.
            PricingEntry entryKV = iric.Entries.Find("КВ");
            decimal value = item.QUANTITY;
            if (entryKV != null)
                iric.CalcEntry(entryKV,
                      value,
                      entryKV.Name != "ЦРсНДС",
                      entryKV.Name == "ЦРсНДС");
        }
        /// <summary>
        /// Обработка перед редактированием в гриде
        /// </summary>
        private void OnBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            // Editing is blocked when the document is read-only or no calculator can be built,
            // because OnEndEdit needs iric to recalculate the item.
            if (!CanModify || !InitCalculator(false))
                e.Cancel = true;
        }
        /// <summary>
        /// Обновление контекстного меню
        /// </summary>
        private void UpdateContextMenuState()
        {
            // Adding needs a pricing model. Editing needs only a current row, so items can still
            // be opened on a read-only document, and deleting needs both modify rights and a row.
            tsmiAdd.Enabled = CanModify && pricingModelSelect.Model != null;
            tsmiEdit.Enabled = grdItems.BindingSource.Current != null;
            tsmiDel.Enabled = CanModify && grdItems.BindingSource.Current != null;
        }
        /// <summary>
        /// Двойной щелчок по гриду - редактирование позиции
        /// </summary>
        private void DataGridView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click opens the current row, wherever in the grid the click landed.
            OnEditItem(null, null);
        }
        /// <summary>
        /// Удаление позиции в гриде
        /// </summary>
        private void DeleteItem(List<IMPORT_REMAINS_ITEM> items)
        {
            IMPORT_REMAINS EditDoc = (IMPORT_REMAINS)EditObject;

            // Items are removed by reference, so the list must hold the same objects that are in
            // the document.
            foreach (IMPORT_REMAINS_ITEM item in items)
            {
                EditDoc.Items.Remove(item);
            }

            // ResetBindings(false) re-reads the list because only items changed, not the schema;
            // the totals and control state are then refreshed.
            grdItems.BindingSource.ResetBindings(false);
            CalculateSummary();
            SetControlsState();
        }
        /// <summary>
        /// Преобразование свойств элементов управления к свойствам БО и сохранение их на объекте БО
        /// </summary>							 
        /// <param name="editObject">Объект БО, на котором сохраняются свойства элементов управления</param>
        public void Control2Object(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            // A wrong object type is ignored silently here, whereas Object2Control throws on it.
            IMPORT_REMAINS doc = editObject as IMPORT_REMAINS;
            if (doc == null)
                return;

            // Assumes the store picker has a store selected.
            doc.ID_STORE = storeContractor.Store.Id;
            doc.MNEMOCODE = beNumber.Text;
            doc.DOCUMENT_DATE = dtpDate.Value;
            doc.ID_PRICING_PRICING_MODEL = this.pricingModelSelect.Id;
            doc.ID_STORE_PLACE = storePlaceSelect.Guid;
            doc.ID_MOL = mpdscMol.Guid;
            doc.COMMENT = txtComment.Text;
        }
        /// <summary>
        /// Тип документа
        /// </summary>
        public string DocumentType
        {
            get { return "Ввод остатков"; }
        }

        /// <summary>
        /// Преобразование свойств БО к свойствам элементов управления
        /// </summary>
        /// <param name="editObject">Объект БО со свойствами</param>
        public void Object2Control(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            // Loads the controls from the document. Handlers are detached while the store and
            // pricing model are set, so loading does not count as a user change: no model is taken
            // from the store and no items are recalculated.
            IMPORT_REMAINS doc = editObject as IMPORT_REMAINS;

            if (doc == null)
                throw (new Exception("Неверный тип объекта"));

            beNumber.Text = doc.MNEMOCODE;
            dtpDate.Value = doc.DOCUMENT_DATE;
            this.storeContractor.ValueChanged -= new EventHandler(storeContractor_ValueChanged);
            this.storeContractor.LoadByStoreId(doc.ID_STORE);
            // The contractor id goes on the document before RefreshItemsStorePlace, which reads
            // ID_CONTRACTOR from the edited document. It is 0 when the store has no contractor.
            doc.ID_CONTRACTOR = this.storeContractor.Contractor == null ? 0 : this.storeContractor.Contractor.Id;
            this.storeContractor.ValueChanged += new EventHandler(storeContractor_ValueChanged);

            RefreshItemsStorePlace(doc.Items);

            pricingModelSelect.ValueChanged -= pricingModelSelect_ValueChanged;
            pricingModelSelect.Id = doc.ID_PRICING_PRICING_MODEL;
            pricingModelSelect.ValueChanged += pricingModelSelect_ValueChanged;

            storePlaceSelect.Guid = doc.ID_STORE_PLACE;
            // From here on the grid rows and the document's Items list are the same objects.
            grdItems.DataSource = doc.Items;
            mpdscMol.Guid = doc.ID_MOL;
            txtComment.Text = doc.COMMENT;

            // Item validation on the document now runs through this form, which skips it for
            // read-only documents.
            doc.ValidateItem = ValidateItem;

            CalculateSummary();
        }

        /// <summary>
        /// Asks the controller to fill the store places of the given items for the document's
        /// contractor, then redraws the grid to show them.
        /// </summary>
        private void RefreshItemsStorePlace(List<IMPORT_REMAINS_ITEM> items)
        {
            var document = (ImportRemains.Server.IMPORT_REMAINS) EditObject;
            ((ImportRemainsController) _controller).RefreshItemsStorePlace(items, document.ID_CONTRACTOR);
            grdItems.Refresh();
        }

        /// <summary>
        /// Установка свойств элементов управления в соответствии с типом валидации объекта в контроллере.
        /// </summary>
        /// <param name="canModify">Разрешено ли изменение документа</param>
        public void SetControlsState(bool canModify)
        {
            bool o = canModify;

            // The number box stays read-only in every mode, and only its Enabled state follows
            // canModify.
            beNumber.ReadOnly = true;
            beNumber.Enabled = o;
            dtpDate.Enabled = o;

            storeContractor.Enabled = o;

            pricingModelSelect.Enabled = o;
            // The search box needs a pricing model, because new items are priced on entry.
            textSearch.Enabled = o && pricingModelSelect.Model != null;

            // The store-place picker is shown only when the Мультисклад module is not licensed;
            // GetItemByIdGoods copies it to new items under the same condition.
            storePlaceSelect.Visible = !LicenseChecker.TryModuleLicensed(LicensedModules.Мультисклад);
            storePlaceSelect.Enabled = o;

            bSave.Enabled = o;
            bOK.Enabled = o;

            mpdscMol.Enabled = o;
            UpdateContextMenuState();
        }
        /// <summary>
        /// Проверка в зависимости от состояния объекта в целом.
        /// </summary>
        /// <param name="sender">Объект-инициатор проверки.</param>
        /// <param name="e">Класс события проверки.</param>
        private void ValidateItem(Object sender, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
        {
            // Read-only documents are not validated item by item.
            if (!CanModify)
                return;

            IMPORT_REMAINS item = (IMPORT_REMAINS)EditObject;

            ImportRemainsController controller = (ImportRemainsController)_controller;
            controller.ValidateItem(sender, item, e, false);
        }
        /// <summary>
        /// Проверка корректности введенных значений
        /// </summary>
        /// <returns></returns>
        public bool ValidateObject(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            // Validates the whole document through the controller; the result decides whether
            // saving may go on.
            IMPORT_REMAINS exp = (IMPORT_REMAINS)editObject;
            return ((ImportRemainsController)_controller).ValidateObject(exp);
        }
        /// <summary>
        /// Создание формы для редактирования
        /// </summary>
        private void FrmImportRemains_Load(object sender, System.EventArgs e)
        {
            // The grid's default context menu is cleared and replaced by Add (Insert), Edit (F2)
            // and Delete (Delete).
            grdItems.ContextMenuGrid.Items.Clear();
            pricingModelSelect.BackColor = System.Drawing.SystemColors.Window;

            tsmiAdd = new ToolStripMenuItem("Добавить", null, OnAddItem, System.Windows.Forms.Keys.Insert);
            tsmiEdit = new ToolStripMenuItem("Изменить", null, OnEditItem, System.Windows.Forms.Keys.F2);
            tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, System.Windows.Forms.Keys.Delete);

            grdItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            grdItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { tsmiAdd, tsmiEdit, tsmiDel });

            // Builds the calculator from the document's current model. With no model, iric stays
            // null and adding or editing remains blocked until one is chosen.
            InitCalculator(true);

            // Tab order is applied after all controls exist.
            TabOrderManager tom = new TabOrderManager(this);
            tom.Apply();

            SetControlsState();

            // Multi-row selection is what allows OnDelItem to delete several rows at once.
            grdItems.DataGridView.MultiSelect = true;
            grdItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            if (CanModify)
                handMadeValidator = new HandMadeValidatorForItemsGrid((ImportRemains.Server.IMPORT_REMAINS)EditObject, this, grdItems.DataGridView, false);
        }
        /// <summary>
        /// Редактирование записи
        /// </summary>
        private void OnEditItem(object sender, EventArgs e)
        {
            EditItem();
        }
        /// <summary>
        /// Добавление записи
        /// </summary>
        private void OnAddItem(object sender, EventArgs e)
        {
            if (!CanModify)
                return;

            // Opens the goods search. Chosen goods arrive through textSearch_ValuesChanged, which
            // builds the items.
            textSearch.ShowPlugin(ralraRex.Client.Core.Controls.SearchType.Goods, string.Empty);
        }
        /// <summary>
        /// Удаление записи
        /// </summary>
        private void OnDelItem(object sender, EventArgs e)
        {
            if (!CanModify)
                return;

            List<IMPORT_REMAINS_ITEM> list = new List<IMPORT_REMAINS_ITEM>();

            // Every selected row is deleted, not only the current one; the rows' bound objects are
            // the document items themselves.
            foreach (System.Windows.Forms.DataGridViewRow item in grdItems.DataGridView.SelectedRows)
            {
                list.Add((IMPORT_REMAINS_ITEM)item.DataBoundItem);
            }

            DeleteItem(list);
        }
        /// <summary>
        /// Создает позицию документа по идентификатору товара
        /// </summary>
        /// <param name="idGoods">идентификатор товара</param>
        /// <returns></returns>
        private IMPORT_REMAINS_ITEM GetItemByIdGoods(long idGoods)
        {
            // Builds a new, unsaved item for one goods id. The item gets a fresh global id and is
            // linked to the document by its RowGuid.
            IMPORT_REMAINS exp = (ralraRex.ImportRemains.Server.IMPORT_REMAINS)this.EditObject;
            GOODS_BL goodsBL = (GOODS_BL)BLProvider.Instance.GetBL(typeof(GOODS_BL));
            GOODS goods = (GOODS)goodsBL.Load(idGoods);

            SCALING_RATIO_BL ratioBL = new SCALING_RATIO_BL();
            var pricingItem = new IMPORT_REMAINS_ITEM(goods)
                                  {
                                      ID_IMPORT_REMAINS_GLOBAL = EditObject.RowGuid,
                                      ID_IMPORT_REMAINS_ITEM_GLOBAL = Guid.NewGuid()
                                  };
            long ratioId;
            try
            {
                // Any failure to find the base scaling ratio is treated as "no ratio" (id 0).
                ratioId = ratioBL.FindBaseScalingRatio(pricingItem.ID_GOODS);
            }
            catch
            {
                ratioId = 0;
            }
            // With no ratio the item gets id 0, an empty name, and numerator and denominator 0.
            SCALING_RATIO_LITE ratio = ratioId > 0 ? ratioBL.LoadScalingRatio(ratioId) : null;
            pricingItem.ID_SCALING_RATIO = ratio == null ? 0 : ratio.ID_SCALING_RATIO;
            pricingItem.SCALING_RATIO_NAME = ratio == null ? String.Empty : ratio.NAME;
            pricingItem.NUMERATOR = ratio == null ? 0 : ratio.NUMERATOR;
            pricingItem.DENOMINATOR = ratio == null ? 0 : ratio.DENOMINATOR;

            // The register price depends on both the item and the document, so the document is
            // passed as well.
            pricingItem.REGISTER_PRICE = Controller.GetRegisterPrice(pricingItem, exp);

            // The header store place is copied to the item only when one is chosen and Мультисклад
            // is not licensed, matching the picker's visibility in SetControlsState.
            if (storePlaceSelect.Value != null && !LicenseChecker.TryModuleLicensed(LicensedModules.Мультисклад))
            {
                pricingItem.ID_STORE_PLACE = storePlaceSelect.Guid;
                pricingItem.STORE_PLACE_NAME = storePlaceSelect.Value.Text;
            }

            return pricingItem;
        }
        /// <summary>
        /// Добавляет коллекция элементов накладной к документу и отображает его в таблице
        /// </summary>
        /// <param name="items">список элементов</param>
        /// <param name="e">параметры события из поиска</param>
        private void AddItems(List<IMPORT_REMAINS_ITEM> items, ValuesChangedEventArgs e)
        {
            // An empty list does nothing, so no helper is created and the totals stay as they are.
            if (items.Count == 0)
                return;

            // Store places are filled before the helper adds the items, so added rows already show
            // them.
            RefreshItemsStorePlace(items);

            if (_addItemsHelper == null)
                _addItemsHelper = new AddItemsHelperImportRemains(this, null);

            ((AddItemsHelperImportRemains) _addItemsHelper).SetValuesChangedArgs(e);

            List<IMPORT_REMAINS_ITEM> affectedItems;
            var document = (IMPORT_REMAINS) EditObject;
            // The helper merges the new items into the document's list and returns the rows it
            // added or changed. Only those rows are then refreshed in the grid.
            _addItemsHelper.AddItems(document.Items, items, out affectedItems);
            
            ralraRexSearchPanel.RefreshGrid(grdItems, affectedItems);

            CalculateSummary();
            UpdateContextMenuState();
        }

        /// <summary>
        /// Редактирование текущей позиции документа
        /// </summary>
        private void EditItem()
        {
            // Nothing happens when no row is current.
            IMPORT_REMAINS_ITEM pricingItem = grdItems.BindingSource.Current as IMPORT_REMAINS_ITEM;
            if (pricingItem == null)
                return;

            if (EditItem(EEditMode.Update, pricingItem))
            {
                // After the dialog, the current row is read again and the grid position is set to
                // it, so the redrawn row stays selected.
                pricingItem = grdItems.BindingSource.Current as IMPORT_REMAINS_ITEM;
                grdItems.BindingSource.Position = grdItems.BindingSource.IndexOf(pricingItem);
                grdItems.BindingSource.ResetCurrentItem();
                grdItems.DataGridView.Refresh();
                CalculateSummary();
                SetControlsState();
                UpdateContextMenuState();
            }
        }
        /// <summary>
        /// Редактирование позиции документа с заданным режимом
        /// </summary>
        private bool EditItem(EEditMode editMode, IMPORT_REMAINS_ITEM item)
        {
            // The item gets the document's store before the dialog opens, so the dialog works in
            // that store.
            item.ID_STORE = ((IMPORT_REMAINS) EditObject).ID_STORE;
            using (FrmImportRemainsItem frm = new FrmImportRemainsItem())
            {
                // The dialog gets the shared calculator and the controller, so its pricing follows
                // the document's model.
                frm.Init(item, iric, this, Controller);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Only on OK are the dialog's values copied onto the original item. On cancel
                    // the item is not touched and false is returned.
                    ObjectCopier.CopyTo(frm.Item, item);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Расчет итоговых сумм
        /// </summary>
        private void CalculateSummary()
        {
            // Sums the item amounts into the header fields and the read-only total boxes.
            var item = EditObject as IMPORT_REMAINS;
            if (item == null)
                return;

            decimal sumSup = 0;
            decimal sumVatSup = 0;
            decimal sumSupVat = 0;
            decimal sumSal = 0;
            decimal sumVatSal = 0;
            decimal sumSalVat = 0;
            // Rates 0, 10 and 18 are added up front, so they always show in the per-rate text even
            // at zero. Any other supplier rate found on an item is added as it comes up.
            Dictionary<decimal, decimal> sumSupByVatRate = new Dictionary<decimal, decimal>();
            sumSupByVatRate.Add(0, 0);
            sumSupByVatRate.Add(10, 0);
            sumSupByVatRate.Add(18, 0);
            decimal avgAdprice = 0;

            foreach (var importRemainsItem in item.Items)
            {
                sumSup += importRemainsItem.SUPPLIER_SUM;
                sumVatSup += importRemainsItem.SUPPLIER_VAT_SUM;
                sumSupVat += importRemainsItem.SUPPLIER_SUM_VAT;
                sumSal += importRemainsItem.RETAIL_SUM;
                sumVatSal += importRemainsItem.RETAIL_VAT_SUM;
                sumSalVat += importRemainsItem.RETAIL_SUM_VAT;

                if (!sumSupByVatRate.ContainsKey(importRemainsItem.SUPPLIER_VAT))
                    sumSupByVatRate.Add(importRemainsItem.SUPPLIER_VAT, 0);

                // This sums the supplier VAT amount per rate, not the base amount.
                sumSupByVatRate[importRemainsItem.SUPPLIER_VAT] += importRemainsItem.SUPPLIER_VAT_SUM;
            }

            // The header stores totals with VAT, and the VAT parts are derived as with-VAT minus
            // without-VAT: for example 1180 - 1000 = 180.
            item.SUM_RETAIL = sumSalVat;
            item.SUM_SUPPLIER = sumSupVat;
            item.SVAT_RETAIL = sumSalVat - sumSal;
            item.SVAT_SUPPLIER = sumSupVat - sumSup;

            tbSumSup.Text = sumSup.ToString("c");
            tbSumVatSup.Text = sumVatSup.ToString("c");
            tbSumSupVat.Text = sumSupVat.ToString("c");
            tbSumSal.Text = sumSal.ToString("c");
            tbSumVatSal.Text = sumVatSal.ToString("c");
            tbSumSalVat.Text = sumSalVat.ToString("c");
            {
                string sumSupByVatRateString = String.Empty;
                foreach (var s in sumSupByVatRate)
                {
                    // Each rate shows as, for example, "НДС 10% - 55,00 ₽; " in the current
                    // culture's currency format.
                    sumSupByVatRateString += string.Format("НДС {0:n0}% - {1:c}; ", s.Key, s.Value);
                }
                tbSumSupByVatRate.Text = sumSupByVatRateString;

                try
                {
                    // Average markup is retail with VAT over supplier with VAT, minus 1. Retail
                    // 1200 over supplier 1000 gives 0.2, shown as 20%. Decimal division by a zero
                    // supplier total throws DivideByZeroException, which is caught and gives 0.
                    avgAdprice = (sumSalVat / sumSupVat) - 1;
                }
                catch (DivideByZeroException)
                {
                    avgAdprice = 0;
                }
                tbAvgRetailAdprice.Text = avgAdprice.ToString("p");
            }
        }
        /// <summary>
        /// Инициализация калькулятора модели цен для документа.
        /// </summary>
        private bool InitCalculator(long pricing_pricing_model)
        {
			// Builds a calculator for the given model. LinkedPricingModels gets a factory that
			// makes and initializes a calculator for any linked model id against the same
			// document.
			ImportRemains.Server.IMPORT_REMAINS doc = ((ImportRemains.Server.IMPORT_REMAINS)EditObject); 
            try
            {
                iric = new ImportRemainsItemCalculator(pricing_pricing_model,
                    new LinkedPricingModels(pricing_pricing_model, (long id) =>
                    {
                        var irric = new ImportRemainsItemCalculator(id, null);
                        irric.Init(doc);
                        return irric;
                    }));
                iric.Init(doc);
                return true;
            }
            catch (Exception ex)
            {
                // On any failure the error is shown, iric is cleared and false is returned, so
                // callers cancel the action they were guarding.
                Logger.ShowError(ex);
                iric = null;
                return false;
            }
        }
        /// <summary>
        /// Инициализация калькулятора модели цен для документа.
        /// </summary>
        /// <param name="reinit">Переинициализировать калькулятор</param>
        private bool InitCalculator(bool reinit)
        {
            // Uses the model id currently stored on the document.
            ImportRemains.Server.IMPORT_REMAINS doc = ((ImportRemains.Server.IMPORT_REMAINS)EditObject); 
            return InitCalculator(doc.ID_PRICING_PRICING_MODEL, reinit);
        }
        /// <summary>
        /// Инициализация калькулятора модели цен для документа.
        /// </summary>
        /// <param name="pricing_pricing_model">id модели цен</param>
        /// <param name="reinit">Переинициализировать калькулятор</param>
        private bool InitCalculator(long pricing_pricing_model, bool reinit)
        {
            // With reinit set the calculator is always rebuilt, or cleared when the model id is 0.
            if (reinit)
            {
                if (pricing_pricing_model == 0)
                {
                    iric = null;
                    return false;
                }
                else
                    return InitCalculator(pricing_pricing_model);
            }

            // Without reinit the calculator is built only if missing or built for another model;
            // an existing one for the same model is kept. Example: iric built for model 5 and the
            // document now on 7 gives a rebuild, while 5 and 5 returns true without rebuilding.
            if (iric == null && pricing_pricing_model != 0)
                return InitCalculator(pricing_pricing_model);

            if (iric != null  && pricing_pricing_model != 0 &&
                pricing_pricing_model != iric.Model.ID_PRICING_PRICING_MODEL)
                return InitCalculator(pricing_pricing_model);

            if (iric != null &&
                pricing_pricing_model != 0 &&
                pricing_pricing_model == iric.Model.ID_PRICING_PRICING_MODEL)
                return true;

            // Reached only when the model id is 0: the calculator is cleared and false is
            // returned.
            iric = null;
            return false;
        }
        /// <summary>
        /// Вызывается при изменении модели ценообразования
        /// </summary>
        private void pricingModelSelect_ValueChanged(object sender, EventArgs e)
        {
            IMPORT_REMAINS item = ((IMPORT_REMAINS)EditObject);

            // The new model id goes on the document first, because the calculator is built from
            // it.
            item.ID_PRICING_PRICING_MODEL = this.pricingModelSelect.Id;

            // Items are recalculated only when a calculator was built. SetControlsState runs
            // either way, so the search box and menu follow whether a model is set.
            if (InitCalculator(true))
                RecalcItems();
            SetControlsState();
        }
        /// <summary>
        /// Пересчитать все позиции
        /// </summary>
        private void RecalcItems()
        {
            if (!CanModify)
                return;
            if (!InitCalculator(false))
                return;

            IMPORT_REMAINS item = (IMPORT_REMAINS)EditObject;

            if (item.Items.Count == 0)
                return;

            foreach (var importRemainsItem in item.Items)
            {
                iric.PricingItem = importRemainsItem;
                // An item that already has a retail price with VAT is recalculated from the
                // "ЦРсНДС" entry, keeping that price. Only items without one get all entries
                // recalculated.
                if (importRemainsItem.RETAIL_PRICE_VAT > 0)
                    iric.CalcEntry(iric.Entries.Find("ЦРсНДС"), importRemainsItem.RETAIL_PRICE_VAT, false, true);
                else
                    iric.CalcAllEntries();
            }

            // A single binding reset covers all recalculated rows.
            grdItems.BindingSource.ResetBindings(false);
            CalculateSummary();
        }
        #endregion

        #region События выбора товара
        private void textSearch_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify)
                return;

            if (e.Goods == null)
                return;

            // One new item is made per chosen goods entry, each through GetItemByIdGoods.
            List<IMPORT_REMAINS_ITEM> selectedItems = new List<IMPORT_REMAINS_ITEM>();
            foreach (var dataRowItem in e.Goods)
            {
                var docItem = GetItemByIdGoods(dataRowItem.Id);
                selectedItems.Add(docItem);
            }

            if (selectedItems.Count == 0)
                return;

            AddItems(selectedItems, e);
        }

        /// <summary>
        /// Blocks opening the search when the document is read-only or no calculator can be built,
        /// since new items are priced right away.
        /// </summary>
        private void textSearch_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }

            if (!InitCalculator(false))
                e.Cancel = true;
        }
        #endregion

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            // The date goes straight onto the document and the grid is redrawn, because item
            // columns may depend on it.
            IMPORT_REMAINS item = ((IMPORT_REMAINS) EditObject);
            item.DOCUMENT_DATE = dtpDate.Value;
            grdItems.Refresh();
        }

        /// <summary>
        /// Runs only for user changes, because Object2Control detaches it while loading. It stores
        /// the store and contractor, then takes the store's pricing model when one is cached. The
        /// model picker's ValueChanged handler is attached at this point.
        /// </summary>
        private void storeContractor_ValueChanged(object sender, EventArgs e)
        {
            IMPORT_REMAINS exp = ((IMPORT_REMAINS)EditObject);
            exp.ID_STORE = this.storeContractor.Store.Id;
            exp.ID_CONTRACTOR = this.storeContractor.Contractor == null ? 0 : this.storeContractor.Contractor.Id;
            long modelId = CachedPricing.GetModelIdByStoreId(exp.ID_STORE);
            if (modelId != 0)
                pricingModelSelect.Id = modelId;

            // Item store places are refreshed for the new contractor.
            RefreshItemsStorePlace(exp.Items);
        }

        /// <summary>
        /// Filters the pricing-model list by the chosen contractor, passing 0 when there is none.
        /// </summary>
        private void pricingModelSelect_BeforePluginShow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((MetaPluginDictionarySelectControl)sender).PluginForm.Grid(0).SetParameterValue("@ID_CONTRACTOR", storeContractor.Contractor == null ? 0 : this.storeContractor.Contractor.Id);
        }

        public ImportRemainsController Controller
        {
            // The controller cast is used by this form, the nested helper and the item dialog.
            get { return (ImportRemainsController) _controller; }
        }

        /// <summary>
        /// Перехватывает нажатия клавиш на форме
        /// </summary>
        /// <param name="msg">сообщение</param>
        /// <param name="keyData">нажатые клавиши</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // While the search panel reports scanner input, no key is treated as a form command,
            // so scanned characters are not taken as shortcuts.
            if (textSearch.IsScanned)
                return false;

            // Only the key code is compared, so F6 with any modifier also opens KIZ entry.
            if ((keyData & System.Windows.Forms.Keys.KeyCode) == System.Windows.Forms.Keys.F6)
            {
                ButtonKizClick(null, null);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Opens KIZ entry for the current item. This requires at least one row, a current row, and
        /// an item marked IS_KIZ.
        /// </summary>
        private void ButtonKizClick(object sender, EventArgs e)
        {
            ImportRemains.Server.IMPORT_REMAINS item = (ralraRex.ImportRemains.Server.IMPORT_REMAINS)this.EditObject;

            if (grdItems.DataGridView.RowCount == 0)
                return;

            IMPORT_REMAINS_ITEM currentItem = grdItems.CurrentRowIndex >= 0 ? item.Items[grdItems.CurrentRowIndex] : null;

            if (currentItem == null || !currentItem.IS_KIZ)
                return;

            // A deep copy of the item is kept so the changes can be compared once the dialog
            // closes.
            IMPORT_REMAINS_ITEM originalItem = currentItem.DeepBinaryClone();

            // Codes on every other item of the document are collected as already used. The current
            // item is skipped by reference, so its own codes are not counted.
            List<KizItem> usedKiz = new List<KizItem>();
            foreach (var importRemainsItem in item.Items)
            {
                if (ReferenceEquals(importRemainsItem, currentItem))
                    continue;

                usedKiz.AddRange(importRemainsItem.Kiz);
            }

            item.RefreshGtins();
            // The quantity is converted to int, so a fractional quantity is rounded by
            // Convert.ToInt32 (2.5 gives 2). Validation runs against the document first, then the
            // item.
            if (Kz.UI.LoadKiz(currentItem.Kiz, usedKiz, true, false, Convert.ToInt32(currentItem.QUANTITY), null, null,
                    new KizItemValidationOrder(new IKizItemValidation[] { item, currentItem }), KizItemValidationFailed, null, null))
            {
                // Only on success are the KIZ sums renewed and each code stamped with the
                // document's and the item's global ids.
                currentItem.KizSumRenew();

                foreach (var kizItem in currentItem.Kiz)
                {
                    kizItem.ID_DOCUMENT = item.ID_IMPORT_REMAINS_GLOBAL;
                    kizItem.ID_DOCUMENT_ITEM = currentItem.ID_IMPORT_REMAINS_ITEM_GLOBAL;
                }
            }

            if (handMadeValidator != null)
            {
                // Runs whether or not the dialog succeeded. The differences from the copy drive
                // the grid validator, which must be wrapped in Prepare and UnPrepare.
                KellermanSoftware.CompareNetObjects.ComparisonResult result = comparer.Compare(currentItem, originalItem);
                handMadeValidator.Prepare();

                handMadeValidator.ValidateAfterChangeSomething(result, grdItems.CurrentRowIndex, currentItem);
                handMadeValidator.UnPrepare();
            }

            // Only the current row is redrawn.
            grdItems.DataGridView.InvalidateRow(grdItems.CurrentRowIndex);
        }

        /// <summary>
        /// Turns one KIZ check result into a validation error or warning and lets ValidationUtils
        /// decide whether to go on. An empty or blank message always lets processing go on.
        /// </summary>
        private bool KizItemValidationFailed(KizItemValidation validation)
        {
            if (string.IsNullOrWhiteSpace(validation.Message))
                return true;

            ralraRex.CommonEx.Base.Validation.ValidationArgs validationArgs = new ralraRex.CommonEx.Base.Validation.ValidationArgs(EditObject);
            validationArgs.AddError(validation.ValidationType == EKizItemValidationType.Error
                ? new InvalidKizGTINImportValidationError(validation.Message)
                : new InvalidKizGTINImportValidationWarning(validation.Message) as ralraRex.CommonEx.Base.Validation.IValidationError);

            return ralraRex.CommonEx.Base.Validation.ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs);
        }

        /// <summary>
        /// Public entry point for the same item validation used through the document's ValidateItem
        /// hook.
        /// </summary>
        public void ValidateItemBase(object sender, ralraRex.CommonEx.Base.Validation.ValidationArgs e)
        {
            ValidateItem(sender, e);
        }

        #region Элементы управления
        private System.ComponentModel.IContainer components;
        [ControlName("Закладки")]
        private System.Windows.Forms.TabControl tabControl1;
        [ControlName("Закладка 'Документ'")]
        private System.Windows.Forms.TabPage tabPage1;
        [ControlName("Закладка 'Дополнительно'")]
        private System.Windows.Forms.TabPage tabPage2;
        [ControlName("Кому")]
        private System.Windows.Forms.GroupBox gbTo;
        [ControlName("Выбор контрагента")]
        private ralraRex.CommonEx.Controls.StoreContractor storeContractor;
        [ControlName("Дата документа")]
        private ralraRex.MetaData.Controls.DateControl dtpDate;
        [ControlName("", false)]
        private System.Windows.Forms.Label ralraRexLabel11;
        [ControlName("", false)]
        private System.Windows.Forms.Label labelNumber;
        [ControlName("", false)]
        private System.Windows.Forms.Label label2;
        [ControlName("Комментарий")]
        private System.Windows.Forms.TextBox txtComment;
        /// <summary>
        /// Bound to the document's Items list, and its row indexes are used as indexes into that
        /// list elsewhere in this form.
        /// </summary>
        [ControlName("Детали документа")]
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl grdItems;
        [ControlName("", false)]
        private System.Windows.Forms.Panel pTotal;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumVatSal;
        [ControlName("", false)]
        private System.Windows.Forms.Label label6;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumSal;
        [ControlName("", false)]
        private System.Windows.Forms.Label label5;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumVatSup;
        [ControlName("", false)]
        private System.Windows.Forms.Label label4;
        [ControlName("", false)]
        private System.Windows.Forms.Label label1;
        [ControlName("", false)]
        private System.Windows.Forms.Label labelVat;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbAvgRetailAdprice;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumSupVat;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumSalVat;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumSupByVatRate;
        [ControlName("", false)]
        private System.Windows.Forms.TextBox tbSumSup;
        [ControlName("", false)]
        private System.Windows.Forms.Label ralraRexLabel5;
        [ControlName("", false)]
        private System.Windows.Forms.Label labelTotal;
        [ControlName("", false)]
        private System.Windows.Forms.Label label7;
        [ControlName("Модель ценообразования")]
        private ralraRex.Pricing.Client.UCPricingModelSelect pricingModelSelect;
        [ControlName("Мнемокод документа")]
        private System.Windows.Forms.TextBox beNumber;
        [ControlName("", false)]
        private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel8;
        [ControlName("Выбор места хранения")]
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl storePlaceSelect;
        [ControlName("Добавление номенклатуры")]
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Search panel for goods. Chosen goods reach textSearch_ValuesChanged, and its IsScanned
        /// flag is read in ProcessCmdKey.
        /// </summary>
        [ControlName("Поиск")]
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel textSearch;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpdscMol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonKiz;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the rest is left to the base form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also attaches the Load, date, store, pricing-model, search and
        /// KIZ-button handlers that the logic above relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportRemains));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.ralraRexLabel8 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.storePlaceSelect = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.pricingModelSelect = new ralraRex.Pricing.Client.UCPricingModelSelect();
            this.beNumber = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.gbTo = new System.Windows.Forms.GroupBox();
            this.storeContractor = new ralraRex.CommonEx.Controls.StoreContractor();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.ralraRexLabel11 = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.mpdscMol = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grdItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.pTotal = new System.Windows.Forms.Panel();
            this.tbSumSupByVatRate = new System.Windows.Forms.TextBox();
            this.tbAvgRetailAdprice = new System.Windows.Forms.TextBox();
            this.tbSumVatSal = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbSumSal = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbSumVatSup = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSumSupVat = new System.Windows.Forms.TextBox();
            this.tbSumSalVat = new System.Windows.Forms.TextBox();
            this.tbSumSup = new System.Windows.Forms.TextBox();
            this.ralraRexLabel5 = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelVat = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textSearch = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.buttonKiz = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pBottom.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbTo.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pTotal.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(731, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(806, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(656, 3);
            // 
            // pBottom
            // 
            this.pBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pBottom.Dock = System.Windows.Forms.DockStyle.None;
            this.pBottom.Location = new System.Drawing.Point(0, 433);
            this.pBottom.Size = new System.Drawing.Size(884, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(488, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(572, 3);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(884, 129);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.ralraRexLabel8);
            this.tabPage1.Controls.Add(this.storePlaceSelect);
            this.tabPage1.Controls.Add(this.pricingModelSelect);
            this.tabPage1.Controls.Add(this.beNumber);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.gbTo);
            this.tabPage1.Controls.Add(this.dtpDate);
            this.tabPage1.Controls.Add(this.ralraRexLabel11);
            this.tabPage1.Controls.Add(this.labelNumber);
            this.tabPage1.Controls.Add(this.mpdscMol);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(876, 103);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Документ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(393, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Ответственный:";
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.Location = new System.Drawing.Point(399, 80);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new System.Drawing.Size(89, 13);
            this.ralraRexLabel8.TabIndex = 50;
            this.ralraRexLabel8.Text = "Место хранения";
            // 
            // storePlaceSelect
            // 
            this.storePlaceSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.storePlaceSelect.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.storePlaceSelect.FocusAfterSelectEntity = true;
            this.storePlaceSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.storePlaceSelect.Location = new System.Drawing.Point(494, 77);
            this.storePlaceSelect.Name = "storePlaceSelect";
            this.storePlaceSelect.PluginMnemocode = "STORE_PLACE_NEW";
            this.storePlaceSelect.SelectNextControlAfterSelectEntity = false;
            this.storePlaceSelect.Size = new System.Drawing.Size(298, 20);
            this.storePlaceSelect.TabIndex = 49;
            this.storePlaceSelect.TabStop = false;
            this.storePlaceSelect.UseEnterToOpenPlugin = true;
            this.storePlaceSelect.UseSpaceToOpenPlugin = true;
            // 
            // pricingModelSelect
            // 
            this.pricingModelSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.pricingModelSelect.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.pricingModelSelect.FocusAfterSelectEntity = true;
            this.pricingModelSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.pricingModelSelect.Location = new System.Drawing.Point(156, 77);
            this.pricingModelSelect.Name = "pricingModelSelect";
            this.pricingModelSelect.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.pricingModelSelect.SelectNextControlAfterSelectEntity = false;
            this.pricingModelSelect.Size = new System.Drawing.Size(231, 20);
            this.pricingModelSelect.TabIndex = 15;
            this.pricingModelSelect.UseEnterToOpenPlugin = true;
            this.pricingModelSelect.UseSpaceToOpenPlugin = true;
            this.pricingModelSelect.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.pricingModelSelect_BeforePluginShow);
            this.pricingModelSelect.ValueChanged += new System.EventHandler(this.pricingModelSelect_ValueChanged);
            // 
            // beNumber
            // 
            this.beNumber.BackColor = System.Drawing.SystemColors.Window;
            this.beNumber.Location = new System.Drawing.Point(443, 17);
            this.beNumber.Name = "beNumber";
            this.beNumber.ReadOnly = true;
            this.beNumber.Size = new System.Drawing.Size(180, 20);
            this.beNumber.TabIndex = 14;
            this.beNumber.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(142, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "Модель ценообразования:";
            // 
            // gbTo
            // 
            this.gbTo.Controls.Add(this.storeContractor);
            this.gbTo.Location = new System.Drawing.Point(8, 6);
            this.gbTo.Name = "gbTo";
            this.gbTo.Size = new System.Drawing.Size(379, 65);
            this.gbTo.TabIndex = 10;
            this.gbTo.TabStop = false;
            this.gbTo.Text = "Кому";
            // 
            // storeContractor
            // 
            this.storeContractor.ClosePlugin = false;
            this.storeContractor.ContractorId = null;
            this.storeContractor.DocumentTypeId = 30;
            this.storeContractor.Location = new System.Drawing.Point(12, 11);
            this.storeContractor.Name = "storeContractor";
            this.storeContractor.NotContractorId = null;
            this.storeContractor.Size = new System.Drawing.Size(356, 50);
            this.storeContractor.StoreTypeCheckMode = 1;
            this.storeContractor.TabIndex = 0;
            this.storeContractor.TabStop = false;
            this.storeContractor.UsingOnlyMyStores = false;
            this.storeContractor.ValueChanged += new System.EventHandler(this.storeContractor_ValueChanged);
            // 
            // dtpDate
            // 
            this.dtpDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 10;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2008;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(671, 17);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(0L);
            this.dtpDate.MinDate = new System.DateTime(0L);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(121, 20);
            this.dtpDate.TabIndex = 9;
            this.dtpDate.Text = "05072006";
            this.dtpDate.Value = new System.DateTime(2006, 7, 5, 0, 0, 0, 0);
            this.dtpDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
            // 
            // ralraRexLabel11
            // 
            this.ralraRexLabel11.AutoSize = true;
            this.ralraRexLabel11.Location = new System.Drawing.Point(629, 20);
            this.ralraRexLabel11.Name = "ralraRexLabel11";
            this.ralraRexLabel11.Size = new System.Drawing.Size(36, 13);
            this.ralraRexLabel11.TabIndex = 8;
            this.ralraRexLabel11.Text = "Дата:";
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(393, 20);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(44, 13);
            this.labelNumber.TabIndex = 7;
            this.labelNumber.Text = "Номер:";
            // 
            // mpdscMol
            // 
            this.mpdscMol.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpdscMol.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.mpdscMol.FocusAfterSelectEntity = true;
            this.mpdscMol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpdscMol.Location = new System.Drawing.Point(494, 47);
            this.mpdscMol.Name = "mpdscMol";
            this.mpdscMol.PluginMnemocode = "EMPLOYEE";
            this.mpdscMol.SelectNextControlAfterSelectEntity = false;
            this.mpdscMol.Size = new System.Drawing.Size(298, 20);
            this.mpdscMol.TabIndex = 51;
            this.mpdscMol.UseEnterToOpenPlugin = true;
            this.mpdscMol.UseSpaceToOpenPlugin = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.txtComment);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(876, 103);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Дополнительно";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtComment
            // 
            this.txtComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComment.Location = new System.Drawing.Point(3, 3);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(870, 97);
            this.txtComment.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Комментарий:";
            // 
            // grdItems
            // 
            this.grdItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdItems.DataSource = null;
            this.grdItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdItems.DoNotUseCustomRowHeader = false;
            this.grdItems.Location = new System.Drawing.Point(0, 154);
            this.grdItems.Mnemocode = "IMPORT_REMAINS_ITEM";
            this.grdItems.Name = "grdItems";
            this.grdItems.ObjectList = null;
            this.grdItems.SearchingEnabled = true;
            this.grdItems.Size = new System.Drawing.Size(884, 197);
            this.grdItems.SupportsSorting = true;
            this.grdItems.TabIndex = 5;
            // 
            // pTotal
            // 
            this.pTotal.Controls.Add(this.tbSumSupByVatRate);
            this.pTotal.Controls.Add(this.tbAvgRetailAdprice);
            this.pTotal.Controls.Add(this.tbSumVatSal);
            this.pTotal.Controls.Add(this.label6);
            this.pTotal.Controls.Add(this.tbSumSal);
            this.pTotal.Controls.Add(this.label5);
            this.pTotal.Controls.Add(this.tbSumVatSup);
            this.pTotal.Controls.Add(this.label4);
            this.pTotal.Controls.Add(this.tbSumSupVat);
            this.pTotal.Controls.Add(this.tbSumSalVat);
            this.pTotal.Controls.Add(this.tbSumSup);
            this.pTotal.Controls.Add(this.ralraRexLabel5);
            this.pTotal.Controls.Add(this.labelTotal);
            this.pTotal.Controls.Add(this.label7);
            this.pTotal.Controls.Add(this.labelVat);
            this.pTotal.Controls.Add(this.label1);
            this.pTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pTotal.Location = new System.Drawing.Point(0, 351);
            this.pTotal.Name = "pTotal";
            this.pTotal.Size = new System.Drawing.Size(884, 110);
            this.pTotal.TabIndex = 6;
            // 
            // tbSumSupByVatRate
            // 
            this.tbSumSupByVatRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSupByVatRate.Location = new System.Drawing.Point(4, 19);
            this.tbSumSupByVatRate.Name = "tbSumSupByVatRate";
            this.tbSumSupByVatRate.ReadOnly = true;
            this.tbSumSupByVatRate.Size = new System.Drawing.Size(281, 20);
            this.tbSumSupByVatRate.TabIndex = 7;
            this.tbSumSupByVatRate.TabStop = false;
            // 
            // tbAvgRetailAdprice
            // 
            this.tbAvgRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAvgRetailAdprice.Location = new System.Drawing.Point(4, 58);
            this.tbAvgRetailAdprice.Name = "tbAvgRetailAdprice";
            this.tbAvgRetailAdprice.ReadOnly = true;
            this.tbAvgRetailAdprice.Size = new System.Drawing.Size(90, 20);
            this.tbAvgRetailAdprice.TabIndex = 9;
            this.tbAvgRetailAdprice.TabStop = false;
            // 
            // tbSumVatSal
            // 
            this.tbSumVatSal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSumVatSal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumVatSal.Location = new System.Drawing.Point(631, 58);
            this.tbSumVatSal.Name = "tbSumVatSal";
            this.tbSumVatSal.ReadOnly = true;
            this.tbSumVatSal.Size = new System.Drawing.Size(111, 20);
            this.tbSumVatSal.TabIndex = 15;
            this.tbSumVatSal.TabStop = false;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(628, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Сумма НДС розн.:";
            // 
            // tbSumSal
            // 
            this.tbSumSal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSumSal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSal.Location = new System.Drawing.Point(504, 58);
            this.tbSumSal.Name = "tbSumSal";
            this.tbSumSal.ReadOnly = true;
            this.tbSumSal.Size = new System.Drawing.Size(111, 20);
            this.tbSumSal.TabIndex = 13;
            this.tbSumSal.TabStop = false;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(501, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Сумма розн. б/НДС:";
            // 
            // tbSumVatSup
            // 
            this.tbSumVatSup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSumVatSup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumVatSup.Location = new System.Drawing.Point(631, 19);
            this.tbSumVatSup.Name = "tbSumVatSup";
            this.tbSumVatSup.ReadOnly = true;
            this.tbSumVatSup.Size = new System.Drawing.Size(111, 20);
            this.tbSumVatSup.TabIndex = 11;
            this.tbSumVatSup.TabStop = false;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(628, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Сумма НДС пост.:";
            // 
            // tbSumSupVat
            // 
            this.tbSumSupVat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSumSupVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSupVat.Location = new System.Drawing.Point(761, 19);
            this.tbSumSupVat.Name = "tbSumSupVat";
            this.tbSumSupVat.ReadOnly = true;
            this.tbSumSupVat.Size = new System.Drawing.Size(111, 20);
            this.tbSumSupVat.TabIndex = 3;
            this.tbSumSupVat.TabStop = false;
            // 
            // tbSumSalVat
            // 
            this.tbSumSalVat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSumSalVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSalVat.Location = new System.Drawing.Point(761, 58);
            this.tbSumSalVat.Name = "tbSumSalVat";
            this.tbSumSalVat.ReadOnly = true;
            this.tbSumSalVat.Size = new System.Drawing.Size(111, 20);
            this.tbSumSalVat.TabIndex = 5;
            this.tbSumSalVat.TabStop = false;
            // 
            // tbSumSup
            // 
            this.tbSumSup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbSumSup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSup.Location = new System.Drawing.Point(504, 19);
            this.tbSumSup.Name = "tbSumSup";
            this.tbSumSup.ReadOnly = true;
            this.tbSumSup.Size = new System.Drawing.Size(111, 20);
            this.tbSumSup.TabIndex = 1;
            this.tbSumSup.TabStop = false;
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Location = new System.Drawing.Point(501, 3);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(111, 13);
            this.ralraRexLabel5.TabIndex = 0;
            this.ralraRexLabel5.Text = "Сумма пост. б/НДС:";
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.labelTotal.AutoSize = true;
            this.labelTotal.Location = new System.Drawing.Point(758, 3);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(73, 13);
            this.labelTotal.TabIndex = 2;
            this.labelTotal.Text = "Сумма пост.:";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(758, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Сумма розн.:";
            // 
            // labelVat
            // 
            this.labelVat.AutoSize = true;
            this.labelVat.Location = new System.Drawing.Point(3, 3);
            this.labelVat.Name = "labelVat";
            this.labelVat.Size = new System.Drawing.Size(102, 13);
            this.labelVat.TabIndex = 6;
            this.labelVat.Text = "Суммы НДС пост.:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Средняя наценка:";
            // 
            // buttonKiz
            // 
            this.buttonKiz.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonKiz.Image = ((System.Drawing.Image)(resources.GetObject("buttonKiz.Image")));
            this.buttonKiz.Location = new System.Drawing.Point(0, 0);
            this.buttonKiz.Name = "buttonKiz";
            this.buttonKiz.Size = new System.Drawing.Size(40, 26);
            this.buttonKiz.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonKiz, "Ввод КИЗ(F6)");
            this.buttonKiz.UseVisualStyleBackColor = true;
            this.buttonKiz.Click += new System.EventHandler(this.ButtonKizClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textSearch);
            this.panel1.Controls.Add(this.buttonKiz);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 129);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(884, 25);
            this.panel1.TabIndex = 7;
            // 
            // textSearch
            // 
            this.textSearch.AutoSize = true;
            this.textSearch.BackColor = System.Drawing.SystemColors.Window;
            this.textSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.textSearch.ExcludeGoodsNotForSale = false;
            this.textSearch.IsScanned = false;
            this.textSearch.KizEnabled = false;
            this.textSearch.KizPresenter = null;
            this.textSearch.KizSpecialValidation = false;
            this.textSearch.Location = new System.Drawing.Point(0, 0);
            this.textSearch.MaximumSize = new System.Drawing.Size(0, 26);
            this.textSearch.MinimumSize = new System.Drawing.Size(400, 26);
            this.textSearch.Name = "textSearch";
            this.textSearch.SearchPlugin = default(ralraRex.Client.Core.Controls.SearchPlugin);
            this.textSearch.ShowNotFound = true;
            this.textSearch.Size = new System.Drawing.Size(884, 26);
            this.textSearch.TabIndex = 16;
            this.textSearch.ValuesChanged += new System.EventHandler<ralraRex.Client.Core.Controls.ValuesChangedEventArgs>(this.textSearch_ValuesChanged);
            this.textSearch.BeforePluginShow += new System.EventHandler<ralraRex.Client.Core.Controls.BeforePluginShowEventArgs>(this.textSearch_BeforePluginShow);
            // 
            // FrmImportRemains
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 461);
            this.Controls.Add(this.grdItems);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pTotal);
            this.Controls.Add(this.tabControl1);
            this.Name = "FrmImportRemains";
            this.Text = "Ввод остатков";
            this.Load += new System.EventHandler(this.FrmImportRemains_Load);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.pTotal, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.grdItems, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.gbTo.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.pTotal.ResumeLayout(false);
            this.pTotal.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adapts the shared add-items logic to this form. Quantity, pricing, editing and
        /// recalculation go back to the form, so added items follow the same rules as items edited
        /// by hand.
        /// </summary>
        private class AddItemsHelperImportRemains : AddItemsHelper<IMPORT_REMAINS_ITEM>
        {
            private readonly FrmImportRemains _importRemainsForm;
            private ValuesChangedEventArgs _valuesChangedEventArgs;

            public AddItemsHelperImportRemains(FrmImportRemains importRemainsForm, ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _importRemainsForm = importRemainsForm;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            protected override bool IsDuplicate(IMPORT_REMAINS_ITEM sourceItem, IMPORT_REMAINS_ITEM newItem)
            {
                // Never reports a duplicate, so an added goods is never treated as the same as a
                // row already in the document.
                return false;
            }

            protected override decimal GetItemQuantity(IMPORT_REMAINS_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(IMPORT_REMAINS_ITEM item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            protected override bool InitItem(IMPORT_REMAINS_ITEM item)
            {
                // The register price is computed from the item and the form's current document.
                item.REGISTER_PRICE = _importRemainsForm.Controller.GetRegisterPrice(item, (IMPORT_REMAINS)_importRemainsForm.EditObject);
                return true;
            }

            public override bool EditSingleItem(IMPORT_REMAINS_ITEM editingItem, IMPORT_REMAINS_ITEM newItem, EEditMode itemEditMode)
            {
                // Uses the same dialog and copy-on-OK behaviour as editing from the grid.
                return _importRemainsForm.EditItem(itemEditMode, editingItem);
            }

            protected override void CalculateItem(IMPORT_REMAINS_ITEM editingItem, IMPORT_REMAINS_ITEM newItem, EEditMode itemEditMode)
            {
                // Recalculation is done by the form's CalculateItem, which needs the form's
                // calculator to exist.
                _importRemainsForm.CalculateItem(editingItem);
            }

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }

            protected override bool AllowEditSingleItemByBarcode
            {
                // Editing a single item by barcode is allowed.
                get { return true; }
            }

            public void SetValuesChangedArgs(ValuesChangedEventArgs value)
            {
                _valuesChangedEventArgs = value;
            }
        }
    }
}
