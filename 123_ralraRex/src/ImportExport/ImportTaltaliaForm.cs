/*
 * A dialog imports reference data from one user-chosen spreadsheet file, running only the data
 * sets whose checkboxes are ticked. The Ok handler first checks that a path was given and that the
 * file exists, then calls CheckRequireData. It then runs each selected importer in a fixed order,
 * passing the same file and a fixed name per data set. Any exception stops the remaining steps and
 * goes to Logger.Exception. Every close of the form clears temporary data through
 * ImportTaltalia_BL.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using System.IO;

using ralraRex.ImportTaltalia;
using ralraRex.MetaData;

namespace ralraRex.ImportExport
{
    public class ImportTaltaliaForm : Form
    {
        private IContainer components;
        private UCImportFile ucImportFile;
        private Button buttonOk;
        private CheckBox checkProducer;
        private CheckBox checkGoods;
        private CheckBox checkBarcode;
        private CheckBox checkAtx;
        private CheckBox checkEgk;

        public ImportTaltaliaForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Окончание работы.
        /// </summary>
        private void ImportTaltaliaForm_KeyDown(object sender, KeyEventArgs e)
        {
            // This only fires because KeyPreview is set in InitializeComponent, so the form sees
            // Escape before the focused control does.
            if (e.KeyCode == Keys.Escape) { this.Close(); }
        }

        /// <summary>
        /// Runs on every close, whether by Escape, the window button or otherwise, so temporary
        /// data is cleared even after a failed import.
        /// </summary>
        private void ImportTaltaliaForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ImportTaltalia_BL bl = new ImportTaltalia_BL();
            bl.ClearTempData();
        }


        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimming makes a whitespace-only path count as empty.
                string fileName = ucImportFile.FileName.Trim();
                if (string.IsNullOrEmpty(fileName))
                {
                    if (ucImportFile.CanFocus) { ucImportFile.Focus(); }
                    // Validation errors are thrown rather than shown, so they reach the same catch
                    // and Logger path as import errors.
                    throw new Exception("Не указано имя файла импорта!");
                }
                if (!File.Exists(fileName))
                {
                    throw new Exception(string.Format("Не найден файл импорта: {0}", fileName));
                }
                this.Cursor = Cursors.WaitCursor;
                ImportTaltalia_BL bl = new ImportTaltalia_BL();
                // Called once before any importer; if it throws, nothing is imported.
                bl.CheckRequireData();
                // Producers, goods, barcodes, EGK and ATX run in this order regardless of which
                // boxes are ticked.
                if (checkProducer.Checked)
                {
                    ImportProducer importer = new ImportProducer();
                    importer.LoadData(fileName, "Producer");
                    importer.SaveData();
                }
                if (checkGoods.Checked)
                {
                    ImportGoods importer = new ImportGoods();
                    importer.LoadData(fileName, "Goods");
                    Logger.ShowInfo("Синхронизация товаров (операция может занять несколько минут)...", 3000);
                    importer.SaveData();
                }
                if (checkBarcode.Checked)
                {
                    ImportBarcode importer = new ImportBarcode();
                    importer.LoadData(fileName, "Barcode");
                }
                if (checkEgk.Checked)
                {
                    ImportEgk importer = new ImportEgk();
                    importer.LoadData(fileName, "EGK");
                }
                if (checkAtx.Checked)
                {
                    ImportAts importer = new ImportAts();
                    // The Klass_ATXC data is loaded before Code_ATXC on the same importer
                    // instance.
                    importer.LoadKlass(fileName, "Klass_ATXC");
                    importer.LoadData(fileName, "Code_ATXC");
                }
                // Reached only if every selected step succeeded; steps already finished are not
                // undone here when a later one fails.
                MessageBox.Show("Импорт справочников протека успешно завершен");
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            finally
            {
                // Restores the cursor after success or failure; the wait cursor is set only after
                // validation passes.
                this.Cursor = Cursors.Default;
            }
        }

        private void ImportTaltaliaForm_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All five checkboxes start checked, and KeyPreview is enabled here for the Escape
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.buttonOk = new Button();
            this.checkProducer = new CheckBox();
            this.checkGoods = new CheckBox();
            this.checkBarcode = new CheckBox();
            this.checkAtx = new CheckBox();
            this.checkEgk = new CheckBox();
            this.ucImportFile = new UCImportFile();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new Point(12, 149);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(164, 28);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "Выполнить";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // checkProducer
            // 
            this.checkProducer.AutoSize = true;
            this.checkProducer.Checked = true;
            this.checkProducer.CheckState = CheckState.Checked;
            this.checkProducer.Location = new Point(12, 61);
            this.checkProducer.Name = "checkProducer";
            this.checkProducer.Size = new Size(151, 17);
            this.checkProducer.TabIndex = 1;
            this.checkProducer.Text = "Импорт производителей";
            this.checkProducer.UseVisualStyleBackColor = true;
            // 
            // checkGoods
            // 
            this.checkGoods.AutoSize = true;
            this.checkGoods.Checked = true;
            this.checkGoods.CheckState = CheckState.Checked;
            this.checkGoods.Location = new Point(200, 61);
            this.checkGoods.Name = "checkGoods";
            this.checkGoods.Size = new Size(109, 17);
            this.checkGoods.TabIndex = 2;
            this.checkGoods.Text = "Импорт товаров";
            this.checkGoods.UseVisualStyleBackColor = true;
            // 
            // checkBarcode
            // 
            this.checkBarcode.AutoSize = true;
            this.checkBarcode.Checked = true;
            this.checkBarcode.CheckState = CheckState.Checked;
            this.checkBarcode.Location = new Point(12, 84);
            this.checkBarcode.Name = "checkBarcode";
            this.checkBarcode.Size = new Size(116, 17);
            this.checkBarcode.TabIndex = 3;
            this.checkBarcode.Text = "Импорт баркодов";
            this.checkBarcode.UseVisualStyleBackColor = true;
            // 
            // checkAtx
            // 
            this.checkAtx.AutoSize = true;
            this.checkAtx.Checked = true;
            this.checkAtx.CheckState = CheckState.Checked;
            this.checkAtx.Location = new Point(200, 84);
            this.checkAtx.Name = "checkAtx";
            this.checkAtx.Size = new Size(163, 17);
            this.checkAtx.TabIndex = 4;
            this.checkAtx.Text = "Импорт справочников АТС";
            this.checkAtx.UseVisualStyleBackColor = true;
            // 
            // checkEgk
            // 
            this.checkEgk.AutoSize = true;
            this.checkEgk.Checked = true;
            this.checkEgk.CheckState = CheckState.Checked;
            this.checkEgk.Location = new Point(12, 107);
            this.checkEgk.Name = "checkEgk";
            this.checkEgk.Size = new Size(121, 17);
            this.checkEgk.TabIndex = 6;
            this.checkEgk.Text = "Импорт кодов ЕГК";
            this.checkEgk.UseVisualStyleBackColor = true;
            // 
            // ucImportFile
            // 
            this.ucImportFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ucImportFile.Caption = "Путь к файлу справочников (*.xls)";
            this.ucImportFile.FileName = "";
            this.ucImportFile.Location = new Point(12, 12);
            this.ucImportFile.Name = "ucImportFile";
            this.ucImportFile.Size = new Size(426, 43);
            this.ucImportFile.TabIndex = 0;
            // 
            // ImportTaltaliaForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(450, 189);
            this.Controls.Add(this.checkEgk);
            this.Controls.Add(this.checkAtx);
            this.Controls.Add(this.checkBarcode);
            this.Controls.Add(this.checkGoods);
            this.Controls.Add(this.checkProducer);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.ucImportFile);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportTaltaliaForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Импорт справочников Протек";
            this.FormClosed += new FormClosedEventHandler(this.ImportTaltaliaForm_FormClosed);
            this.KeyDown += new KeyEventHandler(this.ImportTaltaliaForm_KeyDown);
            this.Load += new EventHandler(this.ImportTaltaliaForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
