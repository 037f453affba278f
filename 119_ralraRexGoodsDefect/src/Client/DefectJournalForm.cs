/*
 * Edits a defect-check document. Object2Control copies a DEFECT_JOURNAL into the header controls
 * and parses its DEFECT_SETTINGS XML into the settings tab. Control2Object copies the controls
 * back and serializes that XML again. The parsed XmlDocument and its SETTINGS node stay in fields
 * between the two calls, so Object2Control must run before Control2Object on the same instance.
 * ValidateObject rejects a document with no store chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.GoodsDefect.Client;
using ralraRex.GoodsDefect.BusinessObjects;
using ralraRex.GoodsDefect.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    /// Форма документа расхождений
    /// </summary>
    public class DefectJournalForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Holds the parsed DEFECT_SETTINGS between loading and saving; ToSettings edits this same
        /// document in place and writes its whole InnerXml back.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        private DEFECT_JOURNAL_BL bl = new DEFECT_JOURNAL_BL();
        private DataService_BL dcBl = new DataService_BL();
        private EEditMode editMode;
        /// <summary>
        /// The SETTINGS element found by FromSettings. ToSettings walks only its direct children,
        /// so a setting missing from the XML is never written, except DROP_SN_SYMBOLS, which
        /// FromSettings adds.
        /// </summary>
        private XmlNode node;
        private DEFECT_JOURNAL defectJournal;
        private IContainer components;
        private Label label1;
        private TextBox txtBoxMNEMOCODE;
        private Label label2;
        private DateTimePicker dateTimePickerDOC_DATE;
        private GroupBox gbTo;
        private CommonEx.Controls.StoreContractor storeContractor;
        private Label label3;
        private TabControl tabControl1;
        private TabPage tbPageDefectSettings;
        private TabPage tabPageNote;
        private RichTextBox richTxtBoxNote;
        private ComboBox m_cmboBoxCheckRemains;
        private Label label5;
        private TextBox m_txtBoxLengthSeries;
        private Label label6;
        private TextBox m_txtBoxLengthDrugTxt;
        private Label label7;
        private TextBox txtBoxUser;
        private CheckBox chkSNSymbol;

        #region Загрузка данных в компоненты

        public DefectJournalForm()
            : base() { InitializeComponent(); }

        private void FromSettings()
        {
            doc.LoadXml(defectJournal.DEFECT_SETTINGS);
            // The path is built from the root element's own name, so any root name works as long
            // as DEFECT_SETTINGS/SETTINGS lies beneath it.
            node = doc.SelectSingleNode(doc.DocumentElement.Name + "/DEFECT_SETTINGS/SETTINGS");
            // добавление DROP_SN_SYMBOLS
            XmlNode defNode = doc.SelectSingleNode(doc.DocumentElement.Name + "/DEFECT_SETTINGS/SETTINGS/DROP_SN_SYMBOLS");
            // Settings without DROP_SN_SYMBOLS get the element added with text "False". The check
            // box then loads unchecked, and ToSettings has a node to write its state into.
            if (defNode == null)
            {
                XmlElement indexElem = doc.CreateElement(string.Empty, "DROP_SN_SYMBOLS", string.Empty);
                indexElem.InnerText = false.ToString();
                node.AppendChild(indexElem);
            }

            if (doc.HasChildNodes)
                foreach (XmlNode inNode in node.ChildNodes)
                {
                    // An empty ID_STORE element has no text child and is skipped, leaving the
                    // store id untouched; any other text must be a valid integer or Int32.Parse
                    // throws.
                    if (inNode.Name == "ID_STORE" && inNode.FirstChild != null && inNode.FirstChild.Value != null)
						storeContractor.Store.Id = Int32.Parse(inNode.FirstChild.Value.ToString());
                    else if (inNode.Name == "LENGTH_DRUGTXT")
						m_txtBoxLengthDrugTxt.Text = inNode.InnerText;
                    else if (inNode.Name == "LENGTH_SERIES")
						m_txtBoxLengthSeries.Text = inNode.InnerText;
                    else if (inNode.Name == "CHECKREMAINS")
                        m_cmboBoxCheckRemains.Text = inNode.InnerText;
                    else if(inNode.Name == "DROP_SN_SYMBOLS")
                    {
                        // Text that Boolean.TryParse does not accept leaves the box unchecked.
                        bool inSettigs = false;
                        Boolean.TryParse(inNode.InnerText, out inSettigs);
                        chkSNSymbol.Checked = inSettigs;
                    }
                }
        }

        #endregion

        /// <summary>
        /// Matches the SETTINGS children by element name and overwrites them from the form, then
        /// stores the serialized document in the given object's DEFECT_SETTINGS; elements with
        /// other names keep their loaded text.
        /// </summary>
        private void ToSettings(DEFECT_JOURNAL _defectJournal)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name == "ID_STORE")
                {
                    // An empty ID_STORE element gets a text node only when a store is set, and an
                    // element that has text is cleared for id 0 or overwritten otherwise. Example:
                    // an empty element with ID_STORE 15 ends as "15", and "7" with ID_STORE 0 ends
                    // empty.
                    if (n.FirstChild == null)
                        if (_defectJournal.ID_STORE != 0)
                            n.AppendChild(doc.CreateTextNode(_defectJournal.ID_STORE.ToString()));
                    if (n.FirstChild != null)
                        if (_defectJournal.ID_STORE == 0 || _defectJournal.ID_STORE == 0)
                            n.InnerText = "";
                    if (n.FirstChild != null)
                        if (_defectJournal.ID_STORE != 0)
                            n.InnerText = _defectJournal.ID_STORE.ToString();
                }
                if (n.Name == "LENGTH_DRUGTXT")
                    n.InnerText = m_txtBoxLengthDrugTxt.Text == "" ? "" : m_txtBoxLengthDrugTxt.Text;
                else if (n.Name == "LENGTH_SERIES")
					n.InnerText = m_txtBoxLengthSeries.Text == "" ? "" : m_txtBoxLengthSeries.Text;
                else if (n.Name == "DATA_SERVICEABLE")
	                n.InnerText = "Нет";
                else if (n.Name == "CHECKREMAINS")
                    n.InnerText = m_cmboBoxCheckRemains.Text;
                else if(n.Name == "DROP_SN_SYMBOLS")
                    n.InnerText = chkSNSymbol.Checked.ToString();
            }
            _defectJournal.DEFECT_SETTINGS = doc.InnerXml;
        }

        #region IBaseFormMethods Members

        /// <summary>
        /// The fields are copied before ToSettings is called, so ToSettings sees the ID_STORE just
        /// taken from the store picker. CHECKREMAINS is stored both as a property and inside the
        /// settings XML.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            DEFECT_JOURNAL obj = (DEFECT_JOURNAL)editObject;
            obj.NOTE = richTxtBoxNote.Text;
            obj.DOC_DATE = dateTimePickerDOC_DATE.Value;
            obj.MNEMOCODE = txtBoxMNEMOCODE.Text;
            obj.ID_STORE = storeContractor.Store.Id;
            obj.CHECKREMAINS = m_cmboBoxCheckRemains.Text;
            ToSettings(obj);
        }

        public void Object2Control(IBusinessObject editObject)
        {
            defectJournal = (DEFECT_JOURNAL)editObject;
            // FromSettings needs defectJournal assigned above and sets the store id from the XML;
            // LoadByStoreId below then loads the picker from the object's own ID_STORE.
            FromSettings();
            richTxtBoxNote.Text = defectJournal.NOTE;
            txtBoxUser.Text = defectJournal.USER_NAME;
            dateTimePickerDOC_DATE.Value = defectJournal.DOC_DATE;
            txtBoxMNEMOCODE.Text = defectJournal.MNEMOCODE;
            m_cmboBoxCheckRemains.SelectedText = defectJournal.CHECKREMAINS;
            storeContractor.LoadByStoreId(defectJournal.ID_STORE);

        }

        public string DocumentType
        {
            get { return "Проверка на брак"; }
        }

        public void SetControlsState(bool canModify)
        {
        }

        /// <summary>
        /// Control2Object fills ID_STORE from storeContractor.Store.Id; a zero or negative id shows
        /// an error and returns false so the document is not accepted.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            if (((DEFECT_JOURNAL)editObject).ID_STORE <= 0)
            {
                MessageBox.Show("Не заданы аптека и склад", "Ошибка");
                return false;
            }
            else
                return true;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout. The remains combo offers "Да"/"Нет", which ToSettings writes verbatim
        /// into CHECKREMAINS, and the user field is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtBoxMNEMOCODE = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerDOC_DATE = new System.Windows.Forms.DateTimePicker();
            this.gbTo = new System.Windows.Forms.GroupBox();
            this.storeContractor = new ralraRex.CommonEx.Controls.StoreContractor();
            this.label3 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbPageDefectSettings = new System.Windows.Forms.TabPage();
            this.chkSNSymbol = new System.Windows.Forms.CheckBox();
            this.m_cmboBoxCheckRemains = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_txtBoxLengthSeries = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_txtBoxLengthDrugTxt = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageNote = new System.Windows.Forms.TabPage();
            this.richTxtBoxNote = new System.Windows.Forms.RichTextBox();
            this.txtBoxUser = new System.Windows.Forms.TextBox();
            this.pBottom.SuspendLayout();
            this.gbTo.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbPageDefectSettings.SuspendLayout();
            this.tabPageNote.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(317, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(392, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(242, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 306);
            this.pBottom.Size = new System.Drawing.Size(470, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(74, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(158, 3);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Номер";
            // 
            // txtBoxMNEMOCODE
            // 
            this.txtBoxMNEMOCODE.Location = new System.Drawing.Point(49, 4);
            this.txtBoxMNEMOCODE.Name = "txtBoxMNEMOCODE";
            this.txtBoxMNEMOCODE.Size = new System.Drawing.Size(254, 20);
            this.txtBoxMNEMOCODE.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Дата";
            // 
            // dateTimePickerDOC_DATE
            // 
            this.dateTimePickerDOC_DATE.Location = new System.Drawing.Point(49, 28);
            this.dateTimePickerDOC_DATE.Name = "dateTimePickerDOC_DATE";
            this.dateTimePickerDOC_DATE.Size = new System.Drawing.Size(128, 20);
            this.dateTimePickerDOC_DATE.TabIndex = 4;
            // 
            // gbTo
            // 
            this.gbTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTo.Controls.Add(this.storeContractor);
            this.gbTo.Location = new System.Drawing.Point(4, 51);
            this.gbTo.Name = "gbTo";
            this.gbTo.Size = new System.Drawing.Size(466, 75);
            this.gbTo.TabIndex = 6;
            this.gbTo.TabStop = false;
            this.gbTo.Text = "Аптека\\Склад";
            // 
            // storeContractor
            // 
            this.storeContractor.ClosePlugin = false;
            this.storeContractor.ContractorId = null;
            this.storeContractor.DocumentTypeId = null;
            this.storeContractor.Location = new System.Drawing.Point(8, 15);
            this.storeContractor.Name = "storeContractor";
            this.storeContractor.NotContractorId = null;
            this.storeContractor.Size = new System.Drawing.Size(420, 50);
            this.storeContractor.StoreTypeCheckMode = ralraRex.CommonEx.Controls.StoreContractor.EStoreTypeCheckMode.ShowAll;
            this.storeContractor.TabIndex = 0;
            this.storeContractor.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Ответственный";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tbPageDefectSettings);
            this.tabControl1.Controls.Add(this.tabPageNote);
            this.tabControl1.Location = new System.Drawing.Point(1, 158);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(470, 146);
            this.tabControl1.TabIndex = 11;
            // 
            // tbPageDefectSettings
            // 
            this.tbPageDefectSettings.Controls.Add(this.chkSNSymbol);
            this.tbPageDefectSettings.Controls.Add(this.m_cmboBoxCheckRemains);
            this.tbPageDefectSettings.Controls.Add(this.label5);
            this.tbPageDefectSettings.Controls.Add(this.m_txtBoxLengthSeries);
            this.tbPageDefectSettings.Controls.Add(this.label6);
            this.tbPageDefectSettings.Controls.Add(this.m_txtBoxLengthDrugTxt);
            this.tbPageDefectSettings.Controls.Add(this.label7);
            this.tbPageDefectSettings.Location = new System.Drawing.Point(4, 22);
            this.tbPageDefectSettings.Name = "tbPageDefectSettings";
            this.tbPageDefectSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tbPageDefectSettings.Size = new System.Drawing.Size(462, 120);
            this.tbPageDefectSettings.TabIndex = 0;
            this.tbPageDefectSettings.Text = "Настройки поиска фальсификатов";
            this.tbPageDefectSettings.UseVisualStyleBackColor = true;
            // 
            // chkSNSymbol
            // 
            this.chkSNSymbol.AutoSize = true;
            this.chkSNSymbol.Location = new System.Drawing.Point(282, 37);
            this.chkSNSymbol.Name = "chkSNSymbol";
            this.chkSNSymbol.Size = new System.Drawing.Size(171, 17);
            this.chkSNSymbol.TabIndex = 21;
            this.chkSNSymbol.Text = "Отбросить символы в серии";
            this.chkSNSymbol.UseVisualStyleBackColor = true;
            // 
            // m_cmboBoxCheckRemains
            // 
            this.m_cmboBoxCheckRemains.FormattingEnabled = true;
            this.m_cmboBoxCheckRemains.Items.AddRange(new object[] {
            "Да",
            "Нет"});
            this.m_cmboBoxCheckRemains.Location = new System.Drawing.Point(208, 61);
            this.m_cmboBoxCheckRemains.Name = "m_cmboBoxCheckRemains";
            this.m_cmboBoxCheckRemains.Size = new System.Drawing.Size(59, 21);
            this.m_cmboBoxCheckRemains.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(56, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(143, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Проверять только остатки";
            // 
            // m_txtBoxLengthSeries
            // 
            this.m_txtBoxLengthSeries.Location = new System.Drawing.Point(208, 35);
            this.m_txtBoxLengthSeries.Name = "m_txtBoxLengthSeries";
            this.m_txtBoxLengthSeries.Size = new System.Drawing.Size(59, 20);
            this.m_txtBoxLengthSeries.TabIndex = 16;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(47, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(152, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Количество символов серии";
            // 
            // m_txtBoxLengthDrugTxt
            // 
            this.m_txtBoxLengthDrugTxt.Location = new System.Drawing.Point(208, 9);
            this.m_txtBoxLengthDrugTxt.Name = "m_txtBoxLengthDrugTxt";
            this.m_txtBoxLengthDrugTxt.Size = new System.Drawing.Size(59, 20);
            this.m_txtBoxLengthDrugTxt.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(196, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Количество символов наименования";
            // 
            // tabPageNote
            // 
            this.tabPageNote.Controls.Add(this.richTxtBoxNote);
            this.tabPageNote.Location = new System.Drawing.Point(4, 22);
            this.tabPageNote.Name = "tabPageNote";
            this.tabPageNote.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNote.Size = new System.Drawing.Size(462, 120);
            this.tabPageNote.TabIndex = 1;
            this.tabPageNote.Text = "Примечание";
            this.tabPageNote.UseVisualStyleBackColor = true;
            // 
            // richTxtBoxNote
            // 
            this.richTxtBoxNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTxtBoxNote.Location = new System.Drawing.Point(3, 3);
            this.richTxtBoxNote.Name = "richTxtBoxNote";
            this.richTxtBoxNote.Size = new System.Drawing.Size(456, 114);
            this.richTxtBoxNote.TabIndex = 11;
            this.richTxtBoxNote.Text = "";
            // 
            // txtBoxUser
            // 
            this.txtBoxUser.Location = new System.Drawing.Point(97, 132);
            this.txtBoxUser.Name = "txtBoxUser";
            this.txtBoxUser.ReadOnly = true;
            this.txtBoxUser.Size = new System.Drawing.Size(178, 20);
            this.txtBoxUser.TabIndex = 12;
            // 
            // DefectJournalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 335);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtBoxUser);
            this.Controls.Add(this.txtBoxMNEMOCODE);
            this.Controls.Add(this.gbTo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerDOC_DATE);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DefectJournalForm";
            this.Text = "Документ проверки на брак";
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.dateTimePickerDOC_DATE, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.gbTo, 0);
            this.Controls.SetChildIndex(this.txtBoxMNEMOCODE, 0);
            this.Controls.SetChildIndex(this.txtBoxUser, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.gbTo.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tbPageDefectSettings.ResumeLayout(false);
            this.tbPageDefectSettings.PerformLayout();
            this.tabPageNote.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
