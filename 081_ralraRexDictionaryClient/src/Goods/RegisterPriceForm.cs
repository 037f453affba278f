/*
 * Dialog that edits one registered price of a goods item. Initialize must run before the form is
 * shown: it creates or loads the REGISTER_PRICE held in item and copies it into the controls. The
 * OK handler checks the price, writes the controls back into that same item and saves it through
 * the shared REGISTER_PRICE_BL. The form closes with OK only when the save succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Зарегистрированная цена товара (вкладка номенклатуры): добавление, копирование, изменение.
    /// OK сохраняет цену через REGISTER_PRICE_BL.
    /// </summary>
    public class RegisterPriceForm : Form
    {
        private readonly REGISTER_PRICE_BL bl = new REGISTER_PRICE_BL();
        /// <summary>
        /// Set by Initialize; bOk_Click dereferences it, so pressing OK on a form that was never
        /// initialized throws.
        /// </summary>
        private REGISTER_PRICE item;
        private readonly NumericUpDown nudPrice = new NumericUpDown();
        private readonly DateTimePicker dtpDate = new DateTimePicker();
        private readonly TextBox tbComment = new TextBox();

        public RegisterPriceForm()
        {
            Text = "Зарегистрированная цена";
            ClientSize = new Size(400, 128);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            nudPrice.DecimalPlaces = 2;
            nudPrice.Maximum = 99999999;
            nudPrice.ThousandsSeparator = true;
            nudPrice.Location = new Point(100, 12);
            nudPrice.Size = new Size(120, 20);
            dtpDate.Format = DateTimePickerFormat.Short;
            dtpDate.Location = new Point(100, 39);
            dtpDate.Size = new Size(120, 20);
            tbComment.Location = new Point(100, 66);
            tbComment.Size = new Size(288, 20);
            // OK has no DialogResult of its own. Pressing it, or Enter as the accept button, keeps
            // the form open until bOk_Click sets one.
            var bOk = new Button { Text = "OK", Location = new Point(232, 96) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(313, 96) };
            bOk.Click += bOk_Click;
            Controls.Add(new Label { Text = "Цена:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Дата:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(new Label { Text = "Комментарий:", AutoSize = true, Location = new Point(12, 69) });
            Controls.Add(nudPrice);
            Controls.Add(dtpDate);
            Controls.Add(tbComment);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Готовит форму: Add - новая цена товара goodsGuid на сегодня; Copy - новая цена с
        /// значениями цены id; Edit - цена id. Возвращает глобальный код редактируемой цены
        /// (для новой - присвоенный здесь).
        /// </summary>
        public Guid Initialize(long id, Guid goodsGuid, EEditMode mode)
        {
            if (mode == EEditMode.Add)
            {
                item = new REGISTER_PRICE { ID_GOODS_GLOBAL = goodsGuid, DATE = DateTime.Today };
            }
            else
            {
                // Copy and Edit both start from the stored price. An id that loads nothing stops
                // with an exception before any control is touched.
                item = bl.Load(id);
                if (item == null)
                    throw new InvalidOperationException("Цена не найдена");
            }
            // Add and Copy give the item id 0 and a new global id, so saving creates a new record.
            // Edit keeps both ids.
            if (mode != EEditMode.Edit)
            {
                item.ID_REGISTER_PRICE = 0;
                item.ID_REGISTER_PRICE_GLOBAL = Guid.NewGuid();
            }
            // The stored price is clamped into the control's range. For example, 120000000.5 shows
            // as 99999999, and a negative price shows as Minimum (0 by default).
            nudPrice.Value = Math.Min(Math.Max(item.PRICE, nudPrice.Minimum), nudPrice.Maximum);
            // A date earlier than the picker's MinDate, such as an unset DateTime.MinValue, would
            // make the assignment throw, so it shows as today.
            dtpDate.Value = item.DATE < dtpDate.MinDate ? DateTime.Today : item.DATE;
            tbComment.Text = item.COMMENT;
            return item.ID_REGISTER_PRICE_GLOBAL;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // The check runs before anything is written into item, so a rejected price leaves the
            // object untouched.
            if (nudPrice.Value <= 0)
            {
                MessageBox.Show(this, "Цена должна быть больше нуля.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                nudPrice.Focus();
                return;
            }
            item.PRICE = nudPrice.Value;
            // Only the date part is stored; any time of day is dropped.
            item.DATE = dtpDate.Value.Date;
            item.COMMENT = tbComment.Text.Trim();
            try
            {
                bl.Save(item);
            }
            catch (Exception exc)
            {
                // A failed save shows its message and leaves the dialog open. Item already holds
                // the edited values, so pressing OK again retries with them.
                MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
