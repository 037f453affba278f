/*
 * An export form that sets its TaltaliaExporter to run the USP_EXPORT_SPRAVKA_SST_EX procedure. It
 * shares the remembered export directory with FrmTaltaliaExport. After a successful export it
 * offers to launch the ordering program configured for the contractor, passing KEY_EXPORT_REPORT
 * on the command line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Taltalia-format export form that runs the USP_EXPORT_SPRAVKA_SST_EX procedure; apart from
    /// that, it behaves like FrmTaltaliaExport.
    /// </summary>
    public class FrmTaltaliaExportEx : FrmExportBase
    {
        /// <summary>
        /// This is the same key string as in FrmTaltaliaExport, so both forms read and write one
        /// shared export directory.
        /// </summary>
        private const string SC_DIR_REGISTRY_KEY = "ralraRex.Export.PharmReferenceExport.Client.FrmTaltaliaExport.ExportDir";

        public FrmTaltaliaExportEx()
        {
            Text += " в формат Протек";
            // Loaded before the handler is attached, so the initial assignment does not save the
            // value again.
            txtExportDirectory.Text = MetaData.Core.Utils.RegistryLoad(SC_DIR_REGISTRY_KEY, null);
            txtExportDirectory.TextChanged += new EventHandler(OnExportDirChanged);
            // The form's worker is passed in so that the exporter reports progress back to this
            // form.
            _exporter = new TaltaliaExporter(_exportBw);
            ((TaltaliaExporter) _exporter).StoredProcedure = "USP_EXPORT_SPRAVKA_SST_EX";
        }

        /// <summary>
        /// Writes _exportDirectory from the base form, not txtExportDirectory.Text.
        /// </summary>
        private void OnExportDirChanged(object sender, System.EventArgs e)
        {
            MetaData.Core.Utils.RegistrySave(
                SC_DIR_REGISTRY_KEY, _exportDirectory);
        }

        protected override void SuccessExport()
        {
            if (MessageBox.Show(
                "Экспорт данных завершен успешно !" + Environment.NewLine
                + "Отправить отчет ?", "Подтверждение",
                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) !=
                DialogResult.Yes)
                return;

            // Fills in IMPORT_EXPORT, which the path and file lookups below depend on.
            _itemContractor.LoadDetail();

            // A null PATH_ORDER turns into an empty string and then "\", and the Directory.Exists
            // check below then decides.
            string execDirectory = (_itemContractor.IMPORT_EXPORT.PATH_ORDER == null)
                ? ""
                : _itemContractor.IMPORT_EXPORT.PATH_ORDER.Trim();

            execDirectory =
                (!execDirectory.EndsWith("\\"))
                    ? execDirectory + "\\"
                    : execDirectory;

            if (!System.IO.Directory.Exists(execDirectory))
            {
                Error("Каталог расположения е-Заказа \"" + execDirectory + "\" не существует !");
                return;
            }

            string execFileName = (_itemContractor.IMPORT_EXPORT.FILE_ORDER == null)
                ? ""
                : _itemContractor.IMPORT_EXPORT.FILE_ORDER.Trim();

            // Appends ".exe" only when the name does not already end with it. Example: "zakaz"
            // becomes "zakaz.exe". The comparison is case-sensitive.
            execFileName =
                (!execFileName.EndsWith(".exe"))
                    ? execFileName + ".exe"
                    : execFileName;

            if (!System.IO.File.Exists(execDirectory + execFileName))
            {
                Error("В каталоге \"" + execDirectory + "\" не найден файл запуска е-Заказа \"" + execFileName + "\"");
                return;
            }

            try
            {
                // The program is started with the report key as its arguments, then its main
                // window is asked to close at once. Exceptions are logged only.
                System.Diagnostics.Process proc =
                    System.Diagnostics.Process.Start(execDirectory + execFileName,
                                                     _itemContractor.IMPORT_EXPORT.KEY_EXPORT_REPORT);
                proc.CloseMainWindow();
            }
            catch (Exception e)
            {
                MetaData.Core.Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Shows a modal error; each caller returns right after it.
        /// </summary>
        private void Error(string text)
        {
            MessageBox.Show(text, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // FrmTaltaliaExportEx
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(367, 257);
            this.Name = "FrmTaltaliaExportEx";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
