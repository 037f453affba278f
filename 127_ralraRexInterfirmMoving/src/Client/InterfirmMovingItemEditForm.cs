/*
 * A fixed dialog for one movement line, built entirely in code. InitForm must run before the form
 * is shown: it clones the line, decides whether edits are allowed and whether the quantity is
 * added to one already picked, fills the read-only captions and seeds the quantity box. Each
 * quantity change writes into the clone and recomputes its four sums. OK checks the quantity,
 * folds in the already picked amount when needed and closes; the caller's original line is never
 * written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Строка перемещения между юр. лицами: товар, партия, цены (только просмотр) и количество.
    /// Правится копия строки (Item), суммы копии пересчитываются; ОК отдаёт её форме документа,
    /// которая переносит её в строку (CopyTo). Если партия уже есть в документе (newItem), вводится
    /// добавляемое количество, и к нему прибавляется уже подобранное. Документ только для
    /// просмотра - количество не правится.
    /// </summary>
    public class InterfirmMovingItemEditForm : Form
    {
        /// <summary>
        /// _item is the clone being edited and handed out through Item; _originalItem is the
        /// caller's line and is read only for its already picked quantity.
        /// </summary>
        private INTERFIRM_MOVING_ITEM _item;
        private INTERFIRM_MOVING_ITEM _originalItem;
        /// <summary>
        /// _alreadyCounted marks the additive mode; _loading mutes Recalc while InitForm sets the
        /// spinner.
        /// </summary>
        private bool _alreadyCounted;
        private bool _canModify;
        private bool _loading;

        private readonly Label lblGoods;
        private readonly Label lblLot;
        private readonly Label lblPrices;
        private readonly NumericUpDown neQuantity;
        private readonly Label lblAllowed;
        private readonly TextBox tbSumSupplier;
        private readonly TextBox tbSumRetail;
        private readonly Label labelStatusBar;
        private readonly Button bOk;

        public InterfirmMovingItemEditForm()
        {
            Text = "Строка перемещения между юр. лицами";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 220);
            lblGoods = new Label { Location = new Point(10, 10), Size = new Size(440, 30) };
            lblLot = new Label { Location = new Point(10, 42), Size = new Size(440, 18) };
            lblPrices = new Label { Location = new Point(10, 62), Size = new Size(440, 18) };
            // The spinner's maximum is 100000000, and InitForm clamps the starting quantity into
            // 0..Maximum because an out-of-range Value would throw.
            neQuantity = new NumericUpDown { Location = new Point(170, 88), Size = new Size(110, 20), Maximum = 100000000m };
            lblAllowed = new Label { Location = new Point(290, 91), AutoSize = true };
            tbSumSupplier = new TextBox { Location = new Point(170, 114), Size = new Size(110, 20), ReadOnly = true };
            tbSumRetail = new TextBox { Location = new Point(170, 140), Size = new Size(110, 20), ReadOnly = true };
            labelStatusBar = new Label { Location = new Point(10, 190), AutoSize = true, Visible = false };
            bOk = new Button { Text = "OK", Location = new Point(294, 185), Size = new Size(75, 23) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(375, 185), Size = new Size(75, 23) };
            // Every spinner change flows into the clone through Recalc, so Item's sums always
            // match the quantity on screen.
            neQuantity.ValueChanged += (s, e) => Recalc();
            bOk.Click += bOk_Click;

            Controls.Add(new Label { Text = "Количество:", AutoSize = true, Location = new Point(10, 91) });
            Controls.Add(new Label { Text = "Сумма поставщика с НДС:", AutoSize = true, Location = new Point(10, 117) });
            Controls.Add(new Label { Text = "Сумма розничная с НДС:", AutoSize = true, Location = new Point(10, 143) });
            Controls.AddRange(new Control[] { lblGoods, lblLot, lblPrices, neQuantity, lblAllowed, tbSumSupplier, tbSumRetail, labelStatusBar, bOk, bCancel });
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Правленая копия строки.
        /// </summary>
        public INTERFIRM_MOVING_ITEM Item
        {
            get { return _item; }
        }

        public void InitForm(INTERFIRM_MOVING_ITEM item, INTERFIRM_MOVING_ITEM newItem, EEditMode editMode, InterfirmMovingForm parent)
        {
            _originalItem = item;
            // Because the form edits a clone, Cancel discards changes without touching the
            // caller's line.
            _item = item.Clone();
            // With no parent form the line is editable; otherwise the parent's CanModify decides.
            _canModify = parent == null || parent.CanModify;
            // Additive mode needs Edit mode and a newItem distinct from item. For example, a lot
            // already picked at 5 and reopened with a newItem of 3 shows 3 in the box, with 5
            // reported in the status line.
            _alreadyCounted = editMode == EEditMode.Edit && newItem != null && newItem != item;
            if (_alreadyCounted)
            {
                _item.QUANTITY = newItem.QUANTITY;
                labelStatusBar.Text = string.Format("Уже подобрано: {0}", _originalItem.QUANTITY);
                labelStatusBar.Visible = true;
            }

            // Весовой товар - дробное количество, прочий - целое.
            neQuantity.DecimalPlaces = _item.IS_WEIGHT ? 3 : 0;
            lblGoods.Text = string.Format("{0} ({1})", _item.GOODS_NAME, _item.PRODUCER_NAME);
            lblLot.Text = string.Format("Партия: {0}   Серия: {1}   Годен до: {2:d}", _item.LOT_FROM_NAME, _item.SERIES_NUMBER, _item.BEST_BEFORE);
            lblPrices.Text = string.Format("Цена поставщика с НДС: {0:0.00}   Цена розничная с НДС: {1:0.00}", _item.PRICE_SUPPLIER, _item.PVAT_RETAIL_PER_UNIT);
            lblAllowed.Text = string.Format("доступно: {0}", _item.MAX_ALLOWED_QUANTITY);
            // _loading keeps ValueChanged from running Recalc during setup, and Recalc runs once
            // at the end instead. A negative quantity shows as 0, and that clamped value is what
            // Recalc then stores in the clone.
            _loading = true;
            neQuantity.Value = Math.Min(neQuantity.Maximum, Math.Max(0m, _item.QUANTITY));
            _loading = false;
            // In a read-only document the spinner and OK are disabled, while Cancel always stays
            // active.
            neQuantity.Enabled = bOk.Enabled = _canModify;
            if (parent != null)
                Owner = parent;
            Recalc();
        }

        /// <summary>
        /// Суммы - количество на цены за единицу (как RecalcItemSum формы документа).
        /// </summary>
        private void Recalc()
        {
            // Recalc is skipped before InitForm has set _item and while InitForm is seeding the
            // spinner.
            if (_item == null || _loading)
                return;
            _item.QUANTITY = neQuantity.Value;
            SetSums();
            tbSumSupplier.Text = _item.SUM_SUPPLIER.ToString("0.00");
            tbSumRetail.Text = _item.SUM_RETAIL.ToString("0.00");
        }

        private void SetSums()
        {
            // Each sum is the quantity times its per-unit price or VAT; for example, 2.5 at a
            // supplier price of 40.00 gives a supplier sum of 100.00.
            _item.SUM_SUPPLIER = _item.QUANTITY * _item.PRICE_SUPPLIER;
            _item.SVAT_SUPPLIER = _item.QUANTITY * _item.VAT_SUPPLIER_PER_UNIT;
            _item.SUM_RETAIL = _item.QUANTITY * _item.PVAT_RETAIL_PER_UNIT;
            _item.VAT_RETAIL = _item.QUANTITY * _item.VAT_RETAIL_PER_UNIT;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // This repeats the read-only check, so nothing is accepted for a document that cannot
            // change.
            if (!_canModify)
                return;
            // A quantity of zero is refused; in additive mode this means some amount must actually
            // be added.
            if (_item.QUANTITY <= 0)
            {
                MessageBox.Show(this, "Количество должно быть больше нуля.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_alreadyCounted)
            {
                // In additive mode the added amount joins the picked one and the sums are
                // recomputed for the total; with 5 picked and 3 entered, Item carries 8. This
                // happens only at OK, so the sums shown while editing cover the added part alone.
                _item.QUANTITY += _originalItem.QUANTITY;
                SetSums();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
