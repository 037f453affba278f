/*
 * A WinForms dialog that edits an import template, an SstStructure that pairs invoice field names
 * with entries read from a sample file. InitializeForm loads the template through SstLoader or
 * starts an empty one, then binds it to the property grid. Object2Control parses the sample file
 * and fills every FieldSelectControl with "key,value" choices and the stored mapping.
 * Control2Object writes the selections back into the header and detail maps, and SaveTemplate
 * stores the result through the same loader. Without a prior InitializeForm, the grid shows no
 * object and the selectors stay empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.Client;

namespace ralraRex.Invoice.Client.GardeliaLoader {
    public class MapperForm : Form, IXmlMapperForm {
        /// <summary>
        /// Template being edited. The property grid edits this same instance, so changes made in
        /// the grid reach it directly. InitializeForm replaces it as a whole, which is why the
        /// grid's SelectedObject is set again there.
        /// </summary>
        private SstStructure sstStructure = new SstStructure();
        /// <summary>
        /// Path of the template last loaded or saved. Null or empty means the template has never
        /// been stored, and SaveTemplate then always asks for a file name.
        /// </summary>
        string templateFile;
        /// <summary>
        /// Single loader used for the form's lifetime: it parses sample invoices for the selectors
        /// and loads and saves template files.
        /// </summary>
        SstLoader loader;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscDocNumber;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscDocDate;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscPayer;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscRecipientCode;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscRecipient;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierPrice;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierPrice0;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscDocSVat1;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscCdNumber;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierSum0;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscBarcode;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierCode;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscGoodsName;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscGoodsCode;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscProducer;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscQuantity;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscDocSum;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscDocSum0;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierSVat;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierVat;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplierSum;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscProducerPrice;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscPayerCode;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscCountry;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSupplier;
        private System.Windows.Forms.TabControl tabControl1;

        private System.Windows.Forms.TabPage tabHeader;
        private System.Windows.Forms.TabPage tabDetail;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscDocSVat2;        
        private System.Windows.Forms.TabPage tabStructure;
        private System.Windows.Forms.PropertyGrid propertyStructure;
        private System.Windows.Forms.TextBox tbSampleFile;
        private System.Windows.Forms.Label label16;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscImportant;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscRegisterPrice;
        private System.Windows.Forms.Button bFileSelect;        
        private System.Windows.Forms.TabPage tabCertificat;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscRegCertOrgan;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscRegCertDate;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscRegCertName;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscBestBefore;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscCertificate;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscSeriesNumber;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.Button bApply;
        private ralraRex.CommonEx.Controls.FieldSelectControl fscProducerReleaseDate;
        
        /// <summary>
        /// Only creates the loader and the controls. No template or sample data is shown until
        /// InitializeForm runs.
        /// </summary>
        public MapperForm() {
            loader = new SstLoader();
            InitializeComponent();
        }

        /// <summary>
        /// Read by the caller after the dialog closes. It can differ from the path passed to
        /// InitializeForm, because SaveTemplate stores the file name picked in the save dialog
        /// here.
        /// </summary>
        public string TemplateFile {
            get { return this.templateFile;}
        }

        /// <summary>
        /// Представить форму в режиме модального диалога
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowForm() {
            // The result is OK only when buttonOk_Click saved the template. Cancel and a failed
            // save leave the result as Cancel or keep the dialog open.
            return base.ShowDialog();
        }

        /// <summary>
        /// A null or empty path starts a new, empty structure. Any other path is read with
        /// LoadStructure, and the caption shows that path.
        /// </summary>
        public void InitializeForm(string templateFile) {
            this.templateFile = templateFile;
            if (string.IsNullOrEmpty(templateFile)) {
                this.Text = "Настройка имопрта ПН в формате Belderen (Новый)";
                this.sstStructure = new SstStructure();
            } else {
                this.Text = string.Format("Настройка имопрта ПН в формате Belderen ({0})", templateFile);
                this.sstStructure = loader.LoadStructure(templateFile);
            }

            // Rebinding is required because the grid would otherwise keep editing the structure
            // instance that was just replaced.
            this.propertyStructure.SelectedObject = this.sstStructure;

            Object2Control();
        }

        /// <summary>
        /// Fills the selectors from the structure's sample file. When that file does not exist
        /// (including a null or empty path), the method returns at once, and the text box and
        /// selectors keep whatever they showed before.
        /// </summary>
        private void Object2Control() {
            if (!System.IO.File.Exists(this.sstStructure.SampleFile))
                return;

            string exData;
            List<string> exLines;
            int exTotal, exSkiped;
            
            // The raw header text, the body lines and the two counts come back through out
            // parameters. They are fed unchanged into LoadRawHeader and LoadRawBody, so both parse
            // the same read of the file.
            loader.LoadRawInvoice(this.sstStructure.SampleFile, this.sstStructure,
                out exData, out exLines, out exTotal, out exSkiped);

            Dictionary<string, string> headerValues = loader.LoadRawHeader(exData, this.sstStructure.Header);
            Dictionary<string, string> detailValues = loader.LoadRawBody(exLines, exSkiped, exTotal, this.sstStructure.Detail);

            // Flattened "key,value" strings become the choices offered by each selector. The
            // MapList passed beside them supplies the currently stored choice.
            var headerList = this.GetValues(headerValues);
            
            var headerMap = sstStructure.Header.MapList;

            var detailList = this.GetValues(detailValues);
            var detailMap = sstStructure.Detail.MapList;

            tbSampleFile.Text = sstStructure.SampleFile;
            // Each Init receives the field name that the control represents, the candidate list
            // and the existing map. Header controls get header candidates and the header map.
            // Detail and certificate controls all get the detail ones.
            fscDocNumber.Init("DOC_NUMBER", headerList, headerMap);
            fscDocDate.Init("DOC_DATE", headerList, headerMap);
            fscDocSum0.Init("DOC_SUM0", headerList, headerMap);
            fscDocSVat1.Init("DOC_SVAT1", headerList, headerMap);
            fscDocSVat2.Init("DOC_SVAT2", headerList, headerMap);
            fscDocSum.Init("DOC_SUM", headerList, headerMap);
            
            fscPayerCode.Init("PAYER_CODE", headerList, headerMap);
            fscPayer.Init("PAYER_NAME", headerList, headerMap);
            
            fscRecipientCode.Init("RECIPIENT_CODE", headerList, headerMap);
            fscRecipient.Init("RECIPIENT_NAME", headerList, headerMap);
            
            fscSupplierCode.Init("SUPPLER_CODE", headerList, headerMap);
            fscSupplier.Init("SUPPLER_NAME", headerList, headerMap);

            fscGoodsCode.Init("GOODS_CODE", detailList, detailMap);
            fscGoodsName.Init("GOODS_NAME", detailList, detailMap);
            fscImportant.Init("IMPORTANT", detailList, detailMap);
            fscRegisterPrice.Init("REGISTER_PRICE", detailList, detailMap);
            fscProducer.Init("PRODUCER", detailList, detailMap);
            fscCountry.Init("COUNTRY", detailList, detailMap);
            fscQuantity.Init("QUANTITY", detailList, detailMap);
            fscSupplierVat.Init("SUPPLIER_VAT", detailList, detailMap);
            fscProducerPrice.Init("PRODUCER_PRICE", detailList, detailMap);
            fscSupplierPrice0.Init("SUPPLIER_PRICE0", detailList, detailMap);
            fscSupplierPrice.Init("SUPPLIER_PRICE", detailList, detailMap);            
            fscSupplierSum0.Init("SUPPLIER_SUM0", detailList, detailMap);
            fscSupplierSVat.Init("SUPPLIER_SVAT", detailList, detailMap);
            fscSupplierSum.Init("SUPPLIER_SUM", detailList, detailMap);            
            fscBarcode.Init("BARCODE", detailList, detailMap);
            fscCdNumber.Init("CD_NUMBER", detailList, detailMap);            
            fscSeriesNumber.Init("SERIES_NUMBER", detailList, detailMap);
            fscBestBefore.Init("BEST_BEFORE", detailList, detailMap);
            fscCertificate.Init("CERTIFICATE", detailList, detailMap);
            fscRegCertName.Init("REG_CERT_NAME", detailList, detailMap);
            fscRegCertOrgan.Init("REG_CERT_ORGAN", detailList, detailMap);
            fscRegCertDate.Init("REG_CERT_DATE", detailList, detailMap);
            fscProducerReleaseDate.Init("PRODUCER_RELEASE_DATE", detailList, detailMap);
        }

        /// <summary>
        /// Turns each dictionary entry into one "key,value" string, in the dictionary's enumeration
        /// order. For example, {"A1": "123", "B2": "ООО"} gives ["A1,123", "B2,ООО"]. An empty
        /// dictionary gives an empty list.
        /// </summary>
        private List<string> GetValues(Dictionary<string, string> dict) {
            var ret = new List<string>();
            foreach (var keyValue in dict) {
                ret.Add(string.Format("{0},{1}", keyValue.Key, keyValue.Value));
            }
            return ret;
        }
        
        /// <summary>
        /// Переносим данные с формы в объект
        /// </summary>
        private void Control2Object() {
            // Copies the form's state into sstStructure: the sample path from the text box, then
            // every selector's ObjectField/DataField pair. The adds cover the same controls, and
            // the same header/detail split, that Object2Control initialises.
            this.sstStructure.SampleFile = tbSampleFile.Text;

            // Each map is cleared first, so it ends up holding exactly the current control
            // selections, one entry per selector.
            sstStructure.Header.MapList.Clear();
            sstStructure.Header.MapList.Add(fscDocNumber.ObjectField, fscDocNumber.DataField);
            sstStructure.Header.MapList.Add(fscDocDate.ObjectField, fscDocDate.DataField);
            sstStructure.Header.MapList.Add(fscDocSum0.ObjectField, fscDocSum0.DataField);
            sstStructure.Header.MapList.Add(fscDocSVat1.ObjectField, fscDocSVat1.DataField);
            sstStructure.Header.MapList.Add(fscDocSVat2.ObjectField, fscDocSVat2.DataField);
            sstStructure.Header.MapList.Add(fscDocSum.ObjectField, fscDocSum.DataField);

            sstStructure.Header.MapList.Add(fscPayerCode.ObjectField, fscPayerCode.DataField);
            sstStructure.Header.MapList.Add(fscPayer.ObjectField, fscPayer.DataField);
            
            sstStructure.Header.MapList.Add(fscRecipientCode.ObjectField, fscRecipientCode.DataField);
            sstStructure.Header.MapList.Add(fscRecipient.ObjectField, fscRecipient.DataField);
            
            sstStructure.Header.MapList.Add(fscSupplierCode.ObjectField, fscSupplierCode.DataField);
            sstStructure.Header.MapList.Add(fscSupplier.ObjectField, fscSupplier.DataField);

            sstStructure.Detail.MapList.Clear();
            sstStructure.Detail.MapList.Add(fscGoodsCode.ObjectField, fscGoodsCode.DataField);
            sstStructure.Detail.MapList.Add(fscGoodsName.ObjectField, fscGoodsName.DataField);
            sstStructure.Detail.MapList.Add(fscImportant.ObjectField, fscImportant.DataField);
            sstStructure.Detail.MapList.Add(fscRegisterPrice.ObjectField, fscRegisterPrice.DataField);
            sstStructure.Detail.MapList.Add(fscProducer.ObjectField, fscProducer.DataField);
            sstStructure.Detail.MapList.Add(fscCountry.ObjectField, fscCountry.DataField);
            sstStructure.Detail.MapList.Add(fscQuantity.ObjectField, fscQuantity.DataField);
            sstStructure.Detail.MapList.Add(fscSupplierVat.ObjectField, fscSupplierVat.DataField);
            sstStructure.Detail.MapList.Add(fscProducerPrice.ObjectField, fscProducerPrice.DataField);
            sstStructure.Detail.MapList.Add(fscSupplierPrice0.ObjectField, fscSupplierPrice0.DataField);
            sstStructure.Detail.MapList.Add(fscSupplierPrice.ObjectField, fscSupplierPrice.DataField);
            sstStructure.Detail.MapList.Add(fscSupplierSum0.ObjectField, fscSupplierSum0.DataField);
            sstStructure.Detail.MapList.Add(fscSupplierSVat.ObjectField, fscSupplierSVat.DataField);
            sstStructure.Detail.MapList.Add(fscSupplierSum.ObjectField, fscSupplierSum.DataField);
            sstStructure.Detail.MapList.Add(fscBarcode.ObjectField, fscBarcode.DataField);
            sstStructure.Detail.MapList.Add(fscCdNumber.ObjectField, fscCdNumber.DataField);
            
            sstStructure.Detail.MapList.Add(fscSeriesNumber.ObjectField, fscSeriesNumber.DataField);
            sstStructure.Detail.MapList.Add(fscBestBefore.ObjectField, fscBestBefore.DataField);
            sstStructure.Detail.MapList.Add(fscCertificate.ObjectField, fscCertificate.DataField);
            sstStructure.Detail.MapList.Add(fscRegCertName.ObjectField, fscRegCertName.DataField);
            sstStructure.Detail.MapList.Add(fscRegCertOrgan.ObjectField, fscRegCertOrgan.DataField);
            sstStructure.Detail.MapList.Add(fscRegCertDate.ObjectField, fscRegCertDate.DataField);
            sstStructure.Detail.MapList.Add(fscProducerReleaseDate.ObjectField, fscProducerReleaseDate.DataField);
        }
      
        /// <summary>
        /// Сохраняем шаблон
        /// </summary>
        /// <param name="ask">Всегда запрашиывать имя файла?</param>
        /// <returns></returns>
        private bool SaveTemplate(bool ask) {
            // Form values are copied into the structure before validation, so the check and the
            // save both see what is on screen. The method returns false on failed validation or a
            // cancelled dialog, and in either case nothing is written and templateFile keeps its
            // old value.
            this.Control2Object();
            if (!this.ValidateObject()) return false;

            // The dialog opens when the template has no path yet, or when ask is true (the Save
            // button). OK passes false, so it reuses a known path silently.
            if (string.IsNullOrEmpty(templateFile) || ask) {
                using (var saveFileDialog = new SaveFileDialog()) {
                    if (saveFileDialog.ShowDialog() != DialogResult.OK) return false;
                    templateFile = saveFileDialog.FileName;
                }
            }

            // Writes to templateFile, which now holds either the earlier path or the name just
            // chosen.
            loader.SaveStructure(sstStructure, templateFile);
            return true;
        }
        
        /// <summary>
        /// Проверка на корректность введенных данных
        /// </summary>
        /// <returns></returns>
        private bool ValidateObject() {
            return true;
        }

        /// <summary>
        /// Closes without saving. Grid edits remain only in memory on sstStructure and are not
        /// written to the template file.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Saves without prompting when a path is known. The dialog closes with OK only after a
        /// successful save. Otherwise it stays open for further edits.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e) {
            if (!SaveTemplate(false)) return;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Only changes the text box. The structure's SampleFile is updated later, by Apply or by
        /// Control2Object during a save.
        /// </summary>
        private void bFileSelect_Click(object sender, EventArgs e) {
            using (var dialog = new OpenFileDialog()) {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                this.tbSampleFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Save-as followed by a reload of the form from templateFile. The reload runs whether or
        /// not the save went through. After a cancelled dialog, the form therefore shows the last
        /// stored template again, or a new empty one if none was ever saved.
        /// </summary>
        private void bSave_Click(object sender, EventArgs e) {
            this.SaveTemplate(true);
            InitializeForm(templateFile);
        
        }

        /// <summary>
        /// Points the structure at the sample path typed or picked, then re-reads that sample to
        /// refresh the candidate lists without saving. Current selections are not written back
        /// first, so each selector is re-initialised from the stored MapList.
        /// </summary>
        private void bApply_Click(object sender, EventArgs e) {
            this.sstStructure.SampleFile = tbSampleFile.Text;
            Object2Control();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabStructure = new System.Windows.Forms.TabPage();
            this.propertyStructure = new System.Windows.Forms.PropertyGrid();
            this.bApply = new System.Windows.Forms.Button();
            this.tabHeader = new System.Windows.Forms.TabPage();
            this.fscDocSVat2 = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscDocNumber = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscDocSum0 = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscDocSum = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierCode = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscPayerCode = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscDocSVat1 = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscRecipient = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscRecipientCode = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscPayer = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscDocDate = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplier = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.tabDetail = new System.Windows.Forms.TabPage();
            this.fscRegisterPrice = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscGoodsCode = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscGoodsName = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscCdNumber = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierSum = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscCountry = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierSum0 = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscProducer = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierPrice0 = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscImportant = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierVat = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscQuantity = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscProducerPrice = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierSVat = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSupplierPrice = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscBarcode = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.tabCertificat = new System.Windows.Forms.TabPage();
            this.fscRegCertOrgan = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscRegCertDate = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscRegCertName = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscBestBefore = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscCertificate = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.fscSeriesNumber = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.bFileSelect = new System.Windows.Forms.Button();
            this.tbSampleFile = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.bSave = new System.Windows.Forms.Button();
            this.fscProducerReleaseDate = new ralraRex.CommonEx.Controls.FieldSelectControl();
            this.tabControl1.SuspendLayout();
            this.tabStructure.SuspendLayout();
            this.tabHeader.SuspendLayout();
            this.tabDetail.SuspendLayout();
            this.tabCertificat.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(651, 348);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 24);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(477, 349);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(87, 24);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "ОК";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabStructure);
            this.tabControl1.Controls.Add(this.tabHeader);
            this.tabControl1.Controls.Add(this.tabDetail);
            this.tabControl1.Controls.Add(this.tabCertificat);
            this.tabControl1.Location = new System.Drawing.Point(2, 38);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(739, 304);
            this.tabControl1.TabIndex = 1;
            // 
            // tabStructure
            // 
            this.tabStructure.Controls.Add(this.propertyStructure);
            this.tabStructure.Controls.Add(this.bApply);
            this.tabStructure.Location = new System.Drawing.Point(4, 22);
            this.tabStructure.Name = "tabStructure";
            this.tabStructure.Size = new System.Drawing.Size(731, 278);
            this.tabStructure.TabIndex = 3;
            this.tabStructure.Text = "Структура шаблона";
            this.tabStructure.UseVisualStyleBackColor = true;
            // 
            // propertyStructure
            // 
            this.propertyStructure.Location = new System.Drawing.Point(9, 3);
            this.propertyStructure.Name = "propertyStructure";
            this.propertyStructure.Size = new System.Drawing.Size(626, 272);
            this.propertyStructure.TabIndex = 1;
            this.propertyStructure.ToolbarVisible = false;
            // 
            // bApply
            // 
            this.bApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bApply.Location = new System.Drawing.Point(641, 3);
            this.bApply.Name = "bApply";
            this.bApply.Size = new System.Drawing.Size(87, 24);
            this.bApply.TabIndex = 3;
            this.bApply.Text = "Применить";
            this.bApply.Click += new System.EventHandler(this.bApply_Click);
            // 
            // tabHeader
            // 
            this.tabHeader.Controls.Add(this.fscDocSVat2);
            this.tabHeader.Controls.Add(this.fscDocNumber);
            this.tabHeader.Controls.Add(this.fscDocSum0);
            this.tabHeader.Controls.Add(this.fscDocSum);
            this.tabHeader.Controls.Add(this.fscSupplierCode);
            this.tabHeader.Controls.Add(this.fscPayerCode);
            this.tabHeader.Controls.Add(this.fscDocSVat1);
            this.tabHeader.Controls.Add(this.fscRecipient);
            this.tabHeader.Controls.Add(this.fscRecipientCode);
            this.tabHeader.Controls.Add(this.fscPayer);
            this.tabHeader.Controls.Add(this.fscDocDate);
            this.tabHeader.Controls.Add(this.fscSupplier);
            this.tabHeader.Location = new System.Drawing.Point(4, 22);
            this.tabHeader.Name = "tabHeader";
            this.tabHeader.Padding = new System.Windows.Forms.Padding(3);
            this.tabHeader.Size = new System.Drawing.Size(731, 278);
            this.tabHeader.TabIndex = 0;
            this.tabHeader.Text = "Заголовок";
            this.tabHeader.UseVisualStyleBackColor = true;
            // 
            // fscDocSVat2
            // 
            this.fscDocSVat2.Caption = "Сумма НДС-2:";
            this.fscDocSVat2.DataField = "";
            this.fscDocSVat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscDocSVat2.Location = new System.Drawing.Point(8, 130);
            this.fscDocSVat2.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscDocSVat2.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscDocSVat2.Name = "fscDocSVat2";
            this.fscDocSVat2.ObjectField = null;
            this.fscDocSVat2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscDocSVat2.Size = new System.Drawing.Size(313, 21);
            this.fscDocSVat2.TabIndex = 4;
            // 
            // fscDocNumber
            // 
            this.fscDocNumber.Caption = "Номер док:";
            this.fscDocNumber.DataField = "";
            this.fscDocNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscDocNumber.Location = new System.Drawing.Point(56, 22);
            this.fscDocNumber.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscDocNumber.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscDocNumber.Name = "fscDocNumber";
            this.fscDocNumber.ObjectField = null;
            this.fscDocNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscDocNumber.Size = new System.Drawing.Size(265, 21);
            this.fscDocNumber.TabIndex = 0;
            // 
            // fscDocSum0
            // 
            this.fscDocSum0.Caption = "Сумма без НДС:";
            this.fscDocSum0.DataField = "";
            this.fscDocSum0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscDocSum0.Location = new System.Drawing.Point(12, 76);
            this.fscDocSum0.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscDocSum0.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscDocSum0.Name = "fscDocSum0";
            this.fscDocSum0.ObjectField = null;
            this.fscDocSum0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscDocSum0.Size = new System.Drawing.Size(309, 21);
            this.fscDocSum0.TabIndex = 2;
            // 
            // fscDocSum
            // 
            this.fscDocSum.Caption = "Сумма с НДС:";
            this.fscDocSum.DataField = "";
            this.fscDocSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscDocSum.Location = new System.Drawing.Point(8, 157);
            this.fscDocSum.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscDocSum.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscDocSum.Name = "fscDocSum";
            this.fscDocSum.ObjectField = null;
            this.fscDocSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscDocSum.Size = new System.Drawing.Size(313, 21);
            this.fscDocSum.TabIndex = 5;
            // 
            // fscSupplierCode
            // 
            this.fscSupplierCode.Caption = "Код поставщика:";
            this.fscSupplierCode.DataField = "";
            this.fscSupplierCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierCode.Location = new System.Drawing.Point(401, 130);
            this.fscSupplierCode.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierCode.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscSupplierCode.Name = "fscSupplierCode";
            this.fscSupplierCode.ObjectField = null;
            this.fscSupplierCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierCode.Size = new System.Drawing.Size(314, 21);
            this.fscSupplierCode.TabIndex = 10;
            // 
            // fscPayerCode
            // 
            this.fscPayerCode.Caption = "Код плательщика:";
            this.fscPayerCode.DataField = "";
            this.fscPayerCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscPayerCode.Location = new System.Drawing.Point(392, 22);
            this.fscPayerCode.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscPayerCode.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscPayerCode.Name = "fscPayerCode";
            this.fscPayerCode.ObjectField = null;
            this.fscPayerCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscPayerCode.Size = new System.Drawing.Size(323, 21);
            this.fscPayerCode.TabIndex = 6;
            // 
            // fscDocSVat1
            // 
            this.fscDocSVat1.Caption = "Сумма НДС-1:";
            this.fscDocSVat1.DataField = "";
            this.fscDocSVat1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscDocSVat1.Location = new System.Drawing.Point(8, 103);
            this.fscDocSVat1.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscDocSVat1.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscDocSVat1.Name = "fscDocSVat1";
            this.fscDocSVat1.ObjectField = null;
            this.fscDocSVat1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscDocSVat1.Size = new System.Drawing.Size(313, 21);
            this.fscDocSVat1.TabIndex = 3;
            // 
            // fscRecipient
            // 
            this.fscRecipient.Caption = "Получатель:";
            this.fscRecipient.DataField = "";
            this.fscRecipient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscRecipient.Location = new System.Drawing.Point(401, 103);
            this.fscRecipient.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscRecipient.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscRecipient.Name = "fscRecipient";
            this.fscRecipient.ObjectField = null;
            this.fscRecipient.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscRecipient.Size = new System.Drawing.Size(314, 21);
            this.fscRecipient.TabIndex = 9;
            // 
            // fscRecipientCode
            // 
            this.fscRecipientCode.Caption = "Код получателя::";
            this.fscRecipientCode.DataField = "";
            this.fscRecipientCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscRecipientCode.Location = new System.Drawing.Point(415, 76);
            this.fscRecipientCode.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscRecipientCode.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscRecipientCode.Name = "fscRecipientCode";
            this.fscRecipientCode.ObjectField = null;
            this.fscRecipientCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscRecipientCode.Size = new System.Drawing.Size(300, 21);
            this.fscRecipientCode.TabIndex = 8;
            // 
            // fscPayer
            // 
            this.fscPayer.Caption = "Плательщик:";
            this.fscPayer.DataField = "";
            this.fscPayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscPayer.Location = new System.Drawing.Point(392, 49);
            this.fscPayer.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscPayer.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscPayer.Name = "fscPayer";
            this.fscPayer.ObjectField = null;
            this.fscPayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscPayer.Size = new System.Drawing.Size(323, 21);
            this.fscPayer.TabIndex = 7;
            // 
            // fscDocDate
            // 
            this.fscDocDate.Caption = "Дата док:";
            this.fscDocDate.DataField = "";
            this.fscDocDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscDocDate.Location = new System.Drawing.Point(56, 49);
            this.fscDocDate.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscDocDate.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscDocDate.Name = "fscDocDate";
            this.fscDocDate.ObjectField = null;
            this.fscDocDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscDocDate.Size = new System.Drawing.Size(265, 21);
            this.fscDocDate.TabIndex = 1;
            // 
            // fscSupplier
            // 
            this.fscSupplier.Caption = "Поставщик:";
            this.fscSupplier.DataField = "";
            this.fscSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplier.Location = new System.Drawing.Point(401, 157);
            this.fscSupplier.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplier.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscSupplier.Name = "fscSupplier";
            this.fscSupplier.ObjectField = null;
            this.fscSupplier.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplier.Size = new System.Drawing.Size(314, 21);
            this.fscSupplier.TabIndex = 11;
            // 
            // tabDetail
            // 
            this.tabDetail.Controls.Add(this.fscProducerReleaseDate);
            this.tabDetail.Controls.Add(this.fscRegisterPrice);
            this.tabDetail.Controls.Add(this.fscGoodsCode);
            this.tabDetail.Controls.Add(this.fscGoodsName);
            this.tabDetail.Controls.Add(this.fscCdNumber);
            this.tabDetail.Controls.Add(this.fscSupplierSum);
            this.tabDetail.Controls.Add(this.fscCountry);
            this.tabDetail.Controls.Add(this.fscSupplierSum0);
            this.tabDetail.Controls.Add(this.fscProducer);
            this.tabDetail.Controls.Add(this.fscSupplierPrice0);
            this.tabDetail.Controls.Add(this.fscImportant);
            this.tabDetail.Controls.Add(this.fscSupplierVat);
            this.tabDetail.Controls.Add(this.fscQuantity);
            this.tabDetail.Controls.Add(this.fscProducerPrice);
            this.tabDetail.Controls.Add(this.fscSupplierSVat);
            this.tabDetail.Controls.Add(this.fscSupplierPrice);
            this.tabDetail.Controls.Add(this.fscBarcode);
            this.tabDetail.Location = new System.Drawing.Point(4, 22);
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.Padding = new System.Windows.Forms.Padding(3);
            this.tabDetail.Size = new System.Drawing.Size(731, 278);
            this.tabDetail.TabIndex = 1;
            this.tabDetail.Text = "Строки документа";
            this.tabDetail.UseVisualStyleBackColor = true;
            // 
            // fscRegisterPrice
            // 
            this.fscRegisterPrice.Caption = "Цена реестра:";
            this.fscRegisterPrice.DataField = "";
            this.fscRegisterPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscRegisterPrice.Location = new System.Drawing.Point(348, 205);
            this.fscRegisterPrice.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscRegisterPrice.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscRegisterPrice.Name = "fscRegisterPrice";
            this.fscRegisterPrice.ObjectField = null;
            this.fscRegisterPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscRegisterPrice.Size = new System.Drawing.Size(377, 21);
            this.fscRegisterPrice.TabIndex = 15;
            // 
            // fscGoodsCode
            // 
            this.fscGoodsCode.Caption = "Код товара:";
            this.fscGoodsCode.DataField = "";
            this.fscGoodsCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscGoodsCode.Location = new System.Drawing.Point(13, 9);
            this.fscGoodsCode.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscGoodsCode.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscGoodsCode.Name = "fscGoodsCode";
            this.fscGoodsCode.ObjectField = null;
            this.fscGoodsCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscGoodsCode.Size = new System.Drawing.Size(307, 21);
            this.fscGoodsCode.TabIndex = 0;
            // 
            // fscGoodsName
            // 
            this.fscGoodsName.Caption = "Наименование:";
            this.fscGoodsName.DataField = "";
            this.fscGoodsName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscGoodsName.Location = new System.Drawing.Point(13, 37);
            this.fscGoodsName.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscGoodsName.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscGoodsName.Name = "fscGoodsName";
            this.fscGoodsName.ObjectField = null;
            this.fscGoodsName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscGoodsName.Size = new System.Drawing.Size(307, 21);
            this.fscGoodsName.TabIndex = 1;
            // 
            // fscCdNumber
            // 
            this.fscCdNumber.Caption = "Номер ГТД:";
            this.fscCdNumber.DataField = "";
            this.fscCdNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscCdNumber.Location = new System.Drawing.Point(13, 177);
            this.fscCdNumber.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscCdNumber.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscCdNumber.Name = "fscCdNumber";
            this.fscCdNumber.ObjectField = null;
            this.fscCdNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscCdNumber.Size = new System.Drawing.Size(307, 21);
            this.fscCdNumber.TabIndex = 6;
            // 
            // fscSupplierSum
            // 
            this.fscSupplierSum.Caption = "Сумма пост. с НДС:";
            this.fscSupplierSum.DataField = "";
            this.fscSupplierSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierSum.Location = new System.Drawing.Point(348, 149);
            this.fscSupplierSum.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierSum.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscSupplierSum.Name = "fscSupplierSum";
            this.fscSupplierSum.ObjectField = null;
            this.fscSupplierSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierSum.Size = new System.Drawing.Size(377, 21);
            this.fscSupplierSum.TabIndex = 13;
            // 
            // fscCountry
            // 
            this.fscCountry.Caption = "Страна:";
            this.fscCountry.DataField = "";
            this.fscCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscCountry.Location = new System.Drawing.Point(13, 93);
            this.fscCountry.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscCountry.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscCountry.Name = "fscCountry";
            this.fscCountry.ObjectField = null;
            this.fscCountry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscCountry.Size = new System.Drawing.Size(307, 21);
            this.fscCountry.TabIndex = 3;
            // 
            // fscSupplierSum0
            // 
            this.fscSupplierSum0.Caption = "Сумма пост. без НДС";
            this.fscSupplierSum0.DataField = "";
            this.fscSupplierSum0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierSum0.Location = new System.Drawing.Point(348, 93);
            this.fscSupplierSum0.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierSum0.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscSupplierSum0.Name = "fscSupplierSum0";
            this.fscSupplierSum0.ObjectField = null;
            this.fscSupplierSum0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierSum0.Size = new System.Drawing.Size(377, 21);
            this.fscSupplierSum0.TabIndex = 11;
            // 
            // fscProducer
            // 
            this.fscProducer.Caption = "Производитель:";
            this.fscProducer.DataField = "";
            this.fscProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscProducer.Location = new System.Drawing.Point(13, 65);
            this.fscProducer.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscProducer.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscProducer.Name = "fscProducer";
            this.fscProducer.ObjectField = null;
            this.fscProducer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscProducer.Size = new System.Drawing.Size(307, 21);
            this.fscProducer.TabIndex = 2;
            // 
            // fscSupplierPrice0
            // 
            this.fscSupplierPrice0.Caption = "Цена пост. без НДС";
            this.fscSupplierPrice0.DataField = "";
            this.fscSupplierPrice0.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierPrice0.Location = new System.Drawing.Point(348, 37);
            this.fscSupplierPrice0.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierPrice0.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscSupplierPrice0.Name = "fscSupplierPrice0";
            this.fscSupplierPrice0.ObjectField = null;
            this.fscSupplierPrice0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierPrice0.Size = new System.Drawing.Size(377, 21);
            this.fscSupplierPrice0.TabIndex = 9;
            // 
            // fscImportant
            // 
            this.fscImportant.Caption = "ЖНВЛП:";
            this.fscImportant.DataField = "";
            this.fscImportant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscImportant.Location = new System.Drawing.Point(348, 177);
            this.fscImportant.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscImportant.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscImportant.Name = "fscImportant";
            this.fscImportant.ObjectField = null;
            this.fscImportant.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscImportant.Size = new System.Drawing.Size(377, 21);
            this.fscImportant.TabIndex = 14;
            // 
            // fscSupplierVat
            // 
            this.fscSupplierVat.Caption = "Ставка НДС:";
            this.fscSupplierVat.DataField = "";
            this.fscSupplierVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierVat.Location = new System.Drawing.Point(13, 205);
            this.fscSupplierVat.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierVat.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscSupplierVat.Name = "fscSupplierVat";
            this.fscSupplierVat.ObjectField = null;
            this.fscSupplierVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierVat.Size = new System.Drawing.Size(307, 21);
            this.fscSupplierVat.TabIndex = 7;
            // 
            // fscQuantity
            // 
            this.fscQuantity.Caption = "Количество:";
            this.fscQuantity.DataField = "";
            this.fscQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscQuantity.Location = new System.Drawing.Point(13, 121);
            this.fscQuantity.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscQuantity.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscQuantity.Name = "fscQuantity";
            this.fscQuantity.ObjectField = null;
            this.fscQuantity.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscQuantity.Size = new System.Drawing.Size(307, 21);
            this.fscQuantity.TabIndex = 4;
            // 
            // fscProducerPrice
            // 
            this.fscProducerPrice.Caption = "Цена производителя:";
            this.fscProducerPrice.DataField = "";
            this.fscProducerPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscProducerPrice.Location = new System.Drawing.Point(348, 9);
            this.fscProducerPrice.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscProducerPrice.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscProducerPrice.Name = "fscProducerPrice";
            this.fscProducerPrice.ObjectField = null;
            this.fscProducerPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscProducerPrice.Size = new System.Drawing.Size(377, 21);
            this.fscProducerPrice.TabIndex = 8;
            // 
            // fscSupplierSVat
            // 
            this.fscSupplierSVat.Caption = "Сумма НДС пост.:";
            this.fscSupplierSVat.DataField = "";
            this.fscSupplierSVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierSVat.Location = new System.Drawing.Point(348, 121);
            this.fscSupplierSVat.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierSVat.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscSupplierSVat.Name = "fscSupplierSVat";
            this.fscSupplierSVat.ObjectField = null;
            this.fscSupplierSVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierSVat.Size = new System.Drawing.Size(377, 21);
            this.fscSupplierSVat.TabIndex = 12;
            // 
            // fscSupplierPrice
            // 
            this.fscSupplierPrice.Caption = "Цена пост. с НДС";
            this.fscSupplierPrice.DataField = "";
            this.fscSupplierPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSupplierPrice.Location = new System.Drawing.Point(348, 65);
            this.fscSupplierPrice.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSupplierPrice.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscSupplierPrice.Name = "fscSupplierPrice";
            this.fscSupplierPrice.ObjectField = null;
            this.fscSupplierPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSupplierPrice.Size = new System.Drawing.Size(377, 21);
            this.fscSupplierPrice.TabIndex = 10;
            // 
            // fscBarcode
            // 
            this.fscBarcode.Caption = "Штрихкод:";
            this.fscBarcode.DataField = "";
            this.fscBarcode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscBarcode.Location = new System.Drawing.Point(13, 149);
            this.fscBarcode.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscBarcode.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscBarcode.Name = "fscBarcode";
            this.fscBarcode.ObjectField = null;
            this.fscBarcode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscBarcode.Size = new System.Drawing.Size(307, 21);
            this.fscBarcode.TabIndex = 5;
            // 
            // tabCertificat
            // 
            this.tabCertificat.Controls.Add(this.fscRegCertOrgan);
            this.tabCertificat.Controls.Add(this.fscRegCertDate);
            this.tabCertificat.Controls.Add(this.fscRegCertName);
            this.tabCertificat.Controls.Add(this.fscBestBefore);
            this.tabCertificat.Controls.Add(this.fscCertificate);
            this.tabCertificat.Controls.Add(this.fscSeriesNumber);
            this.tabCertificat.Location = new System.Drawing.Point(4, 22);
            this.tabCertificat.Name = "tabCertificat";
            this.tabCertificat.Size = new System.Drawing.Size(731, 278);
            this.tabCertificat.TabIndex = 2;
            this.tabCertificat.Text = "Сертификат";
            this.tabCertificat.UseVisualStyleBackColor = true;
            // 
            // fscRegCertOrgan
            // 
            this.fscRegCertOrgan.Caption = "Орган рег. серт.";
            this.fscRegCertOrgan.DataField = "";
            this.fscRegCertOrgan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscRegCertOrgan.Location = new System.Drawing.Point(8, 181);
            this.fscRegCertOrgan.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscRegCertOrgan.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscRegCertOrgan.Name = "fscRegCertOrgan";
            this.fscRegCertOrgan.ObjectField = null;
            this.fscRegCertOrgan.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscRegCertOrgan.Size = new System.Drawing.Size(356, 21);
            this.fscRegCertOrgan.TabIndex = 42;
            // 
            // fscRegCertDate
            // 
            this.fscRegCertDate.Caption = "Дата рег. серт.:";
            this.fscRegCertDate.DataField = "";
            this.fscRegCertDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscRegCertDate.Location = new System.Drawing.Point(8, 154);
            this.fscRegCertDate.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscRegCertDate.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscRegCertDate.Name = "fscRegCertDate";
            this.fscRegCertDate.ObjectField = null;
            this.fscRegCertDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscRegCertDate.Size = new System.Drawing.Size(357, 21);
            this.fscRegCertDate.TabIndex = 40;
            // 
            // fscRegCertName
            // 
            this.fscRegCertName.Caption = "Наим. рег. серт.:";
            this.fscRegCertName.DataField = "";
            this.fscRegCertName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscRegCertName.Location = new System.Drawing.Point(8, 127);
            this.fscRegCertName.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscRegCertName.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscRegCertName.Name = "fscRegCertName";
            this.fscRegCertName.ObjectField = null;
            this.fscRegCertName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscRegCertName.Size = new System.Drawing.Size(357, 21);
            this.fscRegCertName.TabIndex = 38;
            // 
            // fscBestBefore
            // 
            this.fscBestBefore.Caption = "Строк годности:";
            this.fscBestBefore.DataField = "";
            this.fscBestBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscBestBefore.Location = new System.Drawing.Point(8, 51);
            this.fscBestBefore.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscBestBefore.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscBestBefore.Name = "fscBestBefore";
            this.fscBestBefore.ObjectField = null;
            this.fscBestBefore.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscBestBefore.Size = new System.Drawing.Size(357, 21);
            this.fscBestBefore.TabIndex = 1;
            // 
            // fscCertificate
            // 
            this.fscCertificate.Caption = "Сертификат:";
            this.fscCertificate.DataField = "";
            this.fscCertificate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscCertificate.Location = new System.Drawing.Point(8, 78);
            this.fscCertificate.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscCertificate.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscCertificate.Name = "fscCertificate";
            this.fscCertificate.ObjectField = null;
            this.fscCertificate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscCertificate.Size = new System.Drawing.Size(357, 21);
            this.fscCertificate.TabIndex = 2;
            // 
            // fscSeriesNumber
            // 
            this.fscSeriesNumber.Caption = "Номер серии:";
            this.fscSeriesNumber.DataField = "";
            this.fscSeriesNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscSeriesNumber.Location = new System.Drawing.Point(8, 24);
            this.fscSeriesNumber.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSeriesNumber.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscSeriesNumber.Name = "fscSeriesNumber";
            this.fscSeriesNumber.ObjectField = null;
            this.fscSeriesNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscSeriesNumber.Size = new System.Drawing.Size(356, 21);
            this.fscSeriesNumber.TabIndex = 0;
            // 
            // bFileSelect
            // 
            this.bFileSelect.Location = new System.Drawing.Point(604, 12);
            this.bFileSelect.Name = "bFileSelect";
            this.bFileSelect.Size = new System.Drawing.Size(24, 20);
            this.bFileSelect.TabIndex = 6;
            this.bFileSelect.Text = "...";
            this.bFileSelect.UseVisualStyleBackColor = true;
            this.bFileSelect.Click += new System.EventHandler(this.bFileSelect_Click);
            // 
            // tbSampleFile
            // 
            this.tbSampleFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.tbSampleFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.tbSampleFile.Location = new System.Drawing.Point(107, 12);
            this.tbSampleFile.Name = "tbSampleFile";
            this.tbSampleFile.Size = new System.Drawing.Size(491, 20);
            this.tbSampleFile.TabIndex = 0;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(13, 17);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 13);
            this.label16.TabIndex = 6;
            this.label16.Text = "Эталонный файл:";
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(570, 349);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(75, 23);
            this.bSave.TabIndex = 6;
            this.bSave.Text = "Сохранить";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // fscProducerReleaseDate
            // 
            this.fscProducerReleaseDate.Caption = "Дата реализации производителем:";
            this.fscProducerReleaseDate.DataField = "";
            this.fscProducerReleaseDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscProducerReleaseDate.Location = new System.Drawing.Point(323, 232);
            this.fscProducerReleaseDate.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscProducerReleaseDate.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscProducerReleaseDate.Name = "fscProducerReleaseDate";
            this.fscProducerReleaseDate.ObjectField = null;
            this.fscProducerReleaseDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscProducerReleaseDate.Size = new System.Drawing.Size(402, 21);
            this.fscProducerReleaseDate.TabIndex = 16;
            // 
            // MapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(745, 377);
            this.Controls.Add(this.bFileSelect);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.tbSampleFile);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label16);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapperForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройка имопрта ПН в формате Belderen";
            this.tabControl1.ResumeLayout(false);
            this.tabStructure.ResumeLayout(false);
            this.tabHeader.ResumeLayout(false);
            this.tabDetail.ResumeLayout(false);
            this.tabCertificat.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
