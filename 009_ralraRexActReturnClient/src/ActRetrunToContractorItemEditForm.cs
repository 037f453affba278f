using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ActReturn.BusinessObjects;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// Строка акта возврата поставщику: товар и партия (только просмотр), количество, цена без НДС
    /// и ставка НДС поставщика; цена с НДС и сумма пересчитываются. Правится копия строки, ОК отдаёт
    /// её в Item. Если партия уже есть в акте (newItem), вводится добавляемое количество, и к нему
    /// прибавляется уже подобранное.
    /// </summary>
    public class ActRetrunToContractorItemEditForm : Form
    {
        private ActReturnToContractorItem _item;
        private ActReturnToContractorItem _originalItem;
        private bool _alreadyCounted;
        private bool _canModify;
        private bool _loading;

        private readonly Label lblGoods;
        private readonly Label lblLot;
        private readonly NumericUpDown neQuantity;
        private readonly Label lblRemains;
        private readonly NumericUpDown nePrice;
        private readonly NumericUpDown neVat;
        private readonly TextBox tbPriceVat;
        private readonly TextBox tbSum;
        private readonly Label labelStatusBar;
        private readonly Button bOk;

        public ActRetrunToContractorItemEditForm()
        {
            Text = "Строка акта возврата поставщику";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 250);
            lblGoods = new Label { Location = new Point(10, 10), Size = new Size(440, 30) };
            lblLot = new Label { Location = new Point(10, 42), Size = new Size(440, 18) };
            neQuantity = new NumericUpDown { Location = new Point(160, 66), Size = new Size(110, 20), Maximum = 100000000m };
            lblRemains = new Label { Location = new Point(280, 69), AutoSize = true };
            nePrice = new NumericUpDown { Location = new Point(160, 92), Size = new Size(110, 20), Maximum = 100000000m, DecimalPlaces = 2 };
            neVat = new NumericUpDown { Location = new Point(160, 118), Size = new Size(110, 20), Maximum = 100m, DecimalPlaces = 2 };
            tbPriceVat = new TextBox { Location = new Point(160, 144), Size = new Size(110, 20), ReadOnly = true };
            tbSum = new TextBox { Location = new Point(160, 170), Size = new Size(110, 20), ReadOnly = true };
            labelStatusBar = new Label { Location = new Point(10, 220), AutoSize = true, Visible = false };
            bOk = new Button { Text = "OK", Location = new Point(294, 215), Size = new Size(75, 23) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(375, 215), Size = new Size(75, 23) };
            neQuantity.ValueChanged += (s, e) => Recalc();
            nePrice.ValueChanged += (s, e) => Recalc();
            neVat.ValueChanged += (s, e) => Recalc();
            bOk.Click += bOk_Click;

            Controls.Add(new Label { Text = "Количество:", AutoSize = true, Location = new Point(10, 69) });
            Controls.Add(new Label { Text = "Цена без НДС:", AutoSize = true, Location = new Point(10, 95) });
            Controls.Add(new Label { Text = "НДС поставщика, %:", AutoSize = true, Location = new Point(10, 121) });
            Controls.Add(new Label { Text = "Цена с НДС:", AutoSize = true, Location = new Point(10, 147) });
            Controls.Add(new Label { Text = "Сумма без НДС:", AutoSize = true, Location = new Point(10, 173) });
            Controls.AddRange(new Control[] { lblGoods, lblLot, neQuantity, lblRemains, nePrice, neVat, tbPriceVat, tbSum, labelStatusBar, bOk, bCancel });
            CancelButton = bCancel;
        }

        /// <summary>
        /// Правленая копия строки.
        /// </summary>
        public ActReturnToContractorItem Item
        {
            get { return _item; }
        }

        public void InitForm(ActReturnToContractorItem item, ActReturnToContractorItem newItem, EEditMode editMode, bool canModify, Form parent)
        {
            _originalItem = item;
            _item = new ActReturnToContractorItem();
            item.CopyTo(_item);
            _canModify = canModify;
            _alreadyCounted = editMode == EEditMode.Edit && newItem != null && newItem != item;
            if (_alreadyCounted)
            {
                _item.QUANTITY = newItem.QUANTITY;
                labelStatusBar.Text = string.Format("Уже подобрано: {0}", _originalItem.QUANTITY);
                labelStatusBar.Visible = true;
            }

            // Weight goods take a fractional quantity, all others whole units.
            neQuantity.DecimalPlaces = _item.IS_WEIGHT ? 3 : 0;
            lblGoods.Text = _item.GOODS_NAME;
            lblLot.Text = string.Format("Партия: {0}   Накладная: {1}", _item.LOT_NAME, _item.INCOMING_NUMBER);
            lblRemains.Text = string.Format("доступно: {0}", _item.QUANTITY_REM);
            _loading = true;
            neQuantity.Value = Math.Min(neQuantity.Maximum, _item.QUANTITY);
            nePrice.Value = Math.Min(nePrice.Maximum, _item.PRICE);
            neVat.Value = Math.Min(neVat.Maximum, _item.VAT_SUP);
            _loading = false;
            neQuantity.Enabled = nePrice.Enabled = neVat.Enabled = bOk.Enabled = canModify;
            if (parent != null)
                Owner = parent;
            Recalc();
        }

        /// <summary>
        /// Цена с НДС - цена без НДС плюс налог по ставке поставщика; сумма - количество на цену без
        /// НДС (как в итогах акта).
        /// </summary>
        private void Recalc()
        {
            if (_item == null || _loading)
                return;
            _item.QUANTITY = neQuantity.Value;
            _item.PRICE = nePrice.Value;
            _item.VAT_SUP = neVat.Value;
            _item.PRICE_VAT = _item.PRICE + _item.PRICE.CalcVat(_item.VAT_SUP);
            _item.SUMMA = _item.QUANTITY * _item.PRICE;
            tbPriceVat.Text = _item.PRICE_VAT.ToString("0.00");
            tbSum.Text = _item.SUMMA.ToString("0.00");
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            if (!_canModify)
                return;
            if (_item.QUANTITY <= 0)
            {
                MessageBox.Show(this, "Количество должно быть больше нуля.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_alreadyCounted)
            {
                _item.QUANTITY += _originalItem.QUANTITY;
                _item.SUMMA = _item.QUANTITY * _item.PRICE;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
