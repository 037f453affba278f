/*
 * Records an unsatisfied demand for a product. The caller fills Item before showing the form, and
 * OnLoad copies its fields into the editors. OK or Enter run Save, which checks the name, writes
 * the edited values back into Item and stores it through UNSATISFIED_DEMAND_BL. The dialog ends
 * with OK only after a successful save; after a failed check or save it stays open for another
 * try. Cancel or Esc close it without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Карточка неудовлетворённого спроса (Shift+F4 в окнах подбора): наименование, производитель,
    /// количество и комментарий товара Item; OK заносит спрос (UNSATISFIED_DEMAND_BL), Esc — отмена.
    /// </summary>
    public class FrmGoodsCard : Form
    {
        private readonly TextBox _goodsName;
        private readonly TextBox _producerName;
        private readonly NumericUpDown _quantity;
        private readonly TextBox _comment;

        public FrmGoodsCard()
        {
            // Item is never null, so a caller can set its fields right after construction.
            Item = new GOODS_CARD();
            Text = "Неудовлетворённый спрос";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 190);
            Font = new Font("Arial", 10f);

            _goodsName = AddField("Товар", 12);
            _producerName = AddField("Производитель", 44);
            Controls.Add(new Label { Text = "Количество", Location = new Point(12, 79), AutoSize = true });
            // Quantity is limited to 1..9999; OnLoad clamps Item.QUANTITY into this range.
            _quantity = new NumericUpDown { Location = new Point(130, 76), Width = 100, Minimum = 1, Maximum = 9999 };
            Controls.Add(_quantity);
            _comment = AddField("Комментарий", 108);

            var ok = new Button { Text = "Занести", Location = new Point(292, 150), Width = 75 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(373, 150), Width = 75 };
            ok.Click += (sender, e) => Save();
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Товар спроса; его поля заполняет вызывающий до показа окна.</summary>
        public GOODS_CARD Item { get; private set; }

        /// <summary>
        /// Adds a caption on the left and a text box at the given top offset, and returns the box.
        /// </summary>
        private TextBox AddField(string caption, int top)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true });
            var box = new TextBox { Location = new Point(130, top), Width = 318 };
            Controls.Add(box);
            return box;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fields are read once, at load; changes to Item after the form is shown are not
            // displayed.
            _goodsName.Text = Item.GOODS_NAME;
            _producerName.Text = Item.PRODUCER_NAME;
            // Clamped because NumericUpDown rejects out-of-range values: 0 becomes 1 and 12000
            // becomes 9999.
            _quantity.Value = Math.Max(_quantity.Minimum, Math.Min(_quantity.Maximum, Item.QUANTITY));
            _comment.Text = Item.COMMENT;
            // Товар из справочника не переименовывается: правится только введённый текстом.
            _goodsName.ReadOnly = _producerName.ReadOnly = Item.ID_GOODS != 0;
        }

        private void Save()
        {
            // Only the name is required; producer and comment may be empty.
            if (string.IsNullOrWhiteSpace(_goodsName.Text))
            {
                UtilsArm.ShowMessageInformationOK("Укажите наименование товара");
                _goodsName.Focus();
                return;
            }

            // Values are written into Item before saving, so after a failed save Item already
            // holds the edited, trimmed values.
            Item.GOODS_NAME = _goodsName.Text.Trim();
            Item.PRODUCER_NAME = _producerName.Text.Trim();
            Item.QUANTITY = _quantity.Value;
            Item.COMMENT = _comment.Text.Trim();
            try
            {
                new UNSATISFIED_DEMAND_BL().Save(Item);
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.ToString());
                UtilsArm.ShowMessageExclamationOK("Не удалось занести спрос: " + ex.Message, "Ошибка");
                return;
            }
            // Reached only when the save did not throw.
            DialogResult = DialogResult.OK;
        }
    }
}
