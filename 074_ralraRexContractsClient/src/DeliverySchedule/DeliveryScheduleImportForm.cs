/*
 * Asks for the Excel file and the recipient contractor for a delivery schedule import.
 * ShowDialog(long) preselects the contract's contractor when a positive Id is given. OK closes the
 * dialog only once the file exists and a recipient is chosen, after which the caller reads
 * FileName, ContractorId and ContractorGuid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Contracts.Client.PurchaseContractRebind;

namespace ralraRex.Contracts.Client.DeliverySchedule
{
    /// <summary>
    /// Импорт графика поставок из Excel: файл и получатель поставок.
    /// </summary>
    public class DeliveryScheduleImportForm : Form
    {
        private readonly TextBox tbFileName;
        private readonly ContractorSelect ucContractor;
        /// <summary>
        /// Has no DialogResult of its own; bOK_Click sets the form's result only after its checks
        /// pass.
        /// </summary>
        private readonly Button bOK;

        public DeliveryScheduleImportForm()
        {
            var lFile = new Label { Text = "Файл:", AutoSize = true, Location = new Point(9, 12) };
            tbFileName = new TextBox { Location = new Point(90, 9), Width = 330 };
            var bBrowse = new Button { Text = "...", Location = new Point(425, 8), Width = 30 };
            bBrowse.Click += bBrowse_Click;
            var lContractor = new Label { Text = "Получатель:", AutoSize = true, Location = new Point(9, 42) };
            ucContractor = new ContractorSelect { Location = new Point(90, 39), Width = 365, ContractorGroup = ContractorGroup.All | ContractorGroup.NoGroup };
            bOK = new Button { Text = "OK", Location = new Point(294, 74) };
            bOK.Click += bOK_Click;
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(380, 74) };

            Text = "Импорт графика поставок";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(466, 108);
            AcceptButton = bOK;
            CancelButton = bCancel;
            Controls.AddRange(new Control[] { lFile, tbFileName, bBrowse, lContractor, ucContractor, bOK, bCancel });
        }

        public string FileName
        {
            // Returned as typed, without trimming; the browse button fills it with the full path
            // that was picked.
            get { return tbFileName.Text; }
        }

        public long ContractorId
        {
            get { return ucContractor.Id; }
        }

        public Guid ContractorGuid
        {
            get { return ucContractor.Guid; }
        }

        /// <summary>
        /// Получатель по умолчанию - контрагент договора
        /// </summary>
        public DialogResult ShowDialog(long idContractor)
        {
            // An Id of zero or below leaves the selector untouched, so the dialog opens with no
            // recipient chosen.
            if (idContractor > 0)
                ucContractor.Id = idContractor;
            return ShowDialog();
        }

        private void bBrowse_Click(object sender, EventArgs e)
        {
            // Only .xlsx files are offered in the dialog; a path typed by hand is not limited by
            // this filter.
            using (var dialog = new OpenFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbFileName.Text = dialog.FileName;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            string error = null;
            // File.Exists also returns false for an empty path, so an empty box is reported as a
            // missing file.
            if (!System.IO.File.Exists(FileName))
                error = "Файл не найден.";
            else if (ContractorId <= 0)
                error = "Не указан получатель.";

            // Only the first failed check is reported: with no file and no recipient, the user
            // sees only the file message.
            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
