using System;
using System.Windows.Forms;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;

namespace ralraRex.ARMCasher_CALROREX.Client
{
    /// <summary>
    /// Ввод полиса застрахованного (серия и номер) для запроса в фонд; Peoples - введённый полис.
    /// </summary>
    public class FrmPolicy : Form
    {
        private readonly TextBox txtSeries = new TextBox();
        private readonly TextBox txtNumber = new TextBox();

        public FrmPolicy()
        {
            Text = "Полис застрахованного";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 110);

            Controls.Add(new Label { Text = "Серия", Left = 10, Top = 14, Width = 90 });
            txtSeries.SetBounds(110, 10, 200, 20);
            Controls.Add(txtSeries);
            Controls.Add(new Label { Text = "Номер", Left = 10, Top = 44, Width = 90 });
            txtNumber.SetBounds(110, 40, 200, 20);
            Controls.Add(txtNumber);

            Button ok = new Button { Text = "OK", Left = 150, Top = 75, Width = 75 };
            ok.Click += OnOk;
            Button cancel = new Button { Text = "Отмена", Left = 235, Top = 75, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public PEOPLES Peoples { get; private set; }

        private void OnOk(object sender, EventArgs e)
        {
            // Без номера полиса запрос в фонд не имеет смысла.
            if (string.IsNullOrWhiteSpace(txtNumber.Text))
            {
                MessageBox.Show(this, "Не указан номер полиса", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtNumber.Focus();
                return;
            }
            Peoples = new PEOPLES { S_POL = txtSeries.Text.Trim(), N_POL = txtNumber.Text.Trim() };
            DialogResult = DialogResult.OK;
        }
    }
}
