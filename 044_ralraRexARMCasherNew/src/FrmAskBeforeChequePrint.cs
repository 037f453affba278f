/*
 * Confirms printing of a fiscal cheque. It shows the payment type, the separate non-cash type when
 * one is set, and a checkbox for printing a paper copy. The caller sets PaymentType, SeparateType
 * and ExtraButtons, shows the dialog, then reads DialogResult and
 * armCheckBoxPrintPaperCheque.Checked. Both type setters rebuild the label, so they can be set in
 * any order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Вопрос перед печатью фискального чека: вид оплаты и печать бумажного чека
    /// (armCheckBoxPrintPaperCheque). "Печать" — DialogResult.Yes, "Отмена" — Cancel; у чека
    /// продажи (ExtraButtons) ещё "Печать + Подари жизнь" — DialogResult.OK.
    /// </summary>
    public class FrmAskBeforeChequePrint : Form
    {
        private readonly Label _label;
        private readonly Button _btnGiveLife;
        private PaymentType _paymentType;
        private string _separateType;

        /// <summary>
        /// This is a public field so the caller can read Checked after the dialog closes. It starts
        /// checked.
        /// </summary>
        public ARMCheckBox armCheckBoxPrintPaperCheque;

        public FrmAskBeforeChequePrint()
        {
            Text = "Печать чека";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 120);

            _label = new Label { Location = new Point(12, 12), Size = new Size(396, 34) };
            armCheckBoxPrintPaperCheque = new ARMCheckBox
            {
                Text = "Печатать бумажный чек", Location = new Point(12, 50), Size = new Size(396, 22), Checked = true
            };
            // The button stays hidden unless ExtraButtons is true. It returns OK, which differs
            // from the Yes of plain printing, so the caller can tell the two choices apart.
            _btnGiveLife = new Button
            {
                Text = "Печать + Подари жизнь", Location = new Point(12, 84), Size = new Size(170, 26),
                DialogResult = DialogResult.OK, Visible = false
            };
            Button print = new Button { Text = "Печать", Location = new Point(230, 84), Size = new Size(86, 26), DialogResult = DialogResult.Yes };
            Button cancel = new Button { Text = "Отмена", Location = new Point(322, 84), Size = new Size(86, 26), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { _label, armCheckBoxPrintPaperCheque, _btnGiveLife, print, cancel });
            // Enter means "Печать" and returns Yes; Esc means "Отмена" and returns Cancel.
            AcceptButton = print;
            CancelButton = cancel;
            // Calling this in the constructor gives the label text even if neither property is
            // set; it then describes the default PaymentType value.
            UpdateText();
        }

        public PaymentType PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; UpdateText(); }
        }

        /// <summary>Вид безналичной оплаты (TYPE1...TYPE4, "TYPE4" — предоплата); пусто — нет.</summary>
        public string SeparateType
        {
            get { return _separateType; }
            set { _separateType = value; UpdateText(); }
        }

        public bool ExtraButtons
        {
            get { return _btnGiveLife.Visible; }
            set { _btnGiveLife.Visible = value; }
        }

        private void UpdateText()
        {
            // The text is built from the enum's description. When SeparateType is "TYPE2", the
            // label reads "...Оплата: <description> (TYPE2)"; a null or empty SeparateType adds
            // nothing.
            string text = "Напечатать чек? Оплата: " + ralraRex.MetaData.Core.Utils.GetEnumDescription(_paymentType);
            if (!String.IsNullOrEmpty(_separateType))
                text += " (" + _separateType + ")";
            _label.Text = text;
        }
    }
}
