/*
 * Edits one goods-defect journal entry in a three-tab dialog. Object2Control copies a
 * GOODS_DEFECT_JOURNAL_ITEM into the controls, and Control2Object copies the controls back.
 * ValidateObject then checks the required fields. Two dictionary selectors cascade: picking a
 * goods row fills the producer from that row, and picking a producer row fills the country. The
 * laboratory box gets autocomplete suggestions from a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BusinessObjects;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
    public class GoodsDefectJournalItemForm : BaseForm, IBaseFormMethods
    {
        GOODS_DEFECT_JOURNAL_ITEM editObject = null;
        EEditMode editMode;
        /// <summary>
        /// Reads column values out of the dictionary rows in the two cascade handlers.
        /// </summary>
        private MSSQLDataSourceAccessor sourceAccessor;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private ralraRex.MetaData.Controls.DateControl aLLOW_DATEDateTimePicker;
        private System.Windows.Forms.TextBox aLLOW_NRTextBox;
        private ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox lAB_NMTextBox;
        private System.Windows.Forms.TextBox uNIQ_STRTextBox;
        private ralraRex.MetaData.Controls.DateControl lETTER_DATEDateTimePicker;
        private System.Windows.Forms.TextBox lETTER_NRTextBox;
        private System.Windows.Forms.TextBox sERIES_NumberRTextBox;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox aRGUMENTTextBox;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl metaPluginDictionarySelectProducer;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl metaPluginDictionarySelectCountry;
        private System.Windows.Forms.BindingSource GoodsDefectJournalItemBindingSource;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox sPEC_NMTextBox;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl metaPluginDictionarySelectGoods;
        private System.Windows.Forms.Label sERIES_NumberLabel;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label typeLabel;
        private ralraRex.MetaData.Controls.DateControl dtpReleaseDate;

        public GoodsDefectJournalItemForm()
        {
            this.InitializeComponent();
            this.sourceAccessor = new MSSQLDataSourceAccessor();

            // The lab box calls OnSearchLab with the typed text to get its suggestion list.
            this.lAB_NMTextBox.Search += OnSearchLab;
            this.metaPluginDictionarySelectGoods.ValueChanged += metaPluginDictionarySelectGoods_ValueChanged;
            this.metaPluginDictionarySelectProducer.ValueChanged += metaPluginDictionarySelectProducer_ValueChanged;

            // Object2Control selects the type by text, so a stored TYPE must equal one of these
            // strings to appear selected in this drop-down-only list.
            this.cbType.Items.Add("Изъятие из обращения");
            this.cbType.Items.Add("Приостановлена реализация");
            this.cbType.Items.Add("Разрешено");
        }

        void metaPluginDictionarySelectProducer_ValueChanged(object sender, EventArgs e)
        {
            // A cleared selection (null Value or Row) resets the country Id to 0. Otherwise the
            // row's ID_COUNTRY is unboxed as Int64: a producer row with ID_COUNTRY 7 sets the
            // country Id to 7.
            var row = this.metaPluginDictionarySelectProducer.Value;
            var country = row != null && row.Row != null ? (Int64)this.sourceAccessor.GetValue(row.Row, "ID_COUNTRY") : 0L;
            this.metaPluginDictionarySelectCountry.Id = country;
        }

        void metaPluginDictionarySelectGoods_ValueChanged(object sender, EventArgs e)
        {
            // Same cascade one level up: a goods row's ID_PRODUCER becomes the producer Id, and a
            // cleared goods selection gives 0.
            var row = this.metaPluginDictionarySelectGoods.Value;
            var producer = row != null && row.Row != null ? (Int64)this.sourceAccessor.GetValue(row.Row, "ID_PRODUCER") : 0L;
            this.metaPluginDictionarySelectProducer.Id = producer;
        }

        private IEnumerable<string> OnSearchLab(object sender, string key)
        {
            // An empty key returns null without touching the database.
            if (string.IsNullOrEmpty(key))
                return null;

            return this.SuggestIssuedBy(key);
        }

        private List<string> SuggestIssuedBy(string key)
        {
            List<string> suggestSource = new List<string>();

            using (SqlConnection toolsConn = new SqlConnection(new MetaData.Server.DataService_BL().ConnectionString))
            {
                using (SqlCommandEx sqlCommand = new SqlCommandEx("USP_CERT_ISSUED_BY_SUGGEST", toolsConn))
                {
                    sqlCommand.Parameters.Add(new SqlParameter("@NAME", SqlDbType.VarChar, 1024)).Value = key;
                    sqlCommand.Parameters.Add(new SqlParameter("@TYPE", SqlDbType.VarChar)).Value = "ALL";
                    sqlCommand.CommandType = CommandType.StoredProcedure;


                    // The connection opens only after the parameters are set. The using blocks
                    // close the reader, command and connection even if the query throws.
                    toolsConn.Open();

                    using (SqlDataReader reader = sqlCommand.SqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var name = reader.GetString(0);
                            if (!string.IsNullOrEmpty(name))
                            {
                                suggestSource.Add(name);
                            }
                        }
                    }
                }
            }

            return suggestSource;
        }

        /// <summary>
        /// Stores the edit mode and starts from a new, empty item.
        /// </summary>
        public void Init(IGridController grid,EEditMode editMode , DataRow dr)
        {
            this.editMode = editMode;
            this.editObject = new GOODS_DEFECT_JOURNAL_ITEM();
        }

        /// <summary>
        /// Each dictionary field is saved twice, as an Id and as its display text, so the name is
        /// kept even when the Id is 0.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            GOODS_DEFECT_JOURNAL_ITEM Obj = (GOODS_DEFECT_JOURNAL_ITEM)editObject;
            
            Obj.ID_GOODS = this.metaPluginDictionarySelectGoods.Id;
            Obj.DRUG_TXT = this.metaPluginDictionarySelectGoods.Text;
            
            Obj.ID_PRODUCER = this.metaPluginDictionarySelectProducer.Id;
            Obj.MNF_NM = this.metaPluginDictionarySelectProducer.Text;

            Obj.ID_COUNTRY = this.metaPluginDictionarySelectCountry.Id;
            Obj.COUNTRY_R = this.metaPluginDictionarySelectCountry.Text;

            Obj.SERIES_NR = sERIES_NumberRTextBox.Text; 
            Obj.LETTER_NR = lETTER_NRTextBox.Text; 
            Obj.LETTER_DATE = lETTER_DATEDateTimePicker.Value;
            Obj.UNIQ_STR = uNIQ_STRTextBox.Text; 
            Obj.LAB_NM = lAB_NMTextBox.Text; 
            Obj.ALLOW_NR = aLLOW_NRTextBox.Text; 
            Obj.ALLOW_DATE = aLLOW_DATEDateTimePicker.Value;
            Obj.ARGUMENT = aRGUMENTTextBox.Text;
            Obj.SPEC_NM = sPEC_NMTextBox.Text;
            Obj.TYPE = this.cbType.Text;
            // Only the date part is stored, so a release date entered as 14:30 is saved as
            // midnight of the same day.
            Obj.RELEASE_DATE = this.dtpReleaseDate.Value.Date;
        }

        /// <summary>
        /// A fixed caption string for this kind of document.
        /// </summary>
        public string DocumentType
        {
            get { return "Фальсификат"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            GOODS_DEFECT_JOURNAL_ITEM Obj = (GOODS_DEFECT_JOURNAL_ITEM)editObject;

            // An Id of 0 leaves the selector's current Id unchanged, while the text below is
            // always assigned. Text comes after Id, so the stored name is the last value written.
            if (Obj.ID_GOODS != 0)
                this.metaPluginDictionarySelectGoods.Id = Obj.ID_GOODS;

            this.metaPluginDictionarySelectGoods.Text = Obj.DRUG_TXT;
 
            
            // Producer and country are written after goods, so their stored values are applied
            // last even if a cascade handler above has changed them.
            if (Obj.ID_PRODUCER != 0)
                this.metaPluginDictionarySelectProducer.Id = Obj.ID_PRODUCER;

            this.metaPluginDictionarySelectProducer.Text = Obj.MNF_NM;

            
            if (Obj.ID_COUNTRY != 0)
                this.metaPluginDictionarySelectCountry.Id = Obj.ID_COUNTRY;

            this.metaPluginDictionarySelectCountry.Text = Obj.COUNTRY_R;

            sERIES_NumberRTextBox.Text = Obj.SERIES_NR;
            lETTER_NRTextBox.Text = Obj.LETTER_NR;
            lETTER_DATEDateTimePicker.Value = Obj.LETTER_DATE;
            uNIQ_STRTextBox.Text = Obj.UNIQ_STR;
            lAB_NMTextBox.Text = Obj.LAB_NM;
            aLLOW_NRTextBox.Text = Obj.ALLOW_NR;
            aLLOW_DATEDateTimePicker.Value = Obj.ALLOW_DATE;
            aRGUMENTTextBox.Text = Obj.ARGUMENT;
            sPEC_NMTextBox.Text = Obj.SPEC_NM;
            this.cbType.Text = (string)Obj.TYPE;
            this.dtpReleaseDate.Value = Obj.RELEASE_DATE;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one message shows. A name
        /// made only of spaces fails the first check. TYPE only has to be non-empty.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            GOODS_DEFECT_JOURNAL_ITEM Obj = (GOODS_DEFECT_JOURNAL_ITEM)editObject;
            if (string.IsNullOrWhiteSpace(Obj.DRUG_TXT))
            {
                MessageBox.Show("Не задано название фальсификата");
                return false;
            }

            if (string.IsNullOrEmpty(Obj.TYPE))
            {
                MessageBox.Show("Не задан тип");
                return false;
            }

            return true;
        }

        public void SetControlsState(bool canModify)
        {
        }

        /// <summary>
        /// Disposes the components container, which owns the binding source, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The first tab holds the three dictionary selectors, the text fields,
        /// the type list and three date controls. The second and third tabs each hold one multiline
        /// box filling the page. The bottom button panel sits at y=352, just below the 352-pixel
        /// tab control, within the 381-pixel client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sERIES_NumberLabel = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dtpReleaseDate = new ralraRex.MetaData.Controls.DateControl();
            this.GoodsDefectJournalItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbType = new System.Windows.Forms.ComboBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.metaPluginDictionarySelectGoods = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.metaPluginDictionarySelectCountry = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.metaPluginDictionarySelectProducer = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.aLLOW_DATEDateTimePicker = new ralraRex.MetaData.Controls.DateControl();
            this.aLLOW_NRTextBox = new System.Windows.Forms.TextBox();
            this.lAB_NMTextBox = new ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox();
            this.uNIQ_STRTextBox = new System.Windows.Forms.TextBox();
            this.lETTER_DATEDateTimePicker = new ralraRex.MetaData.Controls.DateControl();
            this.lETTER_NRTextBox = new System.Windows.Forms.TextBox();
            this.sERIES_NumberRTextBox = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.aRGUMENTTextBox = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.sPEC_NMTextBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label aLLOW_DATELabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label aLLOW_NRLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lAB_NMLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label uNIQ_STRLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lETTER_DATELabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lETTER_NRLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label cOUNTRY_RLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label mNF_NMLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label dRUG_TXTLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.pBottom.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GoodsDefectJournalItemBindingSource)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(288, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(363, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(213, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 352);
            this.pBottom.Size = new System.Drawing.Size(441, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(45, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(129, 3);
            // 
            // aLLOW_DATELabel
            // 
            aLLOW_DATELabel.AutoSize = true;
            aLLOW_DATELabel.Location = new System.Drawing.Point(28, 267);
            aLLOW_DATELabel.Name = "aLLOW_DATELabel";
            aLLOW_DATELabel.Size = new System.Drawing.Size(98, 13);
            aLLOW_DATELabel.TabIndex = 20;
            aLLOW_DATELabel.Text = "Дата разрешения";
            // 
            // aLLOW_NRLabel
            // 
            aLLOW_NRLabel.AutoSize = true;
            aLLOW_NRLabel.Location = new System.Drawing.Point(42, 242);
            aLLOW_NRLabel.Name = "aLLOW_NRLabel";
            aLLOW_NRLabel.Size = new System.Drawing.Size(84, 13);
            aLLOW_NRLabel.TabIndex = 18;
            aLLOW_NRLabel.Text = "№ Разрешения";
            // 
            // lAB_NMLabel
            // 
            lAB_NMLabel.AutoSize = true;
            lAB_NMLabel.Location = new System.Drawing.Point(52, 216);
            lAB_NMLabel.Name = "lAB_NMLabel";
            lAB_NMLabel.Size = new System.Drawing.Size(74, 13);
            lAB_NMLabel.TabIndex = 16;
            lAB_NMLabel.Text = "Лаборатория";
            // 
            // uNIQ_STRLabel
            // 
            uNIQ_STRLabel.AutoSize = true;
            uNIQ_STRLabel.Location = new System.Drawing.Point(68, 190);
            uNIQ_STRLabel.Name = "uNIQ_STRLabel";
            uNIQ_STRLabel.Size = new System.Drawing.Size(58, 13);
            uNIQ_STRLabel.TabIndex = 14;
            uNIQ_STRLabel.Text = "Документ";
            // 
            // lETTER_DATELabel
            // 
            lETTER_DATELabel.AutoSize = true;
            lETTER_DATELabel.Location = new System.Drawing.Point(29, 163);
            lETTER_DATELabel.Name = "lETTER_DATELabel";
            lETTER_DATELabel.Size = new System.Drawing.Size(97, 13);
            lETTER_DATELabel.TabIndex = 12;
            lETTER_DATELabel.Text = "Дата исключения";
            // 
            // lETTER_NRLabel
            // 
            lETTER_NRLabel.AutoSize = true;
            lETTER_NRLabel.Location = new System.Drawing.Point(48, 138);
            lETTER_NRLabel.Name = "lETTER_NRLabel";
            lETTER_NRLabel.Size = new System.Drawing.Size(78, 13);
            lETTER_NRLabel.TabIndex = 10;
            lETTER_NRLabel.Text = "№ Документа";
            // 
            // cOUNTRY_RLabel
            // 
            cOUNTRY_RLabel.AutoSize = true;
            cOUNTRY_RLabel.Location = new System.Drawing.Point(83, 61);
            cOUNTRY_RLabel.Name = "cOUNTRY_RLabel";
            cOUNTRY_RLabel.Size = new System.Drawing.Size(43, 13);
            cOUNTRY_RLabel.TabIndex = 4;
            cOUNTRY_RLabel.Text = "Страна";
            // 
            // mNF_NMLabel
            // 
            mNF_NMLabel.AutoSize = true;
            mNF_NMLabel.Location = new System.Drawing.Point(40, 35);
            mNF_NMLabel.Name = "mNF_NMLabel";
            mNF_NMLabel.Size = new System.Drawing.Size(86, 13);
            mNF_NMLabel.TabIndex = 2;
            mNF_NMLabel.Text = "Производитель";
            // 
            // dRUG_TXTLabel
            // 
            dRUG_TXTLabel.AutoSize = true;
            dRUG_TXTLabel.Location = new System.Drawing.Point(5, 9);
            dRUG_TXTLabel.Name = "dRUG_TXTLabel";
            dRUG_TXTLabel.Size = new System.Drawing.Size(121, 13);
            dRUG_TXTLabel.TabIndex = 0;
            dRUG_TXTLabel.Text = "Наименование товара";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(47, 294);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 13);
            label1.TabIndex = 22;
            label1.Text = "Дата выпуска";
            // 
            // sERIES_NumberLabel
            // 
            this.sERIES_NumberLabel.AutoSize = true;
            this.sERIES_NumberLabel.Location = new System.Drawing.Point(88, 87);
            this.sERIES_NumberLabel.Name = "sERIES_NumberLabel";
            this.sERIES_NumberLabel.Size = new System.Drawing.Size(38, 13);
            this.sERIES_NumberLabel.TabIndex = 6;
            this.sERIES_NumberLabel.Text = "Серия";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(441, 352);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dtpReleaseDate);
            this.tabPage1.Controls.Add(label1);
            this.tabPage1.Controls.Add(this.cbType);
            this.tabPage1.Controls.Add(this.typeLabel);
            this.tabPage1.Controls.Add(this.metaPluginDictionarySelectGoods);
            this.tabPage1.Controls.Add(this.metaPluginDictionarySelectCountry);
            this.tabPage1.Controls.Add(this.metaPluginDictionarySelectProducer);
            this.tabPage1.Controls.Add(this.aLLOW_DATEDateTimePicker);
            this.tabPage1.Controls.Add(this.aLLOW_NRTextBox);
            this.tabPage1.Controls.Add(this.lAB_NMTextBox);
            this.tabPage1.Controls.Add(this.uNIQ_STRTextBox);
            this.tabPage1.Controls.Add(this.lETTER_DATEDateTimePicker);
            this.tabPage1.Controls.Add(this.lETTER_NRTextBox);
            this.tabPage1.Controls.Add(this.sERIES_NumberRTextBox);
            this.tabPage1.Controls.Add(aLLOW_DATELabel);
            this.tabPage1.Controls.Add(aLLOW_NRLabel);
            this.tabPage1.Controls.Add(lAB_NMLabel);
            this.tabPage1.Controls.Add(uNIQ_STRLabel);
            this.tabPage1.Controls.Add(lETTER_DATELabel);
            this.tabPage1.Controls.Add(lETTER_NRLabel);
            this.tabPage1.Controls.Add(this.sERIES_NumberLabel);
            this.tabPage1.Controls.Add(cOUNTRY_RLabel);
            this.tabPage1.Controls.Add(mNF_NMLabel);
            this.tabPage1.Controls.Add(dRUG_TXTLabel);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(433, 326);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Фальсификат";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dtpReleaseDate
            // 
            this.dtpReleaseDate.Checked = false;
            this.dtpReleaseDate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.GoodsDefectJournalItemBindingSource, "ALLOW_DATE", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "d"));
            this.dtpReleaseDate.DefaultDay = 28;
            this.dtpReleaseDate.DefaultMonth = 6;
            this.dtpReleaseDate.DefaultYear = 2010;
            this.dtpReleaseDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpReleaseDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpReleaseDate.Location = new System.Drawing.Point(132, 291);
            this.dtpReleaseDate.Mask = "00/00/0000";
            this.dtpReleaseDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpReleaseDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpReleaseDate.Name = "dtpReleaseDate";
            this.dtpReleaseDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpReleaseDate.Size = new System.Drawing.Size(89, 20);
            this.dtpReleaseDate.TabIndex = 23;
            this.dtpReleaseDate.Value = new System.DateTime(((long)(0)));
            // 
            // GoodsDefectJournalItemBindingSource
            // 
            this.GoodsDefectJournalItemBindingSource.DataSource = typeof(ralraRex.GoodsDefect.BusinessObjects.GOODS_DEFECT_JOURNAL_ITEM);
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(132, 108);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(285, 21);
            this.cbType.TabIndex = 9;
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(100, 111);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(26, 13);
            this.typeLabel.TabIndex = 8;
            this.typeLabel.Text = "Тип";
            // 
            // metaPluginDictionarySelectGoods
            // 
            this.metaPluginDictionarySelectGoods.BackColor = System.Drawing.Color.Yellow;
            this.metaPluginDictionarySelectGoods.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metaPluginDictionarySelectGoods.ClearTextOnValidatingIfValueIsEmpty = false;
            this.metaPluginDictionarySelectGoods.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LikeOFF;
            this.metaPluginDictionarySelectGoods.FocusAfterSelectEntity = true;
            this.metaPluginDictionarySelectGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.metaPluginDictionarySelectGoods.Location = new System.Drawing.Point(132, 7);
            this.metaPluginDictionarySelectGoods.Name = "metaPluginDictionarySelectGoods";
            this.metaPluginDictionarySelectGoods.PluginMnemocode = "GOODS2";
            this.metaPluginDictionarySelectGoods.SelectNextControlAfterSelectEntity = false;
            this.metaPluginDictionarySelectGoods.Size = new System.Drawing.Size(285, 20);
            this.metaPluginDictionarySelectGoods.TabIndex = 1;
            this.metaPluginDictionarySelectGoods.UseEnterToOpenPlugin = true;
            this.metaPluginDictionarySelectGoods.UseSpaceToOpenPlugin = false;
            // 
            // metaPluginDictionarySelectCountry
            // 
            this.metaPluginDictionarySelectCountry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metaPluginDictionarySelectCountry.ClearTextOnValidatingIfValueIsEmpty = false;
            this.metaPluginDictionarySelectCountry.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LikeOFF;
            this.metaPluginDictionarySelectCountry.FocusAfterSelectEntity = true;
            this.metaPluginDictionarySelectCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.metaPluginDictionarySelectCountry.Location = new System.Drawing.Point(132, 58);
            this.metaPluginDictionarySelectCountry.Name = "metaPluginDictionarySelectCountry";
            this.metaPluginDictionarySelectCountry.PluginMnemocode = "COUNTRY";
            this.metaPluginDictionarySelectCountry.SelectNextControlAfterSelectEntity = false;
            this.metaPluginDictionarySelectCountry.Size = new System.Drawing.Size(285, 20);
            this.metaPluginDictionarySelectCountry.TabIndex = 5;
            this.metaPluginDictionarySelectCountry.UseEnterToOpenPlugin = true;
            this.metaPluginDictionarySelectCountry.UseSpaceToOpenPlugin = false;
            // 
            // metaPluginDictionarySelectProducer
            // 
            this.metaPluginDictionarySelectProducer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.metaPluginDictionarySelectProducer.ClearTextOnValidatingIfValueIsEmpty = false;
            this.metaPluginDictionarySelectProducer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LikeOFF;
            this.metaPluginDictionarySelectProducer.FocusAfterSelectEntity = true;
            this.metaPluginDictionarySelectProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.metaPluginDictionarySelectProducer.Location = new System.Drawing.Point(132, 32);
            this.metaPluginDictionarySelectProducer.Name = "metaPluginDictionarySelectProducer";
            this.metaPluginDictionarySelectProducer.PluginMnemocode = "PRODUCER";
            this.metaPluginDictionarySelectProducer.SelectNextControlAfterSelectEntity = false;
            this.metaPluginDictionarySelectProducer.Size = new System.Drawing.Size(285, 20);
            this.metaPluginDictionarySelectProducer.TabIndex = 3;
            this.metaPluginDictionarySelectProducer.UseEnterToOpenPlugin = true;
            this.metaPluginDictionarySelectProducer.UseSpaceToOpenPlugin = false;
            // 
            // aLLOW_DATEDateTimePicker
            // 
            this.aLLOW_DATEDateTimePicker.Checked = false;
            this.aLLOW_DATEDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.GoodsDefectJournalItemBindingSource, "ALLOW_DATE", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, null, "d"));
            this.aLLOW_DATEDateTimePicker.DefaultDay = 28;
            this.aLLOW_DATEDateTimePicker.DefaultMonth = 6;
            this.aLLOW_DATEDateTimePicker.DefaultYear = 2010;
            this.aLLOW_DATEDateTimePicker.ErrorColor = System.Drawing.Color.Red;
            this.aLLOW_DATEDateTimePicker.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.aLLOW_DATEDateTimePicker.Location = new System.Drawing.Point(132, 265);
            this.aLLOW_DATEDateTimePicker.Mask = "00/00/0000";
            this.aLLOW_DATEDateTimePicker.MaxDate = new System.DateTime(((long)(0)));
            this.aLLOW_DATEDateTimePicker.MinDate = new System.DateTime(((long)(0)));
            this.aLLOW_DATEDateTimePicker.Name = "aLLOW_DATEDateTimePicker";
            this.aLLOW_DATEDateTimePicker.NormalColor = System.Drawing.SystemColors.Window;
            this.aLLOW_DATEDateTimePicker.Size = new System.Drawing.Size(89, 20);
            this.aLLOW_DATEDateTimePicker.TabIndex = 21;
            this.aLLOW_DATEDateTimePicker.Value = new System.DateTime(((long)(0)));
            // 
            // aLLOW_NRTextBox
            // 
            this.aLLOW_NRTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.aLLOW_NRTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "ALLOW_NR", true));
            this.aLLOW_NRTextBox.Location = new System.Drawing.Point(132, 239);
            this.aLLOW_NRTextBox.Name = "aLLOW_NRTextBox";
            this.aLLOW_NRTextBox.Size = new System.Drawing.Size(286, 20);
            this.aLLOW_NRTextBox.TabIndex = 19;
            // 
            // lAB_NMTextBox
            // 
            this.lAB_NMTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lAB_NMTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "LAB_NM", true));
            this.lAB_NMTextBox.Location = new System.Drawing.Point(132, 213);
            this.lAB_NMTextBox.Name = "lAB_NMTextBox";
            this.lAB_NMTextBox.Size = new System.Drawing.Size(286, 20);
            this.lAB_NMTextBox.TabIndex = 17;
            // 
            // uNIQ_STRTextBox
            // 
            this.uNIQ_STRTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.uNIQ_STRTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "UNIQ_STR", true));
            this.uNIQ_STRTextBox.Location = new System.Drawing.Point(132, 187);
            this.uNIQ_STRTextBox.Name = "uNIQ_STRTextBox";
            this.uNIQ_STRTextBox.Size = new System.Drawing.Size(286, 20);
            this.uNIQ_STRTextBox.TabIndex = 15;
            // 
            // lETTER_DATEDateTimePicker
            // 
            this.lETTER_DATEDateTimePicker.Checked = false;
            this.lETTER_DATEDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.GoodsDefectJournalItemBindingSource, "LETTER_DATE", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "\"\"", "d"));
            this.lETTER_DATEDateTimePicker.DefaultDay = 28;
            this.lETTER_DATEDateTimePicker.DefaultMonth = 6;
            this.lETTER_DATEDateTimePicker.DefaultYear = 2010;
            this.lETTER_DATEDateTimePicker.ErrorColor = System.Drawing.Color.Red;
            this.lETTER_DATEDateTimePicker.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.lETTER_DATEDateTimePicker.Location = new System.Drawing.Point(132, 161);
            this.lETTER_DATEDateTimePicker.Mask = "00/00/0000";
            this.lETTER_DATEDateTimePicker.MaxDate = new System.DateTime(((long)(0)));
            this.lETTER_DATEDateTimePicker.MinDate = new System.DateTime(((long)(0)));
            this.lETTER_DATEDateTimePicker.Name = "lETTER_DATEDateTimePicker";
            this.lETTER_DATEDateTimePicker.NormalColor = System.Drawing.SystemColors.Window;
            this.lETTER_DATEDateTimePicker.Size = new System.Drawing.Size(89, 20);
            this.lETTER_DATEDateTimePicker.TabIndex = 13;
            this.lETTER_DATEDateTimePicker.Value = new System.DateTime(((long)(0)));
            // 
            // lETTER_NRTextBox
            // 
            this.lETTER_NRTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lETTER_NRTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "LETTER_NR", true));
            this.lETTER_NRTextBox.Location = new System.Drawing.Point(132, 135);
            this.lETTER_NRTextBox.Name = "lETTER_NRTextBox";
            this.lETTER_NRTextBox.Size = new System.Drawing.Size(286, 20);
            this.lETTER_NRTextBox.TabIndex = 11;
            // 
            // sERIES_NumberRTextBox
            // 
            this.sERIES_NumberRTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sERIES_NumberRTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "SERIES_NUMBER", true));
            this.sERIES_NumberRTextBox.Location = new System.Drawing.Point(132, 84);
            this.sERIES_NumberRTextBox.Name = "sERIES_NumberRTextBox";
            this.sERIES_NumberRTextBox.Size = new System.Drawing.Size(286, 20);
            this.sERIES_NumberRTextBox.TabIndex = 7;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.aRGUMENTTextBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(433, 326);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Основание";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // aRGUMENTTextBox
            // 
            this.aRGUMENTTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.aRGUMENTTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "ARGUMENT", true));
            this.aRGUMENTTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aRGUMENTTextBox.Location = new System.Drawing.Point(3, 3);
            this.aRGUMENTTextBox.Multiline = true;
            this.aRGUMENTTextBox.Name = "aRGUMENTTextBox";
            this.aRGUMENTTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.aRGUMENTTextBox.Size = new System.Drawing.Size(427, 320);
            this.aRGUMENTTextBox.TabIndex = 55;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.sPEC_NMTextBox);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(433, 326);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Примечание";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // sPEC_NMTextBox
            // 
            this.sPEC_NMTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sPEC_NMTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GoodsDefectJournalItemBindingSource, "SPEC_NM", true));
            this.sPEC_NMTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sPEC_NMTextBox.Location = new System.Drawing.Point(0, 0);
            this.sPEC_NMTextBox.Multiline = true;
            this.sPEC_NMTextBox.Name = "sPEC_NMTextBox";
            this.sPEC_NMTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.sPEC_NMTextBox.Size = new System.Drawing.Size(433, 326);
            this.sPEC_NMTextBox.TabIndex = 56;
            // 
            // GoodsDefectJournalItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 381);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "GoodsDefectJournalItemForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Фальсификаты";
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GoodsDefectJournalItemBindingSource)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
