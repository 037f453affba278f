/*
 * Edits a bill header and its item lines for BillController through the IBaseFormMethods cycle.
 * Object2Control loads the BILL into the controls and binds its Items to the grid, and
 * Control2Object writes the header back. Line edits go through a BillItemFormNew dialog, which is
 * given CalculateItem as its price callback. CalculateItem uses a BillItemCalculator that is
 * cached per store and initialised with the current bill. Deleting a line also releases its
 * reserve through the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;

namespace ralraRex.InvoiceOut.Bill.New.Client
{
    /// <summary>
    /// Счёт (форма BillController): номер, дата, склад, покупатель, дата окончания резерва,
    /// комментарий и строки счёта. Строка правится в BillItemFormNew; цены строки без партии и
    /// прайс-листа пересчитывает модель ценообразования склада, суммы строки - количество на цену.
    /// </summary>
    public class BillFormNew : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// The bill loaded by Object2Control. Item editing, deletion and the calculator all read
        /// it, so Object2Control must run first.
        /// </summary>
        private BILL _bill;
        private BillItemCalculator _calculator;
        /// <summary>
        /// The store the cached calculator was built for. The starting value -1 means no calculator
        /// has been built yet.
        /// </summary>
        private long _calculatorStore = -1;

        private readonly TextBox tbNumber;
        private readonly DateTimePicker dtpDate;
        private readonly MetaPluginDictionarySelectControl mpStore;
        private readonly MetaPluginDictionarySelectControl mpContractor;
        private readonly DateTimePicker dtpEndReservation;
        private readonly TextBox tbComment;
        private readonly DataGridView gridItems;
        private readonly Button bEditItem;
        private readonly Button bDeleteItem;

        public BillFormNew()
        {
            ClientSize = new Size(820, 520);
            tbNumber = new TextBox { Location = new Point(110, 10), Size = new Size(150, 20) };
            dtpDate = new DateTimePicker { Location = new Point(320, 10), Size = new Size(150, 20), Format = DateTimePickerFormat.Short };
            mpStore = new MetaPluginDictionarySelectControl { Location = new Point(110, 37), Size = new Size(360, 20), PluginMnemocode = "STORE" };
            mpContractor = new MetaPluginDictionarySelectControl { Location = new Point(110, 64), Size = new Size(360, 20), PluginMnemocode = "CONTRACTOR" };
            dtpEndReservation = new DateTimePicker { Location = new Point(620, 10), Size = new Size(150, 20), Format = DateTimePickerFormat.Short };
            tbComment = new TextBox { Location = new Point(110, 91), Size = new Size(700, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            gridItems = new DataGridView
            {
                Location = new Point(10, 120),
                Size = new Size(800, 330),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            // AutoGenerateColumns is off, so each DataPropertyName must match a BILL_ITEM property
            // name, or that column stays empty.
            AddColumn("GOODS", "Товар", 330);
            AddColumn("QUANTITY", "Кол-во", 80);
            AddColumn("PRICE_SAL", "Цена с НДС", 100);
            AddColumn("RETAIL_SUM_VAT", "Сумма с НДС", 110);
            bEditItem = new Button { Text = "Изменить", Location = new Point(10, 458), Size = new Size(90, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            bDeleteItem = new Button { Text = "Удалить", Location = new Point(106, 458), Size = new Size(90, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            bEditItem.Click += (s, e) => EditCurrentItem();
            bDeleteItem.Click += (s, e) => DeleteCurrentItem();
            // A double-click on the header row has RowIndex -1 and is ignored.
            gridItems.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) EditCurrentItem(); };

            Controls.Add(new Label { Text = "Номер:", AutoSize = true, Location = new Point(10, 13) });
            Controls.Add(new Label { Text = "Дата:", AutoSize = true, Location = new Point(275, 13) });
            Controls.Add(new Label { Text = "Резерв до:", AutoSize = true, Location = new Point(550, 13) });
            Controls.Add(new Label { Text = "Склад:", AutoSize = true, Location = new Point(10, 40) });
            Controls.Add(new Label { Text = "Покупатель:", AutoSize = true, Location = new Point(10, 67) });
            Controls.Add(new Label { Text = "Комментарий:", AutoSize = true, Location = new Point(10, 94) });
            Controls.AddRange(new Control[] { tbNumber, dtpDate, dtpEndReservation, mpStore, mpContractor, tbComment, gridItems, bEditItem, bDeleteItem });
        }

        private void AddColumn(string property, string header, int width)
        {
            gridItems.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width });
        }

        private BillController Controller
        {
            // _controller comes from BaseForm and is null when the form is not driven by a
            // BillController. ValidateObject and DeleteCurrentItem both handle that case.
            get { return _controller as BillController; }
        }

        public string DocumentType
        {
            get { return "Счёт"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            _bill = (BILL)editObject;
            tbNumber.Text = _bill.DOC_NUM;
            // DateTimePicker throws when Value is below MinDate, so an unset date (for example
            // DateTime.MinValue) is shown as today.
            dtpDate.Value = _bill.DOC_DATE < dtpDate.MinDate ? DateTime.Today : _bill.DOC_DATE;
            // An unset end date falls back to the date set just above, so this line has to run
            // after dtpDate is filled.
            dtpEndReservation.Value = _bill.END_RESERVATION_DATE < dtpEndReservation.MinDate ? dtpDate.Value : _bill.END_RESERVATION_DATE;
            if (mpStore.Id != _bill.ID_STORE)
                mpStore.Id = _bill.ID_STORE;
            if (mpContractor.Id != _bill.ID_CONTRACTOR)
                mpContractor.Id = _bill.ID_CONTRACTOR;
            tbComment.Text = _bill.COMMENT;
            RefreshItems();
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var bill = (BILL)editObject;
            // The number is trimmed but the comment is saved as typed.
            bill.DOC_NUM = tbNumber.Text.Trim();
            bill.DOC_DATE = dtpDate.Value;
            bill.END_RESERVATION_DATE = dtpEndReservation.Value;
            bill.ID_STORE = mpStore.Id;
            bill.ID_CONTRACTOR = mpContractor.Id;
            bill.COMMENT = tbComment.Text;
        }

        public void SetControlsState(bool canModify)
        {
            tbNumber.ReadOnly = !canModify;
            dtpDate.Enabled = dtpEndReservation.Enabled = canModify;
            // The store of a bill with lines is fixed: the lines are reserved on it.
            mpStore.Enabled = canModify && (_bill == null || _bill.Items.Count == 0);
            mpContractor.Enabled = canModify;
            tbComment.ReadOnly = !canModify;
            // The edit button stays enabled so a line can still be opened read-only.
            // EditCurrentItem passes CanModify and drops the dialog result when editing is not
            // allowed.
            bDeleteItem.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // With no controller, every object is accepted.
            return Controller == null || Controller.ValidateObject((BILL)editObject, null);
        }

        private void RefreshItems()
        {
            gridItems.DataSource = null;
            // BindingList wraps _bill.Items without copying, so the grid shows the bill's own
            // list. The wrapper is rebuilt after every change made to _bill.Items directly.
            gridItems.DataSource = new BindingList<BILL_ITEM>(_bill.Items);
        }

        private BILL_ITEM CurrentItem
        {
            // Null when the grid has no current row. Both edit and delete then do nothing.
            get { return gridItems.CurrentRow == null ? null : gridItems.CurrentRow.DataBoundItem as BILL_ITEM; }
        }

        /// <summary>
        /// Источник цены строки: партия, если строка взята из партии; прайс-лист счёта; иначе
        /// справочник товаров.
        /// </summary>
        private static PriceSource GetPriceSource(BILL bill, BILL_ITEM item)
        {
            // A line taken from a lot is Lot regardless of the bill. Otherwise a non-empty
            // ID_PRICE_LIST_TYPE on the bill gives PriceList, and an empty one gives Goods.
            if (item.ID_LOT_GLOBAL != Guid.Empty)
                return PriceSource.Lot;
            return bill.ID_PRICE_LIST_TYPE != Guid.Empty ? PriceSource.PriceList : PriceSource.Goods;
        }

        private void EditCurrentItem()
        {
            BILL_ITEM item = CurrentItem;
            if (item == null)
                return;
            using (var form = new BillItemFormNew())
            {
                form.Init(item, null, CanModify, EEditMode.Edit,
                    new BillItemEnvironment(GetPriceSource(_bill, item), null, CalculateItem));
                if (form.ShowDialog(this) != DialogResult.OK || !CanModify)
                    return;
                // The dialog returns its own Item, which replaces the original line at the same
                // position in the list.
                int index = _bill.Items.IndexOf(item);
                _bill.Items[index] = form.Item;
            }
            RefreshItems();
        }

        private void DeleteCurrentItem()
        {
            BILL_ITEM item = CurrentItem;
            if (item == null || !CanModify)
                return;
            if (MessageBox.Show(this, "Удалить строку \"" + item.GOODS + "\"?", DocumentType,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The line is removed from the bill before its reserve is released. Without a
            // controller it is only removed from the list, and no reserve call is made.
            _bill.Items.Remove(item);
            if (Controller != null)
                Controller.Reserve.DelReserve(_bill, new System.Collections.Generic.List<ralraRex.CommonEx.DocumentReserve.IReserveDocItem> { item });
            RefreshItems();
        }

        /// <summary>
        /// Цены строки, которые можно менять (товар из справочника или динамического прайса),
        /// пересчитывает модель ценообразования склада счёта: от наценки (hasAdprice), от розничной
        /// цены (hasRetailPrice), иначе от наценки поставщика. Сумма строки - количество на цену с НДС.
        /// </summary>
        public void CalculateItem(BILL_ITEM item, PriceSource priceSource, bool hasAdprice, bool hasRetailPrice)
        {
            // When the price source does not allow editing pricing entries, for example a Lot
            // line, only the line sum below is recomputed.
            if (BillItemEnvironment.CanEditPricingEntries(priceSource, null))
            {
                BillItemCalculator calculator = GetCalculator();
                if (calculator != null)
                {
                    // The checks override one another in order. With both flags set, "ЦРсНДС" is
                    // used. If the chosen entry is missing from the model, the prices are left
                    // unchanged.
                    PricingEntry entry = calculator.Entries.Find("КВ");
                    if (hasAdprice)
                        entry = calculator.Entries.Find("ПРНац");
                    if (hasRetailPrice)
                        entry = calculator.Entries.Find("ЦРсНДС");
                    if (entry != null)
                    {
                        // One calculator serves every line, so the target line must be set before
                        // each CalcEntry.
                        calculator.PricingItem = item;
                        calculator.CalcEntry(entry, entry.Value, hasAdprice, hasRetailPrice);
                    }
                }
            }
            // Rounded to kopecks away from zero. For example, 3 × 10.255 = 30.765 gives 30.77,
            // where banker's rounding would give 30.76.
            item.RETAIL_SUM_VAT = Math.Round(item.QUANTITY * item.PRICE_SAL, 2, MidpointRounding.AwayFromZero);
        }

        private BillItemCalculator GetCalculator()
        {
            // Without a store (ID_STORE 0) there is no pricing model, so CalculateItem updates
            // only the sum.
            if (_bill == null || _bill.ID_STORE == 0)
                return null;
            // The calculator is rebuilt only when the bill's store changes. The model comes from
            // CachedPricing.GetModelIdByStoreId for that store.
            if (_calculator == null || _calculatorStore != _bill.ID_STORE)
            {
                long modelId = CachedPricing.GetModelIdByStoreId(_bill.ID_STORE);
                // The factory passed to LinkedPricingModels builds a calculator for a linked model
                // id. The lambda reads the _bill field when it runs, so it uses whichever bill is
                // current at that moment.
                _calculator = new BillItemCalculator(modelId, new LinkedPricingModels(modelId, id =>
                {
                    var linked = new BillItemCalculator(id, null);
                    linked.Init(_bill);
                    return linked;
                }));
                _calculator.Init(_bill);
                // Recorded only after Init, so a failed build is retried on the next call.
                _calculatorStore = _bill.ID_STORE;
            }
            return _calculator;
        }
    }
}
