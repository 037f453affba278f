/*
 * An edit dialog for one invoice line; the caller must call InitForm before showing it, since
 * every handler works on the copy that InitForm creates. Changes in the quantity and discount
 * boxes flow through Recalc into that copy, into the reserve callback and into the owning invoice
 * form's recalculation, and ShowValues then mirrors the resulting remains, prices and sum. The
 * price button runs the supplied price source first and then the same Recalc path. OK checks the
 * quantity and, for a batch already on the invoice, adds the earlier quantity before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Строка расходной накладной: товар и партия (только просмотр), остаток, количество и скидка;
    /// цена со скидкой и суммы пересчитываются формой накладной (RecalcInvoiceOutItem), цену заново
    /// берёт её источник цены. Правится копия строки, ОК отдаёт её в Item. Если партия уже есть в
    /// накладной (newItem), вводится добавляемое количество, и к нему прибавляется уже подобранное.
    /// </summary>
    public class InvoiceOutItemFormNew : Form
    {
        private INVOICE_OUT_ITEM _item;
        /// <summary>
        /// The line as passed in, kept to read the quantity already picked when the batch is on the
        /// invoice; it is never written here.
        /// </summary>
        private INVOICE_OUT_ITEM _originalItem;
        private InvoiceOutForm _parent;
        private Action<INVOICE_OUT_ITEM> _getPrice;
        private Action<IReserveDocItem> _updateReserve;
        /// <summary>
        /// True when the dialog takes an added quantity for a batch already on the invoice rather
        /// than the line's total.
        /// </summary>
        private bool _alreadyCounted;
        private bool _canModify;
        /// <summary>
        /// Raised while InitForm sets the boxes, so the ValueChanged handlers do not run Recalc on
        /// the initial values.
        /// </summary>
        private bool _loading;

        private readonly Label lblGoods;
        private readonly Label lblLot;
        private readonly Label lblRemains;
        private readonly NumericUpDown neQuantity;
        private readonly NumericUpDown neDiscount;
        private readonly TextBox tbLotPrice;
        private readonly TextBox tbPrice;
        private readonly TextBox tbSum;
        private readonly Label labelStatusBar;
        private readonly Button bPrice;
        private readonly Button bOk;

        public InvoiceOutItemFormNew()
        {
            Text = "Строка расходной накладной";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(470, 260);
            lblGoods = new Label { Location = new Point(10, 10), Size = new Size(450, 30) };
            lblLot = new Label { Location = new Point(10, 42), Size = new Size(450, 18) };
            lblRemains = new Label { Location = new Point(280, 69), AutoSize = true };
            neQuantity = new NumericUpDown { Location = new Point(160, 66), Size = new Size(110, 20), Maximum = 100000000m };
            neDiscount = new NumericUpDown { Location = new Point(160, 92), Size = new Size(110, 20), Maximum = 100m, DecimalPlaces = 2 };
            tbLotPrice = new TextBox { Location = new Point(160, 118), Size = new Size(110, 20), ReadOnly = true };
            bPrice = new Button { Text = "Пересчитать цену", Location = new Point(280, 117), Size = new Size(130, 23) };
            tbPrice = new TextBox { Location = new Point(160, 144), Size = new Size(110, 20), ReadOnly = true };
            tbSum = new TextBox { Location = new Point(160, 170), Size = new Size(110, 20), ReadOnly = true };
            labelStatusBar = new Label { Location = new Point(10, 230), AutoSize = true, Visible = false };
            bOk = new Button { Text = "OK", Location = new Point(304, 225), Size = new Size(75, 23) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(385, 225), Size = new Size(75, 23) };
            // A quantity change also refreshes the reserve; a discount change only reprices.
            neQuantity.ValueChanged += (s, e) => Recalc(true);
            neDiscount.ValueChanged += (s, e) => Recalc(false);
            bPrice.Click += (s, e) => RecalcPrice();
            bOk.Click += bOk_Click;

            Controls.Add(new Label { Text = "Количество:", AutoSize = true, Location = new Point(10, 69) });
            Controls.Add(new Label { Text = "Скидка, %:", AutoSize = true, Location = new Point(10, 95) });
            Controls.Add(new Label { Text = "Цена без скидки:", AutoSize = true, Location = new Point(10, 121) });
            Controls.Add(new Label { Text = "Цена со скидкой:", AutoSize = true, Location = new Point(10, 147) });
            Controls.Add(new Label { Text = "Сумма:", AutoSize = true, Location = new Point(10, 173) });
            Controls.AddRange(new Control[] { lblGoods, lblLot, lblRemains, neQuantity, neDiscount, tbLotPrice, bPrice, tbPrice, tbSum, labelStatusBar, bOk, bCancel });
            CancelButton = bCancel;
        }

        /// <summary>
        /// Правленая копия строки.
        /// </summary>
        public INVOICE_OUT_ITEM Item
        {
            get { return _item; }
        }

        public void InitForm(INVOICE_OUT invoiceOut, INVOICE_OUT_ITEM item, INVOICE_OUT_ITEM newItem, EEditMode editMode, bool canModify,
            Action<INVOICE_OUT_ITEM> getPrice, InvoiceOutForm parent, Action<IReserveDocItem> updateReserve)
        {
            _originalItem = item;
            _item = new INVOICE_OUT_ITEM();
            item.CopyTo(_item);
            // The global ids are assigned again after CopyTo, so the copy keeps the identity of
            // the line it edits.
            _item.ID_INVOICE_OUT_ITEM_GLOBAL = item.ID_INVOICE_OUT_ITEM_GLOBAL;
            _item.ID_INVOICE_OUT_GLOBAL = item.ID_INVOICE_OUT_GLOBAL;
            _canModify = canModify;
            _getPrice = getPrice;
            _parent = parent;
            _updateReserve = updateReserve;
            // Example: the invoice already holds 5 of a batch and newItem carries 2; the box shows
            // 2, the status bar shows 5, and OK later stores 2 (or whatever was typed) plus 5.
            _alreadyCounted = editMode == EEditMode.Edit && newItem != null && newItem != item;
            if (_alreadyCounted)
            {
                _item.QUANTITY = newItem.QUANTITY;
                labelStatusBar.Text = string.Format("Уже подобрано: {0}", _originalItem.QUANTITY);
                labelStatusBar.Visible = true;
            }

            // Weight goods take a fractional quantity, all others whole units.
            neQuantity.DecimalPlaces = _item.IS_WEIGHT ? 3 : 0;
            lblGoods.Text = string.Format("{0} {1}", _item.GOODS_CODE, _item.GOODS_NAME).Trim();
            lblLot.Text = string.Format("Серия: {0}   Годен до: {1:dd.MM.yyyy}", _item.SERIES_NUMBER, _item.BEST_BEFORE);
            _loading = true;
            // Values are clamped to the boxes' ranges because NumericUpDown throws on a Value
            // outside Minimum..Maximum; a quantity of 200000000 shows as 100000000 and a negative
            // discount as 0.
            neQuantity.Value = Math.Min(neQuantity.Maximum, _item.QUANTITY);
            neDiscount.Value = Math.Min(neDiscount.Maximum, Math.Max(0, _item.VAT_DISCOUNT));
            _loading = false;
            // Read-only mode disables editing and OK, leaving only Cancel to close the dialog.
            neQuantity.Enabled = neDiscount.Enabled = bPrice.Enabled = bOk.Enabled = canModify;
            ShowValues();
        }

        /// <summary>
        /// Количество и скидка уходят в строку; при смене количества обновляется резерв (остаток), а
        /// цена со скидкой и суммы - правилами формы накладной.
        /// </summary>
        private void Recalc(bool quantityChanged)
        {
            // Skipped before InitForm has run and while it loads the values.
            if (_item == null || _loading)
                return;
            _item.QUANTITY = neQuantity.Value;
            if (quantityChanged && _updateReserve != null)
                _updateReserve(_item);
            // With the invoice form present, the discount goes to its RecalcInvoiceOutItem to be
            // applied; without it, only VAT_DISCOUNT is stored on the line.
            if (_parent != null)
                _parent.RecalcInvoiceOutItem(_item, neDiscount.Value);
            else
                _item.VAT_DISCOUNT = neDiscount.Value;
            ShowValues();
        }

        private void RecalcPrice()
        {
            if (_getPrice == null)
                return;
            // The price source updates the line first; Recalc then runs with quantityChanged
            // false, so the reserve is not touched.
            _getPrice(_item);
            Recalc(false);
        }

        private void ShowValues()
        {
            // Prices and sum are shown with two decimals, e.g. 12.5 as 12.50.
            lblRemains.Text = string.Format("остаток: {0}", _item.REMAINS);
            tbLotPrice.Text = _item.LOT_PRICE.ToString("0.00");
            tbPrice.Text = _item.PRICE_SAL.ToString("0.00");
            tbSum.Text = _item.SUM_SAL.ToString("0.00");
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            if (!_canModify)
                return;
            // Zero is rejected here, although the quantity box allows it.
            if (_item.QUANTITY <= 0)
            {
                MessageBox.Show(this, "Количество должно быть больше нуля.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_alreadyCounted)
            {
                // Until now the copy held only the typed added quantity; the earlier quantity is
                // added and the line is repriced with the discount it already carries.
                _item.QUANTITY += _originalItem.QUANTITY;
                if (_parent != null)
                    _parent.RecalcInvoiceOutItem(_item, _item.VAT_DISCOUNT);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
