/*
 * A one-row filter strip for a plugin form: the user picks a date period, an optional search field
 * with its text, and whether deleted rows are shown. A change of period, checkbox or field, or
 * Enter in the text box, asks the host form to refresh without clearing it. When the host asks for
 * filter values, GetValues serializes this control to XML and returns it as one string. Initialize
 * must run first: it stores the host form, which RefreshPlugin depends on, and sets the period to
 * now.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public class MarketContractFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        IPluginForm _pluginForm;
        MetaComponent _metaComponent;

        private System.ComponentModel.IContainer components;
        private UCSmartPeriod ucPeriod;
        private Label label2;
        private CheckBox chkShowDeleted;
        private EnumComboBox cbFilterType;
        private TextBox tbFilterValue;

        public MarketContractFilterComponent()
        {
            InitializeComponent();
            // This fills the combo box with the FilterType members, which are shown by their
            // descriptions.
            cbFilterType.AddItems<FilterType>();
        }

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this._pluginForm = pluginForm;
            this._metaComponent = metaComponent;

            ucPeriod.SetPeriodNow();

            ucPeriod.CheckMinDate(pluginForm.MetaPlugin.Mnemocode);
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return this._metaComponent; }
        }

        public System.Collections.ArrayList GetValues(MetaFilter metaFilter)
        {
            // The whole filter goes out as a single list element, the inner XML of this control,
            // and metaFilter is not consulted.
            return new System.Collections.ArrayList { ObjectXmlSerializer.ToXml(this).InnerXml };
        }

        private void ucPeriod_ValueChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        private void chkShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        private void cbFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value box is usable only while a filter type is chosen, because SelectedIndex is
            // -1 when nothing is selected.
            tbFilterValue.Enabled = cbFilterType.SelectedIndex >= 0;
            RefreshPlugin();
        }

        private void tbFilterValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // This stops Enter from reaching the TextBox, so the search refreshes only on
                // Enter and not on each keystroke.
                e.SuppressKeyPress = true;
                RefreshPlugin();
            }
        }

        public void RefreshPlugin()
        {
            // Events that fire before Initialize has attached a host are ignored.
            if (_pluginForm == null)
                return;

            (_pluginForm as PluginFormView).RefreshForm(false);
        }

        #region Filter Properties

        [XmlProperty("DATE_FROM")]
        public DateTime DateFrom
        {
            // The time of day is dropped, so the period is sent as whole dates.
            get { return ucPeriod.DateFrom.Date; }
        }

        [XmlProperty("DATE_TO")]
        public DateTime DateTo
        {
            get { return ucPeriod.DateTo.Date; }
        }

        [XmlProperty("FILTER_TYPE")]
        public string FilterTypeValue
        {
            get 
            {
                // This yields the enum name in upper case, so Organizer becomes "ORGANIZER", and
                // null when nothing is selected.
                var value = cbFilterType.GetSelectedItem<FilterType>();
                return value != null 
                    ? value.ToString().ToUpper()
                    : default(string);
            }
        }

        [XmlProperty("FILTER_VALUE")]
        public string FilterValue
        {
            get { return tbFilterValue.Text; }
        }

        [XmlProperty("SHOW_DELETED")]
        public bool ShowDeleted
        {
            get { return chkShowDeleted.Checked; }
        }

        #endregion

        public bool UseMinDate
        {
            get { return true; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ucPeriod = new UCSmartPeriod();
            this.label2 = new Label();
            this.chkShowDeleted = new CheckBox();
            this.cbFilterType = new EnumComboBox();
            this.tbFilterValue = new TextBox();
            this.SuspendLayout();
            // ucPeriod
            this.ucPeriod.Location = new Point(54, 4);
            this.ucPeriod.Name = "ucPeriod";
            this.ucPeriod.Size = new Size(223, 23);
            this.ucPeriod.TabIndex = 1;
            this.ucPeriod.ValueChanged += new EventHandler(this.ucPeriod_ValueChanged);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(48, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Период:";
            // chkShowDeleted
            this.chkShowDeleted.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkShowDeleted.AutoSize = true;
            this.chkShowDeleted.Location = new Point(696, 5);
            this.chkShowDeleted.Name = "chkShowDeleted";
            this.chkShowDeleted.Size = new Size(147, 17);
            this.chkShowDeleted.TabIndex = 4;
            this.chkShowDeleted.Text = "Показывать удаленные";
            this.chkShowDeleted.UseVisualStyleBackColor = true;
            this.chkShowDeleted.CheckedChanged += new EventHandler(this.chkShowDeleted_CheckedChanged);
            // cbFilterType
            this.cbFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFilterType.FormattingEnabled = true;
            this.cbFilterType.Location = new Point(283, 3);
            this.cbFilterType.Name = "cbFilterType";
            this.cbFilterType.Size = new Size(121, 21);
            this.cbFilterType.TabIndex = 2;
            this.cbFilterType.SelectedIndexChanged += new EventHandler(this.cbFilterType_SelectedIndexChanged);
            // tbFilterValue
            this.tbFilterValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFilterValue.Location = new Point(410, 3);
            this.tbFilterValue.Name = "tbFilterValue";
            this.tbFilterValue.Size = new Size(280, 20);
            this.tbFilterValue.TabIndex = 3;
            this.tbFilterValue.KeyDown += new KeyEventHandler(this.tbFilterValue_KeyDown);
            // MarketContractFilterComponent
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tbFilterValue);
            this.Controls.Add(this.cbFilterType);
            this.Controls.Add(this.chkShowDeleted);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucPeriod);
            this.MaximumSize = new Size(0, 26);
            this.MinimumSize = new Size(846, 26);
            this.Name = "MarketContractFilterComponent";
            this.Size = new Size(846, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// These are the choices in cbFilterType: the descriptions are the display texts, and the
        /// upper-cased member names are what FILTER_TYPE carries.
        /// </summary>
        private enum FilterType
        {
            [EnumDescription("Название")]
            Name,
            [EnumDescription("Заказчик")]
            Organizer
        }
    }
}
