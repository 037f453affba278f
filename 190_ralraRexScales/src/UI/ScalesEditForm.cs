/*
 * Edits a scales record in a modal dialog. CreateScales and EditScales both open the private
 * constructor on a Scales object, and the constructor fills the controls from it. OK runs Accept,
 * which checks the name and address and only then writes the values into that same object. Cancel
 * leaves the object unchanged, and the static methods return null.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace ralraRex.Scales.UI
{
    /// <summary>
    /// Ввод параметров весов: наименование, IP-адрес, пароль администратора.
    /// </summary>
    public class ScalesEditForm : Form
    {
        private readonly TextBox txtName;
        private readonly TextBox txtIPAddress;
        private readonly NumericUpDown numPwd;
        /// <summary>
        /// The object being edited. Only Accept changes it.
        /// </summary>
        private readonly Model.Scales scales;

        private ScalesEditForm(Model.Scales scales)
        {
            this.scales = scales;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            txtName = new TextBox { Dock = DockStyle.Fill, Text = scales.Name };
            // A null address shows as an empty box, and Accept rejects it until a valid address is
            // typed.
            txtIPAddress = new TextBox { Dock = DockStyle.Fill, Text = scales.IPAddress == null ? string.Empty : scales.IPAddress.ToString() };
            // The password range is 0 to int.MaxValue, so the cast back to int in Accept cannot
            // overflow.
            numPwd = new NumericUpDown { Dock = DockStyle.Fill, Minimum = 0, Maximum = int.MaxValue, Value = scales.Pwd };
            layout.Controls.Add(new Label { Text = "Наименование", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(txtName, 1, 0);
            layout.Controls.Add(new Label { Text = "IP-адрес", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(txtIPAddress, 1, 1);
            layout.Controls.Add(new Label { Text = "Пароль", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
            layout.Controls.Add(numPwd, 1, 2);

            var btnOk = new Button { Text = "OK", Dock = DockStyle.Right };
            // OK has no DialogResult of its own, so the dialog stays open until Accept sets one
            // after its checks pass.
            btnOk.Click += (sender, e) => Accept();
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            pnlButtons.Controls.Add(btnOk);
            pnlButtons.Controls.Add(btnCancel);

            Controls.Add(layout);
            Controls.Add(pnlButtons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Text = "Весы";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(340, 130);
        }

        /// <summary>
        /// Новые весы; null, если пользователь отказался.
        /// </summary>
        public static Model.Scales CreateScales()
        {
            return EditScales(new Model.Scales());
        }

        /// <summary>
        /// Изменить параметры весов; возвращает те же весы или null, если пользователь отказался.
        /// </summary>
        public static Model.Scales EditScales(Model.Scales scales)
        {
            using (var form = new ScalesEditForm(scales))
            {
                // On OK the same instance is returned, so a null result is the only sign of a
                // cancel.
                return form.ShowDialog() == DialogResult.OK ? scales : null;
            }
        }

        private void Accept()
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                MessageBox.Show(this, "Укажите наименование весов", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            IPAddress address;
            // Surrounding spaces are trimmed before parsing. IPAddress.TryParse accepts both IPv4
            // and IPv6 text.
            if (!IPAddress.TryParse(txtIPAddress.Text.Trim(), out address))
            {
                MessageBox.Show(this, "Неверный IP-адрес весов", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Fields are assigned only after both checks pass, so a failed check never leaves the
            // object half-updated.
            scales.Name = txtName.Text.Trim();
            scales.IPAddress = address;
            scales.Pwd = (int)numPwd.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
