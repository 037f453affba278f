/*
 * Modal dialog for the number of whole pieces of a cheque line to unload. It shows the goods name
 * with the quantity in the cheque and the quantity available, plus a spin box limited to what can
 * be unloaded. After OK the caller reads ItemQuantity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms.AP
{
    /// <summary>
    /// Количество позиции чека к выгрузке из робота: не больше того, что робот может выдать по
    /// партии (canUnloadQuantity). Enter — выгрузить (ItemQuantity), Esc — отказ.
    /// </summary>
    public class FrmQuantityUnload : Form
    {
        private readonly NumericUpDown _numQuantity;

        public FrmQuantityUnload(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, decimal canUnloadQuantity, string goodsName)
        {
            Text = "Выгрузка из робота";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            KeyPreview = true;
            ClientSize = new Size(420, 130);

            var label = new Label
            {
                AutoSize = false,
                Location = new Point(12, 9),
                Size = new Size(396, 60),
                Text = string.Format("{0}\r\nВ чеке: {1:0.###} шт. Доступно в роботе: {2:0.###} шт.", goodsName, quantity, canUnloadQuantity)
            };
            // Only whole pieces are offered: 3.7 available gives a maximum of 3, and a negative
            // figure gives 0.
            decimal maximum = Math.Max(0, Math.Floor(canUnloadQuantity));
            _numQuantity = new NumericUpDown
            {
                Location = new Point(12, 78),
                Width = 120,
                Minimum = 0,
                Maximum = maximum,
                Value = Math.Min(maximum, Math.Max(0, Math.Floor(quantity)))
            };
            var btnOk = new Button { Text = "Выгрузить", DialogResult = DialogResult.OK, Location = new Point(232, 76), Width = 85 };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(323, 76), Width = 85 };
            Controls.AddRange(new Control[] { label, _numQuantity, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Количество к выгрузке, введённое кассиром.</summary>
        public int? ItemQuantity
        {
            get { return (int)_numQuantity.Value; }
        }
    }
}
