/*
 * Dialog that adds a scanned barcode to a goods card. The caller fills Goods before showing it,
 * and OnLoad puts the goods name and producer into the label and focuses the barcode box. Save
 * writes the trimmed code to the server's barcode directory and closes with OK only when saving
 * succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Новый штрихкод товара (F10 в окнах подбора): кассир сканирует код с упаковки товара Goods,
    /// OK сохраняет его в справочник штрихкодов сервера (BAR_CODE2_BL), Esc — отмена.
    /// </summary>
    public class FrmAddGoodsBarcode : Form
    {
        private readonly Label _goods;
        private readonly TextBox _barcode;

        public FrmAddGoodsBarcode()
        {
            // Goods starts as an empty card and its setter is private, so callers fill the fields
            // of this card rather than replace it, and OnLoad never reads a null card.
            Goods = new GOODS_CARD();
            Text = "Добавление штрихкода";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 130);
            Font = new Font("Arial", 10f);

            _goods = new Label { Location = new Point(12, 12), Size = new Size(396, 40) };
            Controls.Add(_goods);
            Controls.Add(new Label { Text = "Штрихкод", Location = new Point(12, 63), AutoSize = true });
            _barcode = new TextBox { Location = new Point(100, 60), Width = 308 };
            Controls.Add(_barcode);

            // The Save button has no DialogResult of its own, so the form stays open on an empty
            // code or a failed save; only Save sets OK.
            var ok = new Button { Text = "Сохранить", Location = new Point(252, 95), Width = 75 };
            var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 95), Width = 75 };
            ok.Click += (sender, e) => Save();
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Товар, которому добавляется штрихкод; заполняет вызывающий.</summary>
        public GOODS_CARD Goods { get; private set; }

        /// <summary>Сохранённый штрихкод.</summary>
        public string Barcode
        {
            // Whitespace around a scan is dropped, so a box holding only spaces counts as empty.
            get { return _barcode.Text.Trim(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The producer is added in parentheses only when it is not empty.
            _goods.Text = string.IsNullOrEmpty(Goods.PRODUCER_NAME) ? Goods.GOODS_NAME : Goods.GOODS_NAME + " (" + Goods.PRODUCER_NAME + ")";
            _barcode.Focus();
        }

        private void Save()
        {
            if (Barcode.Length == 0)
            {
                UtilsArm.ShowMessageInformationOK("Отсканируйте штрихкод");
                _barcode.Focus();
                return;
            }

            try
            {
                new BAR_CODE2_BL(MultiServerBL.ServerConnectionString).Save(new BAR_CODE
                {
                    ID_GOODS = Goods.ID_GOODS,
                    CODE = Barcode,
                    GOODS_NAME = Goods.GOODS_NAME
                });
            }
            catch (Exception ex)
            {
                // The full exception is logged, while the cashier sees only its message and can
                // retry or cancel.
                ARMLogger.Error(ex.ToString());
                UtilsArm.ShowMessageExclamationOK("Не удалось сохранить штрихкод: " + ex.Message, "Ошибка");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
