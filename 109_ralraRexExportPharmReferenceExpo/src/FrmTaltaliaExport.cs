/*
 * A WinForms export form that sets its TaltaliaExporter to run the USP_EXPORT_SPRAVKA_SST
 * procedure. It keeps the export directory in the registry. After a successful export it can start
 * the external ordering program named in the contractor's IMPORT_EXPORT settings, passing
 * KEY_EXPORT_REPORT as the arguments.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Taltalia-format export form that runs the USP_EXPORT_SPRAVKA_SST procedure and, after a
    /// successful export, can launch the e-ordering program to send the report.
    /// </summary>
    public class FrmTaltaliaExport : FrmExportBase
    {
        /// <summary>
        /// FrmTaltaliaExportEx uses the same key, so both forms share one remembered export
        /// directory.
        /// </summary>
        private const string SC_DIR_REGISTRY_KEY = "ralraRex.Export.PharmReferenceExport.Client.FrmTaltaliaExport.ExportDir";

        public FrmTaltaliaExport()
        {
            Text += " в формат Протек";
            // The saved directory is loaded before TextChanged is subscribed, so setting it here
            // does not write it straight back.
            txtExportDirectory.Text = MetaData.Core.Utils.RegistryLoad(SC_DIR_REGISTRY_KEY, null);
            txtExportDirectory.TextChanged += new EventHandler(OnExportDirChanged);
            // Given the form's worker so that exporter progress reaches the form.
            _exporter = new TaltaliaExporter(_exportBw);
            ((TaltaliaExporter) _exporter).StoredProcedure = "USP_EXPORT_SPRAVKA_SST";
        }

        /// <summary>
        /// Saves the base field _exportDirectory, not the text box value.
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

            // Must run before IMPORT_EXPORT is read below.
            _itemContractor.LoadDetail();

            // A null PATH_ORDER becomes empty and then a lone backslash, so the existence check
            // below decides whether to continue.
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

            // Example: "order" becomes "order.exe", while "order.exe" stays the same. The EndsWith
            // check is case-sensitive.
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
                // CloseMainWindow is called right after the start. A failure is only logged, and
                // the user sees no message.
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
        /// Shows a modal error box; the callers return right after it.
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
            // FrmTaltaliaExport
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(367, 257);
            this.Name = "FrmTaltaliaExport";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
