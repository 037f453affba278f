/*
 * Edits an SstStructure template that tells the SST/TXT invoice loader how to read a file, and
 * maps invoice header, line and series fields to fields found in a sample file. InitializeForm
 * must be called before ShowForm. It loads the template or starts an empty one, shows it in a
 * property grid and, when the sample file exists, parses it into "field,value" lists and
 * re-initialises every field control. Apply writes the controls back into the structure and parses
 * the sample again. OK does the same write-back, asks for a file name if the template has none,
 * and saves the structure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ralraRex.Dictionary.Client;
using ralraRex.Invoice.Client.GardeliaLoader;

namespace ralraRex.Invoice.Client.XmlLoader
{
    /// <summary>
    /// Форма настройки импорта ПН в формате 'SST, TXT' (Sst2XmlReader): структура шаблона
    /// (секции заголовка и строк), эталонный файл и сопоставление полей накладной полям файла.
    /// Открывается из карточки контрагента (InvoiceLoaderSettingsEditor).
    /// </summary>
    public class XmlMapperForm : Form, IXmlMapperForm
    {
        // Поля заголовка (InvoiceDocument.Fill) и строк (InvoiceItem.Fill): имя поля, подпись.
        private static readonly string[] HeaderFields =
        {
            "DOC_NUMBER", "Номер док.:", "DOC_DATE", "Дата док.:", "FACTURA", "Счёт-фактура:",
            "FACTURA_DATE", "Дата с/ф:", "DOC_SUM0", "Сумма без НДС:", "DOC_SVAT1", "Сумма НДС-1:",
            "DOC_SVAT2", "Сумма НДС-2:", "DOC_SUM", "Сумма с НДС:", "PAY_DATE", "Дата оплаты:",
            "CONTR_NUM", "Номер договора:", "CONTR_DATE", "Дата договора:", "ORDER_NUMBER", "Номер заказа:",
            "PAYER_CODE", "Код плательщика:", "PAYER_NAME", "Плательщик:", "RECIPIENT_CODE", "Код получателя:",
            "RECIPIENT_NAME", "Получатель:", "SUPPLIER_CODE", "Код поставщика:", "SUPPLIER_NAME", "Поставщик:",
            "BUYER_FIO", "ФИО покупателя:", "BUYER_PHONE", "Телефон покупателя:", "STORE_CODE", "Код склада:",
            "KIZ_ACCEPTION_TYPE", "Тип приёмки КИЗ:", "KIZ_CODE", "Код КИЗ получателя:", "KIZ_CODE_SUP", "Код КИЗ поставщика:"
        };

        /// <summary>
        /// Uses the same name/caption pairing as the header array; these fields and the series
        /// fields are all bound to the detail section.
        /// </summary>
        private static readonly string[] DetailFields =
        {
            "GOODS_CODE", "Код товара:", "GOODS_NAME", "Наименование:", "PRODUCER", "Производитель:",
            "COUNTRY", "Страна:", "BARCODE", "Штрихкод:", "QUANTITY", "Количество:", "IMPORTANT", "ЖНВЛП:",
            "REGISTER_PRICE", "Цена гос. реестра:", "CD_NUMBER", "Номер ГТД:", "RETAIL_PRICE_VAT", "Розн. цена с НДС:",
            "SUPPLIER_VAT", "Ставка НДС:", "PRODUCER_PRICE0", "Цена произв. без НДС:", "PRODUCER_PRICE", "Цена произв. с НДС:",
            "SUPPLIER_PRICE0", "Цена пост. без НДС:", "SUPPLIER_PRICE", "Цена пост. с НДС:", "SUPPLIER_ADPRICE", "Надбавка пост.:",
            "SUPPLIER_SUM0", "Сумма без НДС:", "SUPPLIER_SVAT", "Сумма НДС:", "SUPPLIER_SUM", "Сумма с НДС:"
        };

        private static readonly string[] SeriesFields =
        {
            "SERIES_NUMBER", "Серия:", "DATE_PRODUCTION", "Дата производства:", "BEST_BEFORE", "Срок годности:",
            "CERTIFICATE", "Сертификат:", "REG_CERT_NAME", "Рег. удостоверение:", "REG_CERT_DATE", "Дата рег. уд.:",
            "REG_CERT_ORGAN", "Орган рег. уд.:", "IS_KIZ", "Маркируемый:", "GTIN", "GTIN:", "SGTIN", "КИЗ (через ^):",
            "SGTIN_CRC", "Коды проверки КИЗ:", "PRODUCER_RELEASE_DATE", "Дата ввода произв.:",
            "DATE_ENTER_CIRCULATION", "Дата ввода в оборот:"
        };

        /// <summary>
        /// Shared by the property grid and all field controls. InitializeForm replaces it
        /// wholesale, which is why Object2Control re-binds every control afterwards.
        /// </summary>
        protected SstStructure sstStructure = new SstStructure();
        private readonly SstLoader loader = new SstLoader();
        private string templateFile;
        /// <summary>
        /// Filled only by Object2Control from the sample file; without a sample these lists keep
        /// their earlier contents.
        /// </summary>
        private List<string> headerSample = new List<string>();
        private List<string> detailSample = new List<string>();
        private readonly List<InvoiceFieldControl> headerControls = new List<InvoiceFieldControl>();
        /// <summary>
        /// Holds the controls of both the line tab and the series tab, since both map to the detail
        /// section of the file.
        /// </summary>
        private readonly List<InvoiceFieldControl> detailControls = new List<InvoiceFieldControl>();

        protected TabControl tabControl1;
        protected TabPage tabStructure;
        protected TabPage tabHeader;
        protected TabPage tabDetail;
        protected TabPage tabSeries;
        protected Label lblGoscontract;
        protected InvoiceFieldControl fscGoscontract;
        private PropertyGrid propertyStructure;
        private Label lblSampleFile;
        private TextBox tbSampleFile;
        private Button bFileSelect;
        private Button bApply;
        private Button buttonOk;
        private Button buttonCancel;

        public XmlMapperForm()
        {
            InitializeComponent();
        }

        public string TemplateFile
        {
            get { return templateFile; }
        }

        public DialogResult ShowForm()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Пустое имя или файла ещё нет - новый шаблон (сохранится под этим именем или под
        /// выбранным при сохранении).
        /// </summary>
        public void InitializeForm(string templateFile)
        {
            this.templateFile = templateFile;
            // A name that points to no existing file is kept, so saving later writes a new
            // template at that path without asking. Only an empty name makes SaveTemplate prompt
            // for one.
            bool isNew = string.IsNullOrEmpty(templateFile) || !File.Exists(templateFile);
            sstStructure = isNew ? new SstStructure() : loader.LoadStructure(templateFile);
            SetText();
            // SetText resets Text first, so calling this method again does not stack suffixes onto
            // the title.
            Text += string.IsNullOrEmpty(templateFile) ? " (Новый)" : string.Format(" ({0})", templateFile);
            propertyStructure.SelectedObject = sstStructure;
            Object2Control();
        }

        protected virtual void SetText()
        {
            Text = "Настройка импорта ПН в формате 'SST, TXT'";
        }

        /// <summary>
        /// Госконтракт формата - поле заголовка.
        /// </summary>
        protected virtual void SetGoscontract()
        {
            fscGoscontract.Init("GK", sstStructure.Header);
        }

        /// <summary>
        /// Поля секции шаблона с их значениями в эталонном файле ("поле,значение").
        /// </summary>
        internal List<string> SampleFields(SstStructureLine line)
        {
            // The sections are compared by reference: any section other than the header object
            // gets the detail sample.
            return line == sstStructure.Header ? headerSample : detailSample;
        }

        /// <summary>
        /// Без эталонного файла выбор полей не заполняется, и карты шаблона остаются как были.
        /// </summary>
        private void Object2Control()
        {
            tbSampleFile.Text = sstStructure.SampleFile;
            // This early return also skips SetGoscontract, so the goscontract control is only
            // bound once a sample file exists.
            if (!File.Exists(sstStructure.SampleFile))
                return;

            string data;
            List<string> lines;
            int total, skipped;
            // The raw read yields the header text, the body lines and two counts; the header
            // parser takes the text, and the body parser takes the lines together with both
            // counts.
            loader.LoadRawInvoice(sstStructure.SampleFile, sstStructure, out data, out lines, out total, out skipped);
            headerSample = GetValues(loader.LoadRawHeader(data, sstStructure.Header));
            detailSample = GetValues(loader.LoadRawBody(lines, skipped, total, sstStructure.Detail));

            foreach (InvoiceFieldControl control in headerControls)
                control.Init(control.ObjectField, sstStructure.Header);
            foreach (InvoiceFieldControl control in detailControls)
                control.Init(control.ObjectField, sstStructure.Detail);
            SetGoscontract();
        }

        private static List<string> GetValues(Dictionary<string, string> fields)
        {
            List<string> result = new List<string>();
            foreach (KeyValuePair<string, string> field in fields)
                result.Add(string.Format("{0},{1}", field.Key, field.Value));
            return result;
        }

        private void Control2Object()
        {
            sstStructure.SampleFile = tbSampleFile.Text;
            // The walk starts at the form itself, so every field control on every tab, including
            // fscGoscontract, writes into the structure.
            SaveFields(this);
        }

        private static void SaveFields(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                InvoiceFieldControl field = control as InvoiceFieldControl;
                // The recursion only descends into controls that are not field controls; the
                // children of a field control are not searched.
                if (field != null)
                    field.Save();
                else
                    SaveFields(control);
            }
        }

        /// <summary>
        /// Новый шаблон спрашивает имя файла; отказ оставляет форму открытой.
        /// </summary>
        private bool SaveTemplate()
        {
            Control2Object();
            if (string.IsNullOrEmpty(templateFile))
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "Xml файлы|*.xml";
                    // Cancelling returns false before the file is written, but Control2Object has
                    // already copied the control values into sstStructure.
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return false;
                    templateFile = dialog.FileName;
                }
            }
            loader.SaveStructure(sstStructure, templateFile);
            return true;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A refused save keeps the form open with no DialogResult set.
            if (!SaveTemplate())
                return;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void bFileSelect_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Only the text box changes here. The sample is not parsed until Apply is pressed,
                // and OK stores the path without reading the file.
                if (dialog.ShowDialog() == DialogResult.OK)
                    tbSampleFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Перечитывает эталонный файл по текущей структуре; сделанный выбор полей сохраняется.
        /// </summary>
        private void bApply_Click(object sender, EventArgs e)
        {
            // Writing back first keeps the new sample path and the current field choices through
            // the reparse.
            Control2Object();
            Object2Control();
        }

        private void AddFields(TabPage page, string[] fields, int rows, List<InvoiceFieldControl> target)
        {
            // The arrays hold name/caption pairs, so i counts pairs; an odd trailing entry would
            // be ignored.
            for (int i = 0; i < fields.Length / 2; i++)
            {
                InvoiceFieldControl control = new InvoiceFieldControl();
                control.ObjectField = fields[2 * i];
                control.Caption = fields[2 * i + 1];
                control.Name = "fsc" + fields[2 * i];
                // Controls fill a column of rows entries, then start a new column 360 px to the
                // right. For example, with 12 rows the 13th header field (i = 12) lands at x 368,
                // y 8.
                control.Location = new System.Drawing.Point(8 + (i / rows) * 360, 8 + (i % rows) * 23);
                control.Size = new System.Drawing.Size(350, 21);
                // TabIndex restarts at 0 on each tab page.
                control.TabIndex = i;
                page.Controls.Add(control);
                target.Add(control);
            }
        }

        /// <summary>
        /// AddFields runs here, so the control lists are filled before InitializeForm binds them.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabStructure = new System.Windows.Forms.TabPage();
            this.tabHeader = new System.Windows.Forms.TabPage();
            this.tabDetail = new System.Windows.Forms.TabPage();
            this.tabSeries = new System.Windows.Forms.TabPage();
            this.propertyStructure = new System.Windows.Forms.PropertyGrid();
            this.lblSampleFile = new System.Windows.Forms.Label();
            this.tbSampleFile = new System.Windows.Forms.TextBox();
            this.bFileSelect = new System.Windows.Forms.Button();
            this.bApply = new System.Windows.Forms.Button();
            this.lblGoscontract = new System.Windows.Forms.Label();
            this.fscGoscontract = new ralraRex.Invoice.Client.XmlLoader.InvoiceFieldControl();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1: на всю форму; кнопки ОК/Отмена - справа на полосе вкладок
            // 
            this.tabControl1.Controls.Add(this.tabStructure);
            this.tabControl1.Controls.Add(this.tabHeader);
            this.tabControl1.Controls.Add(this.tabDetail);
            this.tabControl1.Controls.Add(this.tabSeries);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(739, 340);
            this.tabControl1.TabIndex = 0;
            // 
            // tabStructure
            // 
            this.tabStructure.Controls.Add(this.lblSampleFile);
            this.tabStructure.Controls.Add(this.tbSampleFile);
            this.tabStructure.Controls.Add(this.bFileSelect);
            this.tabStructure.Controls.Add(this.bApply);
            this.tabStructure.Controls.Add(this.propertyStructure);
            this.tabStructure.Name = "tabStructure";
            this.tabStructure.Size = new System.Drawing.Size(731, 314);
            this.tabStructure.Text = "Структура шаблона";
            this.tabStructure.UseVisualStyleBackColor = true;
            this.lblSampleFile.AutoSize = true;
            this.lblSampleFile.Location = new System.Drawing.Point(8, 11);
            this.lblSampleFile.Name = "lblSampleFile";
            this.lblSampleFile.Text = "Эталонный файл:";
            this.tbSampleFile.Location = new System.Drawing.Point(110, 8);
            this.tbSampleFile.Name = "tbSampleFile";
            this.tbSampleFile.Size = new System.Drawing.Size(480, 20);
            this.tbSampleFile.TabIndex = 0;
            this.bFileSelect.Location = new System.Drawing.Point(595, 7);
            this.bFileSelect.Name = "bFileSelect";
            this.bFileSelect.Size = new System.Drawing.Size(24, 22);
            this.bFileSelect.TabIndex = 1;
            this.bFileSelect.Text = "...";
            this.bFileSelect.Click += new System.EventHandler(this.bFileSelect_Click);
            this.bApply.Location = new System.Drawing.Point(625, 6);
            this.bApply.Name = "bApply";
            this.bApply.Size = new System.Drawing.Size(98, 24);
            this.bApply.TabIndex = 2;
            this.bApply.Text = "Применить";
            this.bApply.Click += new System.EventHandler(this.bApply_Click);
            this.propertyStructure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.propertyStructure.Location = new System.Drawing.Point(8, 36);
            this.propertyStructure.Name = "propertyStructure";
            this.propertyStructure.Size = new System.Drawing.Size(715, 270);
            this.propertyStructure.TabIndex = 3;
            this.propertyStructure.ToolbarVisible = false;
            // 
            // tabHeader: поля заголовка в два столбца, под ними госконтракт
            // 
            this.tabHeader.Name = "tabHeader";
            this.tabHeader.Size = new System.Drawing.Size(731, 314);
            this.tabHeader.Text = "Заголовок";
            this.tabHeader.UseVisualStyleBackColor = true;
            AddFields(this.tabHeader, HeaderFields, 12, headerControls);
            this.lblGoscontract.AutoSize = true;
            this.lblGoscontract.Location = new System.Drawing.Point(8, 287);
            this.lblGoscontract.Name = "lblGoscontract";
            this.lblGoscontract.Text = "Госконтракт:";
            this.fscGoscontract.Caption = "Поле:";
            this.fscGoscontract.Location = new System.Drawing.Point(108, 284);
            this.fscGoscontract.Name = "fscGoscontract";
            this.fscGoscontract.Size = new System.Drawing.Size(250, 21);
            this.fscGoscontract.TabIndex = 30;
            this.tabHeader.Controls.Add(this.lblGoscontract);
            this.tabHeader.Controls.Add(this.fscGoscontract);
            // 
            // tabDetail, tabSeries: поля строк
            // 
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.Size = new System.Drawing.Size(731, 314);
            this.tabDetail.Text = "Строки";
            this.tabDetail.UseVisualStyleBackColor = true;
            AddFields(this.tabDetail, DetailFields, 10, detailControls);
            this.tabSeries.Name = "tabSeries";
            this.tabSeries.Size = new System.Drawing.Size(731, 314);
            this.tabSeries.Text = "Серия и маркировка";
            this.tabSeries.UseVisualStyleBackColor = true;
            AddFields(this.tabSeries, SeriesFields, 7, detailControls);
            // 
            // buttonOk, buttonCancel
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(572, 0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 21);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "ОК";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.Location = new System.Drawing.Point(656, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 21);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // XmlMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 340);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmlMapperForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройка импорта ПН в формате 'SST, TXT'";
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
