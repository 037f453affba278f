/*
 * Five WinForms editors, each implementing ISysOptionEditor, that move one SYS_OPTION's stored
 * text into on-screen controls (Object2Control) and back again (Control2Object). Each editor
 * encodes VALUE its own way: "1"/"0" for a flag, XML from ObjectXmlSerializer for a dictionary
 * row, a row list and a cell style, and a two-digit string for two warning levels. Some editors
 * also write DISPLAY_VALUE as readable text. The dictionary-row editor also reads XML_DATA to
 * learn which plugin to use and which key to select by. All five ValidateValues methods return
 * null, so none of them rejects any input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Edits a yes/no option through a drop-down list that holds one false item and one true item.
    /// </summary>
    public class UCSysOptionBool : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private ComboBox cbBool;

        public UCSysOptionBool()
        {
            InitializeComponent();
            cbBool.Items.Add(new BoolValueDescription(false));
            cbBool.Items.Add(new BoolValueDescription(true));
            // Index 0 is the false item, so a new editor shows false until Object2Control runs.
            cbBool.SelectedIndex = 0;
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            // With nothing selected, SelectedItem is null and the value falls back to false, so
            // VALUE becomes "0".
            var bool_value = (BoolValueDescription)cbBool.SelectedItem;
            if (bool_value == null)
                bool_value = new BoolValueDescription(false);
            item.VALUE = bool_value.Value ? "1" : "0";

            item.DISPLAY_VALUE = bool_value.Description;
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            bool value = Utils.GetBool(item.VALUE);
            // A new BoolValueDescription is assigned rather than one of the list's items, so the
            // ComboBox matches it through the items' Equals.
            cbBool.SelectedItem = new BoolValueDescription(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbBool = new ComboBox();
            this.SuspendLayout();
            // 
            // cbBool
            // 
            this.cbBool.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBool.FormattingEnabled = true;
            this.cbBool.Location = new Point(3, 3);
            this.cbBool.Name = "cbBool";
            this.cbBool.Size = new Size(144, 21);
            this.cbBool.TabIndex = 0;
            // 
            // UCSysOptionBool
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbBool);
            this.Name = "UCSysOptionBool";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Edits an option that points to one dictionary row chosen through a plugin selector.
    /// </summary>
    public class UCSysOptionDataRowItem : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private MetaPluginDictionarySelectControl ucPlugin;

        public UCSysOptionDataRowItem()
        {
            InitializeComponent();
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        #region ISysOptionEditor Members

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION sysOption)
        {
            // VALUE holds the serialized selector value, which Object2Control later reads back as
            // a DataRowItem.
            sysOption.VALUE = ObjectXmlSerializer.ToXml(ucPlugin.Value).InnerXml;
            // An empty selector gives an empty DISPLAY_VALUE rather than the control's text.
            sysOption.DISPLAY_VALUE = MetaPluginDictionarySelectControl.ValueIsNullOrEmpty(ucPlugin.Value) ? string.Empty : ucPlugin.Value.Text;
        }
        
        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION sysOption)
        {
            XmlDocument xml = new XmlDocument();
            // A load failure is swallowed and leaves the document empty.
            try { xml.LoadXml(sysOption.XML_DATA); }
            catch { }
            // XML_DATA is expected to hold /xml/PluginMnemocode and /xml/SelectBy; the mnemocode
            // is applied before any row value is set.
            string pluginMnemocode = xml.SelectSingleNode("/xml/PluginMnemocode").InnerText;
            ucPlugin.PluginMnemocode = pluginMnemocode;
            string selectBy = xml.SelectSingleNode("/xml/SelectBy").InnerText;
            XmlDocument sovalue = new XmlDocument();
            try { sovalue.LoadXml(sysOption.VALUE); }
            catch { }
            DataRowItem item = (DataRowItem)ObjectXmlSerializer.FromXml(sovalue, typeof(DataRowItem));
            // If VALUE gives no row, the plugin stays configured but nothing is selected.
            if (item == null)
                return;
            // SelectBy picks the one key copied into the selector: "Guid" sets only ucPlugin.Guid,
            // and any value other than Id, Guid or Code selects nothing.
            if (selectBy == "Id") { ucPlugin.Id = item.Id; }
            if (selectBy == "Guid") { ucPlugin.Guid = item.Guid; }
            if (selectBy == "Code") { ucPlugin.Code = item.Code; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ucPlugin = new MetaPluginDictionarySelectControl();
            this.SuspendLayout();
            // 
            // ucPlugin
            // 
            this.ucPlugin.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucPlugin.ELikeTextOption = default(ELikeTextOption);
            this.ucPlugin.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Italic);
            this.ucPlugin.Location = new Point(3, 3);
            this.ucPlugin.Name = "ucPlugin";
            this.ucPlugin.PluginMnemocode = null;
            this.ucPlugin.SelectNextControlAfterSelectEntity = false;
            this.ucPlugin.Size = new Size(394, 20);
            this.ucPlugin.TabIndex = 0;
            this.ucPlugin.UseEnterToOpenPlugin = true;
            this.ucPlugin.UseSpaceToOpenPlugin = true;
            // 
            // UCSysOptionDataRowItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ucPlugin);
            this.Name = "UCSysOptionDataRowItem";
            this.Size = new Size(400, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Edits an option that stores a list of rows picked from one plugin.
    /// </summary>
    public class UCSysOptionDataRowItemList : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private UCPluginMultiSelect mpsItems;

        public UCSysOptionDataRowItemList()
        {
            InitializeComponent();
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        #region ISysOptionEditor Members

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            SysOptionDataRowItemList so = new SysOptionDataRowItemList();
            so.PluginMnemocode = mpsItems.Mnemocode;
            so.Items.AddRange(mpsItems.Items);
            // VALUE gets the plugin mnemocode and all picked items in one XML string;
            // DISPLAY_VALUE is not written here.
            item.VALUE = SysOptionDataRowItemList.ToXml(so);
        }
        

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            SysOptionDataRowItemList so = SysOptionDataRowItemList.FromXml(item.VALUE);
            // The stored mnemocode is resolved to a plugin view, and the selector is then set up
            // from that view's MetaPlugin code and name.
            PluginFormView sheet = AppManager.GetPluginView(so.PluginMnemocode);
            mpsItems.SetPluginControl(sheet.MetaPlugin.Mnemocode);
            mpsItems.Caption = sheet.MetaPlugin.Name;
            // The list is cleared first, so loading again replaces the items instead of appending
            // to them.
            mpsItems.Items.Clear();
            foreach (var s in so.Items)
                mpsItems.Items.Add(s);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mpsItems = new UCPluginMultiSelect();
            this.SuspendLayout();
            // 
            // mpsItems
            // 
            this.mpsItems.AllowSaveState = false;
            this.mpsItems.Caption = "";
            this.mpsItems.Dock = DockStyle.Fill;
            this.mpsItems.Location = new Point(0, 0);
            this.mpsItems.Mnemocode = "";
            this.mpsItems.Name = "mpsItems";
            this.mpsItems.Pinnable = true;
            this.mpsItems.Size = new Size(405, 209);
            this.mpsItems.TabIndex = 0;
            // 
            // UCSysOptionDataRowItemList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mpsItems);
            this.Name = "UCSysOptionDataRowItemList";
            this.Size = new Size(405, 209);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Edits two warning levels for product selection, one for the invoice and one for the request,
    /// and stores them as one string.
    /// </summary>
    public class UCSysOptionDocSelectGoodsApOnly : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private Label label1;
        private ComboBox cbInvoice;
        private Label label2;
        private ComboBox cbRequest;
        private Label label3;

        public UCSysOptionDocSelectGoodsApOnly()
        {
            InitializeComponent();

            // Both lists get one description per enum value, in the order Enum.GetValues returns
            // (by underlying value), and both start at index 0.
            var values = Enum.GetValues(typeof(ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevel));

            this.cbInvoice.Items.Clear();
            foreach (var value in values)
                this.cbInvoice.Items.Add(new ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevelDescription((ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevel)value));
            this.cbInvoice.SelectedIndex = 0;

            this.cbRequest.Items.Clear();
            foreach (var value in values)
                this.cbRequest.Items.Add(new ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevelDescription((ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevel)value));
            this.cbRequest.SelectedIndex = 0;
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            var sb = new StringBuilder();

            var level_1 = (int)((ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevelDescription)this.cbInvoice.SelectedItem).Level;
            var level_2 = (int)((ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevelDescription)this.cbRequest.SelectedItem).Level;

            // Each level is written as its integer text, the invoice first, e.g. invoice 2 and
            // request 0 give VALUE "20"; reading back takes one character per level, so the format
            // round-trips only for levels 0 to 9.
            sb.Append(level_1.ToString());
            sb.Append(level_2.ToString());

            item.VALUE = sb.ToString();
            // The readable text is built from the two levels combined with bitwise OR, not from
            // each level on its own.
            item.DISPLAY_VALUE = ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsDescription.ToString(level_1 | level_2);
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            //Управление настроек для накладных и заявок
            var level_invoice_index = 0;
            // Positions in VALUE: character 0 is the invoice level and character 1 is the request
            // level.
            var level_request_index = 1;

            var sys_opt_val = item.VALUE;

            // An empty VALUE leaves both lists at their defaults, and a one-character VALUE sets
            // only the invoice list.
            if (sys_opt_val.Length > level_invoice_index)  //Приходная насладная и рассходная накладная
            {
                int level_invoice = 0;
                var level_invoice_value = sys_opt_val[level_invoice_index];
                // A character that is not a digit fails TryParse and leaves the level at 0.
                int.TryParse(level_invoice_value.ToString(), out level_invoice);
                this.cbInvoice.SelectedItem = new ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevelDescription((ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevel) level_invoice);
            }

            if (sys_opt_val.Length > level_request_index)  //Заявка
            {
                var level_request_value = sys_opt_val[level_request_index];
                int level_request = 0;
                int.TryParse(level_request_value.ToString(), out level_request);
                this.cbRequest.SelectedItem = new ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevelDescription((ralraRex.Dictionary.Client.Goods.DocTypeSelectGoodsApCheckWarnLevel)level_request);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cbInvoice = new ComboBox();
            this.label2 = new Label();
            this.cbRequest = new ComboBox();
            this.label3 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(413, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Контроль ограничения подбора товара в документы из ассортиментного плана";
            // 
            // cbInvoice
            // 
            this.cbInvoice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbInvoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbInvoice.FormattingEnabled = true;
            this.cbInvoice.Location = new Point(150, 16);
            this.cbInvoice.Name = "cbInvoice";
            this.cbInvoice.Size = new Size(404, 21);
            this.cbInvoice.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(22, 19);
            this.label2.Name = "label2";
            this.label2.Size = new Size(122, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Приходная накладная:";
            // 
            // cbRequest
            // 
            this.cbRequest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbRequest.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRequest.FormattingEnabled = true;
            this.cbRequest.Location = new Point(150, 43);
            this.cbRequest.Name = "cbRequest";
            this.cbRequest.Size = new Size(404, 21);
            this.cbRequest.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(97, 46);
            this.label3.Name = "label3";
            this.label3.Size = new Size(47, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Заявка:";
            // 
            // UCSysOptionDocSelectGoodsApOnly
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbRequest);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbInvoice);
            this.Controls.Add(this.label1);
            this.MinimumSize = new Size(434, 70);
            this.Name = "UCSysOptionDocSelectGoodsApOnly";
            this.Size = new Size(557, 70);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Edits a cell style made of an on/off flag and one color, kept as an ARGB integer in the
    /// color button's Tag.
    /// </summary>
    public class UCSysOptionCellStyle : UserControl, ISysOptionEditor
    {
        private IContainer components;
        private CheckBox chkEnabled;
        private Label label1;
        private Button bColor;

        public UCSysOptionCellStyle()
        {
            InitializeComponent();
            // Enables the color button only when the checkbox is checked; a new control starts
            // unchecked, so the button starts disabled.
            SetControlsState();
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        /// <summary>
        /// Returns 0 (the ARGB of Color.Empty) when no color was chosen, either because Tag is null
        /// or because it holds 0, so "no color" is always stored as 0.
        /// </summary>
        int GetColor(Button b)
        {
            if (b.Tag == null)
              return Color.Empty.ToArgb();

            int color = Utils.GetInt(b.Tag);
            if (color == 0)
                return Color.Empty.ToArgb();
            return color;
        }

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            CommonEx.StockFilter.New.CellStyleSettings settings = new CommonEx.StockFilter.New.CellStyleSettings();
            Control2Object(settings);
            // VALUE becomes the serialized CellStyleSettings filled in by the private overload
            // below.
            item.VALUE = ObjectXmlSerializer.ToXml(settings).InnerXml;
        }

        void Control2Object(CommonEx.StockFilter.New.CellStyleSettings settings)
        {
            settings.Enabled = chkEnabled.Checked;
            settings.Color = GetColor(bColor);
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            CommonEx.StockFilter.New.CellStyleSettings settings;
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(item.VALUE);
                settings = (CommonEx.StockFilter.New.CellStyleSettings)ObjectXmlSerializer.FromXml(xmlDoc, typeof(CommonEx.StockFilter.New.CellStyleSettings));
            }
            catch
            {
                // Both an XML parse failure and a deserialization failure fall back to default
                // settings, so the controls are always filled.
                settings = new CommonEx.StockFilter.New.CellStyleSettings();
            }
            Object2Control(settings);
        }

        void Object2Control(CommonEx.StockFilter.New.CellStyleSettings settings)
        {
            chkEnabled.Checked = settings.Enabled;
            bColor.Tag = settings.Color;
            SetColor(bColor);
            // Called directly because CheckedChanged does not fire when the loaded flag equals the
            // current one, and the button state would then go stale.
            SetControlsState();
        }

        /// <summary>
        /// Shows the color kept in the button's Tag; a Tag of 0 leaves the "&lt;Пусто&gt;" caption
        /// and the system back color.
        /// </summary>
        void SetColor(Button b)
        {
            // The button is reset first, so a cleared color does not keep the previous back color.
            b.Text = "<Пусто>";
            b.BackColor = SystemColors.Control;

            int color = Utils.GetInt(b.Tag);
            if (color == 0)
                return;

            Color c = Color.FromArgb(color);
            if (c == Color.Empty)
                return;

            b.Text = string.Empty;
            b.BackColor = c;
        }

        void SetControlsState()
        {
            bColor.Enabled = chkEnabled.Checked;
        }

        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// Tag and appearance change only when the dialog is confirmed; cancelling keeps the old
        /// color.
        /// </summary>
        void SelectColor(Button sender)
        {
            Color color;
            if (SelectColor(Utils.GetInt(sender.Tag), out color))
            {
                sender.Tag = color.ToArgb();
                SetColor(sender);
            }
        }

        bool SelectColor(int inColor, out Color outColor)
        {
            outColor = Color.Empty;
            using (ColorDialog dlg = new ColorDialog())
            {
                //1. Сначала выделяем палитру
                if (inColor != 0)
                    dlg.Color = Color.FromArgb(inColor);

                // Returns false on cancel, leaving outColor as Color.Empty.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;

                //2. Вычисляем цвет
                outColor = dlg.Color;
            }
            return true;
        }

        private void bColor_Click(object sender, EventArgs e)
        {
            SelectColor(bColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkEnabled = new CheckBox();
            this.label1 = new Label();
            this.bColor = new Button();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new Point(3, 3);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new Size(76, 17);
            this.chkEnabled.TabIndex = 3;
            this.chkEnabled.Text = "Включено";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Цвет:";
            // 
            // bColor
            // 
            this.bColor.Location = new Point(41, 26);
            this.bColor.Name = "bColor";
            this.bColor.Size = new Size(75, 23);
            this.bColor.TabIndex = 5;
            this.bColor.UseVisualStyleBackColor = true;
            this.bColor.Click += new EventHandler(this.bColor_Click);
            // 
            // UCSysOptionCellStyle
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bColor);
            this.Controls.Add(this.chkEnabled);
            this.Name = "UCSysOptionCellStyle";
            this.Size = new Size(122, 55);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
