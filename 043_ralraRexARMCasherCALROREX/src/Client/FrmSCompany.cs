using System.Windows.Forms;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasher_CALROREX.Client
{
    /// <summary>
    /// Карточка страховой компании: код, наименование, скидка аптеки и сообщения кассиру при
    /// сканировании и в чеке.
    /// </summary>
    public class FrmSCompany : BaseForm, IBaseFormMethods
    {
        private readonly TextBox txtCode = new TextBox();
        private readonly TextBox txtName = new TextBox();
        private readonly NumericUpDown numPercent = new NumericUpDown { DecimalPlaces = 2, Maximum = 100 };
        private readonly TextBox txtMessageOnScan = new TextBox();
        private readonly TextBox txtMessageOnCheque = new TextBox();

        public FrmSCompany()
        {
            ClientSize = new System.Drawing.Size(420, 210);
            AddRow("Код", txtCode, 10);
            AddRow("Наименование", txtName, 40);
            AddRow("Скидка аптеки, %", numPercent, 70);
            AddRow("Сообщение при сканировании", txtMessageOnScan, 100);
            AddRow("Сообщение в чеке", txtMessageOnCheque, 130);
        }

        private void AddRow(string caption, Control control, int top)
        {
            Controls.Add(new Label { Text = caption, Left = 10, Top = top + 4, Width = 170 });
            control.SetBounds(190, top, 220, 20);
            Controls.Add(control);
        }

        public string DocumentType
        {
            get { return "Страховая компания"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            SCOMPANY item = (SCOMPANY)editObject;
            txtCode.Text = item.CODE;
            txtName.Text = item.NAME;
            numPercent.Value = item.PERCENT_DISCOUNT_APT;
            txtMessageOnScan.Text = item.MESSAGE_ON_SCAN;
            txtMessageOnCheque.Text = item.MESSAGE_ON_CHEQUE;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            SCOMPANY item = (SCOMPANY)editObject;
            item.CODE = txtCode.Text.Trim();
            item.NAME = txtName.Text.Trim();
            item.PERCENT_DISCOUNT_APT = numPercent.Value;
            item.MESSAGE_ON_SCAN = txtMessageOnScan.Text;
            item.MESSAGE_ON_CHEQUE = txtMessageOnCheque.Text;
        }

        public void SetControlsState(bool canModify)
        {
            foreach (Control control in new Control[] { txtCode, txtName, numPercent, txtMessageOnScan, txtMessageOnCheque })
                control.Enabled = canModify;
        }

        /// <summary>Код и наименование обязательны.</summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            SCOMPANY item = (SCOMPANY)editObject;
            if (string.IsNullOrWhiteSpace(item.CODE) || string.IsNullOrWhiteSpace(item.NAME))
            {
                MessageBox.Show(this, "Укажите код и наименование страховой компании", DocumentType, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
    }
}
