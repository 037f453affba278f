/*
 * Collects the settings for exporting inventory data and runs the export. Choosing a format clears
 * any picked file and switches the save dialog between text and dBase filters, so the path always
 * comes from a dialog shown for the current format. The start button checks that a file and a
 * store are set, loads the rows through ExportInventory_BL, passes them to a text or dBase
 * exporter, and offers to open the result. Any exception during loading or export is shown in an
 * error box instead of escaping the handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.Inventory.Client.Export
{
    /// <summary>
    /// Форма настроек параметров экспорта данных инвентаризации
    /// </summary>
    public partial class ExportOptionsForm : Form
    {
        public ExportOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both format buttons share this handler, and it runs for the button losing the check as
        /// well as the one gaining it; the outcome depends only on which button ends up checked.
        /// </summary>
        private void radioButtonFormat_CheckedChanged(object sender, EventArgs e)
        {
            textBoxFileName.Text = "";
            // The delimiter applies only to text output, so it is editable only while the text
            // format is selected.
            textBoxDelimiter.Enabled = radioButtonFormatTxt.Checked;
            if (radioButtonFormatTxt.Checked)
            {
                saveFileDialog.Filter = "Текстовый файл (*.txt)|*.txt";
                saveFileDialog.DefaultExt = "*.txt";
            }
            else
            {
                saveFileDialog.Filter = "Файл dBase IV (*.dbf)|*.dbf";
                saveFileDialog.DefaultExt = "*.dbf";
            }
        }

        /// <summary>
        /// The file name box is read-only, so this dialog is the only way a path gets in.
        /// </summary>
        private void buttonSelectFile_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                textBoxFileName.Text = saveFileDialog.FileName;
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            if (textBoxFileName.Text == "")
            {
                MessageBox.Show("Не указан файл.");
                return;
            }

            // A store id of 0 counts as no store selected.
            if (storeContractor.Store == null || storeContractor.Store.Id == 0)
            {
                MessageBox.Show("Не указан склад.");
                return;
            }

            try
            {
                var exportInventoryBL = new ExportInventory_BL();
                List<INVENTORY_DATA_ROW> inventoryData;

                // получение данных инвентаризации
                inventoryData = exportInventoryBL.ExportInventoryData(storeContractor.Store.Id, radioButtonDataRemainsOnly.Checked);

                // A null result is treated as a failure and reported through the outer catch.
                if (inventoryData == null)
                    throw new Exception("Возникла ошибка при получении данных инвентаризации.");

                Exporter<INVENTORY_DATA_ROW> exporter = null;

                if (radioButtonFormatTxt.Checked)
                {
                    exporter = new TextExporter<INVENTORY_DATA_ROW>(textBoxFileName.Text, textBoxDelimiter.Text);
                }
                else
                {
                    var dbfexporter = new DBaseExporter<INVENTORY_DATA_ROW>(textBoxFileName.Text);
                    dbfexporter.AddColumn("AP_CODE", DBaseColumnType.Char, 20);
                    dbfexporter.AddColumn("IDENTITY_CODE", DBaseColumnType.Char, 27);
                    dbfexporter.AddColumn("GOODS_NAME", DBaseColumnType.Char, 90);
                    dbfexporter.AddColumn("QUANTITY_REM", DBaseColumnType.Numeric, 11, 5);
                    dbfexporter.AddColumn("DENOMINATOR", DBaseColumnType.Numeric, 5, 0);
                    dbfexporter.AddColumn("BEST_BEFORE", DBaseColumnType.Date);
                    exporter = dbfexporter;
                }

                exporter.Export(inventoryData);

                if (MessageBox.Show("Экспорт успешно завершён. Вы хотите открыть полученный файл?",
                    "Экспорт завершён", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                {
                    // A separate try keeps a failure to open the file from being reported as a
                    // failed export.
                    try
                    {
                        System.Diagnostics.Process.Start(textBoxFileName.Text);
                    }
                    catch
                    {
                        MessageBox.Show("Не удалось открыть файл.");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Экспорт был прерван из-за ошибки:{0}{1}", Environment.NewLine, ex.Message),
                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ExportOptionsForm_Load(object sender, EventArgs e)
        {
            // Preselects a default store when the form opens.
            storeContractor.DefaultStore();
        }
    }
}
