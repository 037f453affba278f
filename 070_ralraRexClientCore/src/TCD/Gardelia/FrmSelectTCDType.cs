/*
 * Lets the user pick one of two terminal types and builds the matching wrapper only when the
 * choice is confirmed. The caller checks for DialogResult.OK and then reads TCDWrapper. Both the
 * OK button and a double-click on the list go through btnOk_Click, which closes the dialog only if
 * the wrapper was constructed.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Client.Core.TCD.Gardelia
{
    /// <summary>
    /// Выбор типа ТСД, с которого читаются данные; устройство открывается только для выбранного.
    /// </summary>
    public class FrmSelectTCDType : Form
    {
        /// <summary>
        /// Order matters: btnOk_Click maps index 0 to the Opticon wrapper and every other index to
        /// the Chipher wrapper.
        /// </summary>
        private static readonly string[] TypeNames = { "ТСД Opticon", "ТСД Chipher" };

        private readonly ListBox listTypes = new ListBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public FrmSelectTCDType()
        {
            Text = "Выбор ТСД";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(260, 130);

            listTypes.Name = "listTypes";
            listTypes.SetBounds(10, 10, 240, 80);
            listTypes.Items.AddRange(TypeNames);
            // Preselecting index 0 keeps SelectedIndex from being -1, which btnOk_Click would
            // treat as the second type.
            listTypes.SelectedIndex = 0;
            listTypes.DoubleClick += btnOk_Click;
            btnOk.Text = "OK";
            btnOk.SetBounds(94, 98, 75, 23);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = "Отмена";
            btnCancel.SetBounds(175, 98, 75, 23);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { listTypes, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>ТСД выбранного типа; null, пока выбор не подтверждён.</summary>
        public TCDWrapper TCDWrapper { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (listTypes.SelectedIndex == 0)
                    TCDWrapper = new TCDOpticonWrapper();
                else
                    TCDWrapper = new TCDChipherWrapper();
            }
            catch (Exception ex)
            {
                // A failing wrapper constructor leaves DialogResult unset and TCDWrapper
                // unchanged, so the dialog stays open and the user can pick the other type or
                // cancel.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // btnOk has no DialogResult of its own, so this assignment is the only way the dialog
            // closes with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
