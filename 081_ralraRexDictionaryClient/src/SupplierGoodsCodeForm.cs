/*
 * Modal dialog for one supplier goods code, with a contractor picker, a goods picker and a code
 * text box. Values go in and out only through the IdContractor, IdGoods, Goods and Code
 * properties, and the form keeps no record object of its own. OK calls OnOk, which gives a Save
 * subscriber the chance to read those properties and store them before the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Код товара поставщика: поставщик, товар и код. OK сообщает Save и закрывает окно.
    /// </summary>
    public class SupplierGoodsCodeForm : Form
    {
        private readonly MetaPluginDictionarySelectControl editContractor;
        private readonly MetaPluginDictionarySelectControl editGoods;
        private readonly TextBox editCode;

        /// <summary>
        /// Raised synchronously before DialogResult is set, so a handler reads the fields while
        /// they still hold the entered values.
        /// </summary>
        public event EventHandler Save;

        public SupplierGoodsCodeForm()
        {
            Text = "Код товара поставщика";
            ClientSize = new Size(420, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            editContractor = new MetaPluginDictionarySelectControl { PluginMnemocode = "CONTRACTOR", Location = new Point(100, 10), Size = new Size(308, 21) };
            editGoods = new MetaPluginDictionarySelectControl { PluginMnemocode = "GOODS2", Location = new Point(100, 37), Size = new Size(308, 21) };
            editCode = new TextBox { Location = new Point(100, 64), Size = new Size(150, 21) };
            Controls.Add(new Label { Text = "Поставщик:", AutoSize = true, Location = new Point(10, 13) });
            Controls.Add(new Label { Text = "Товар:", AutoSize = true, Location = new Point(10, 40) });
            Controls.Add(new Label { Text = "Код:", AutoSize = true, Location = new Point(10, 67) });
            Controls.Add(editContractor);
            Controls.Add(editGoods);
            Controls.Add(editCode);

            var bOk = new Button { Text = "OK", Location = new Point(252, 91) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(333, 91) };
            // Goes through OnOk, which is internal, so code in the same assembly can trigger the
            // same save-and-close step without a click.
            bOk.Click += (s, e) => OnOk();
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// The getter and setter pass straight to the contractor picker's Id, with no conversion.
        /// </summary>
        public long IdContractor
        {
            get { return editContractor.Id; }
            set { editContractor.Id = value; }
        }

        public long IdGoods
        {
            get { return editGoods.Id; }
            set { editGoods.Id = value; }
        }

        /// <summary>Наименование товара для поиска, пока товар не выбран</summary>
        public string Goods
        {
            get { return editGoods.Text; }
            set { editGoods.Text = value; }
        }

        public string Code
        {
            get { return editCode.Text; }
            set { editCode.Text = value; }
        }

        /// <summary>
        /// If a Save handler throws, the exception propagates and DialogResult is not set, so the
        /// dialog stays open.
        /// </summary>
        internal void OnOk()
        {
            if (Save != null)
                Save(this, EventArgs.Empty);
            // The dialog closes with OK even when nothing is subscribed to Save, and this method
            // does not check whether a contractor, goods or code was entered.
            DialogResult = DialogResult.OK;
        }
    }
}
