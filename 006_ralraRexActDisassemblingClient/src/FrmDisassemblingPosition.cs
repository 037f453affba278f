using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.ActDisassembling.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.Dictionary.Server;

namespace ralraRex.ActDisassembling.Client
{
    /// <summary>
    /// Позиция акта разукомплектации: сколько исходных единиц (QUANTITY_FROM) разбирается и в какую
    /// единицу (ID_SCALING_RATIO_TO). Количество и цены в новой единице пересчитываются по
    /// коэффициентам обеих единиц; правится копия строки, ОК отдаёт её в Item.
    /// </summary>
    public class FrmDisassemblingPosition : Form
    {
        private readonly PriceCalculationHelper _helper = new PriceCalculationHelper();
        private ACT_DISASSEMBLING_ITEM _item;
        private SCALING_RATIO_LITE _ratioFrom;

        private readonly Label lblGoods;
        private readonly TextBox tbScalingRatioFrom;
        private readonly NumericUpDown neQuantityFrom;
        private readonly ucScalingRatioSelect mpScalingRatioTo;
        private readonly TextBox tbQuantity;
        private readonly TextBox tbPrice;
        private readonly TextBox tbPriceVat;

        public FrmDisassemblingPosition()
        {
            Text = "Позиция разукомплектации";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 230);
            lblGoods = new Label { Location = new Point(10, 10), Size = new Size(420, 30) };
            tbScalingRatioFrom = new TextBox { Location = new Point(160, 45), Size = new Size(270, 20), ReadOnly = true };
            neQuantityFrom = new NumericUpDown { Location = new Point(160, 71), Size = new Size(120, 20), Maximum = 1000000, DecimalPlaces = 0 };
            mpScalingRatioTo = new ucScalingRatioSelect { Location = new Point(160, 97), Size = new Size(270, 20) };
            tbQuantity = new TextBox { Location = new Point(160, 123), Size = new Size(120, 20), ReadOnly = true };
            tbPrice = new TextBox { Location = new Point(160, 149), Size = new Size(120, 20), ReadOnly = true };
            tbPriceVat = new TextBox { Location = new Point(310, 149), Size = new Size(120, 20), ReadOnly = true };
            var bOk = new Button { Text = "OK", Location = new Point(274, 195), Size = new Size(75, 23) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(355, 195), Size = new Size(75, 23) };
            bOk.Click += bOk_Click;
            neQuantityFrom.ValueChanged += (s, e) => Recalc();
            mpScalingRatioTo.ValueChanged += (s, e) => Recalc();
            mpScalingRatioTo.BeforePluginShow += (s, e) => e.IdGoods = _item == null ? 0 : _item.ID_GOODS;

            Controls.Add(new Label { Text = "Исходная единица:", AutoSize = true, Location = new Point(10, 48) });
            Controls.Add(new Label { Text = "Количество исходное:", AutoSize = true, Location = new Point(10, 74) });
            Controls.Add(new Label { Text = "Новая единица:", AutoSize = true, Location = new Point(10, 100) });
            Controls.Add(new Label { Text = "Количество:", AutoSize = true, Location = new Point(10, 126) });
            Controls.Add(new Label { Text = "Цена / с НДС:", AutoSize = true, Location = new Point(10, 152) });
            Controls.AddRange(new Control[] { lblGoods, tbScalingRatioFrom, neQuantityFrom, mpScalingRatioTo, tbQuantity, tbPrice, tbPriceVat, bOk, bCancel });
            CancelButton = bCancel;
        }

        /// <summary>
        /// Правленая копия строки.
        /// </summary>
        public ACT_DISASSEMBLING_ITEM Item
        {
            get { return _item; }
        }

        public void InitForm(ACT_DISASSEMBLING_ITEM item)
        {
            _item = (ACT_DISASSEMBLING_ITEM)item.Clone();
            _ratioFrom = item.ID_SCALING_RATIO_FROM == 0 ? null : new SCALING_RATIO_BL().LoadScalingRatio(item.ID_SCALING_RATIO_FROM);
            lblGoods.Text = _item.GOODS_NAME;
            tbScalingRatioFrom.Text = _item.SCALING_RATIO_FROM;
            neQuantityFrom.Maximum = Math.Max(neQuantityFrom.Maximum, _item.QUANTITY_FROM);
            neQuantityFrom.Value = _item.QUANTITY_FROM;
            mpScalingRatioTo.Id = _item.ID_SCALING_RATIO_TO;
            ShowResult();
        }

        /// <summary>
        /// Количество в новой единице - исходное, переведённое через коэффициенты обеих единиц; цены
        /// новой единицы - цены исходной, пересчитанные так же и округлённые вниз до копеек.
        /// </summary>
        private void Recalc()
        {
            if (_item == null)
                return;
            _item.QUANTITY_FROM = neQuantityFrom.Value;
            SCALING_RATIO_LITE ratioTo = mpScalingRatioTo.ScalingRatio;
            if (ratioTo != null)
            {
                _item.ID_SCALING_RATIO_TO = mpScalingRatioTo.Id;
                _item.SCALING_RATIO_TO = mpScalingRatioTo.Text;
            }
            if (ratioTo != null && _ratioFrom != null)
            {
                _item.QUANTITY = _item.QUANTITY_FROM * ratioTo.DENOMINATOR * _ratioFrom.NUMERATOR / ratioTo.NUMERATOR / _ratioFrom.DENOMINATOR;
                _item.PRICE = _helper.RoundDown(_item.PRICE_FROM * _ratioFrom.DENOMINATOR / _ratioFrom.NUMERATOR * ratioTo.NUMERATOR / ratioTo.DENOMINATOR);
                _item.PRICE_VAT = _helper.RoundDown(_item.PRICE_VAT_FROM * _ratioFrom.DENOMINATOR / _ratioFrom.NUMERATOR * ratioTo.NUMERATOR / ratioTo.DENOMINATOR);
            }
            ShowResult();
        }

        private void ShowResult()
        {
            tbQuantity.Text = _item.QUANTITY.ToString("0.####");
            tbPrice.Text = _item.PRICE.ToString("0.00");
            tbPriceVat.Text = _item.PRICE_VAT.ToString("0.00");
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            if (_item.QUANTITY_FROM <= 0 || _item.ID_SCALING_RATIO_TO == 0)
            {
                MessageBox.Show(this, "Укажите количество и новую единицу измерения.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
