/*
 * Lets the user pick where an exported document goes and exposes the choice, the folder and, for a
 * chosen access point, a manager built from it. The three radio buttons share the form, so exactly
 * one is checked, with the contractor option checked by default. OK checks the folder first and
 * then the access point selection, and closes with DialogResult.OK only when both pass; the caller
 * reads the properties afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Client;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Куда отправить выгруженный файл: в точку доступа контрагента, в выбранную точку доступа или
    /// оставить в папке выгрузки.
    /// </summary>
    public class SetAccessPointForm : Form
    {
        private readonly RadioButton rbContractor;
        private readonly RadioButton rbCustom;
        private readonly RadioButton rbDefault;
        private readonly UCMetaPluginSelect mpsAccessPoint;
        private readonly TextBox tbDirectory;

        public SetAccessPointForm()
        {
            Text = "Экспорт документа";
            Width = 460;
            Height = 230;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            rbContractor = new RadioButton { Text = "Точка доступа контрагента", Left = 10, Top = 10, Width = 420, Checked = true };
            rbCustom = new RadioButton { Text = "Точка доступа", Left = 10, Top = 40, Width = 120 };
            mpsAccessPoint = new UCMetaPluginSelect { Mnemocode = "ACCESS_POINT", Left = 140, Top = 40, Width = 290 };
            rbDefault = new RadioButton { Text = "Оставить в папке", Left = 10, Top = 70, Width = 420 };
            var lDirectory = new Label { Text = "Папка выгрузки", Left = 10, Top = 103, Width = 120 };
            // The folder starts at the user's temp directory.
            tbDirectory = new TextBox { Left = 140, Top = 100, Width = 255, Text = Path.GetTempPath() };
            var bBrowse = new Button { Text = "...", Left = 400, Top = 99, Width = 30 };
            bBrowse.Click += bBrowse_Click;
            var bOk = new Button { Text = "ОК", Left = 260, Top = 150, Width = 80 };
            bOk.Click += bOk_Click;
            var bCancel = new Button { Text = "Отмена", Left = 350, Top = 150, Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { rbContractor, rbCustom, mpsAccessPoint, rbDefault, lDirectory, tbDirectory, bBrowse, bOk, bCancel });
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>
        /// Выбор пользователя.
        /// </summary>
        public AccessPointResult AccessPointResult
        {
            get
            {
                // Custom wins over the others; any state without Custom or Default maps to
                // Contractor.
                if (rbCustom.Checked)
                    return AccessPointResult.Custom;
                return rbDefault.Checked ? AccessPointResult.Default : AccessPointResult.Contractor;
            }
        }

        /// <summary>
        /// Выбранная точка доступа (при AccessPointResult.Custom).
        /// </summary>
        public AccessPointManager AccessPointManager { get; private set; }

        /// <summary>
        /// Папка, куда выгружается файл.
        /// </summary>
        public string DefaultDirectory
        {
            get { return tbDirectory.Text; }
        }

        private void bBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                // The dialog opens on the current folder, and the text box changes only when the
                // user confirms.
                dialog.SelectedPath = tbDirectory.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbDirectory.Text = dialog.SelectedPath;
            }
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // The folder must exist for every choice, including the contractor and custom access
            // point ones.
            if (!Directory.Exists(DefaultDirectory))
            {
                MessageBox.Show(this, "Папка выгрузки не найдена", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Cleared on every OK, so only the Custom choice leaves a manager set.
            AccessPointManager = null;
            if (rbCustom.Checked)
            {
                // An Id of 0 is taken as no access point selected, and the dialog stays open.
                if (mpsAccessPoint.Id == 0)
                {
                    MessageBox.Show(this, "Не выбрана точка доступа", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The access point record is loaded by its id and wrapped in a manager.
                AccessPointManager = new AccessPointManager(new ACCESS_POINT_BL().Load(mpsAccessPoint.Id));
            }
            // Set only here, after both checks pass; Cancel relies on its button's own
            // DialogResult.
            DialogResult = DialogResult.OK;
        }
    }
}
