/*
 * A WinForms user control that collects an order filter from three inputs: a date period, a filter
 * type picked from a drop-down, and a free-text value. The host receives that filter as one XML
 * string. The constructor fills the drop-down with one display wrapper per enum value and selects
 * the first entry. After Initialize has stored the plugin form, any change to the period, the type
 * or the text asks that form to refresh. GetValues reads the current control state on demand,
 * builds a filter object from it and serializes it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.TaltaliaStore.Client
{
    public class TorviLorFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private MetaComponent _metaComponent;
        private IPluginForm _pluginForm;
        private IContainer components;
        private UCPeriod period;
        private TextBox tbFilterValue;
        private ComboBox cbFilterType;

        public TorviLorFilterComponent()
        {
            InitializeComponent();

            // The handler is detached while the items are rebuilt so that clearing and adding them
            // fires no events. It is reattached before index 0 is selected, so that selection runs
            // it once and sets the text box visibility. At this point _pluginForm is still null,
            // so no refresh happens.
            cbFilterType.SelectedIndexChanged -= cbFilterType_SelectedIndexChanged;
            cbFilterType.Items.Clear();
            foreach (DrugStoreOrderFilterType type in Enum.GetValues(typeof (DrugStoreOrderFilterType)))
            {
                var desc = new FilterTypeDesc(type);
                cbFilterType.Items.Add(desc);
            }
            cbFilterType.SelectedIndexChanged += cbFilterType_SelectedIndexChanged;
            cbFilterType.SelectedIndex = 0;

            period.SetPeriodNow();
        }

        public void RefreshData()
        {
        }

        /// <summary>
        /// Until this is called, RefreshPlugin returns early and control changes trigger no
        /// refresh.
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public Control Control
        {
            get
            {
                return this;
            }
        }

        public MetaComponent MetaComponent
        {
            get
            {
                return _metaComponent;
            }
        }

        /// <summary>
        /// Pairs an enum value with the caption the drop-down shows through ToString. Any enum
        /// value without a case makes the constructor throw ArgumentOutOfRangeException.
        /// </summary>
        private class FilterTypeDesc
        {
            private readonly DrugStoreOrderFilterType _type;
            private readonly string _desc;

            public DrugStoreOrderFilterType Type
            {
                get
                {
                    return _type;
                }
            }

            public string Desc
            {
                get
                {
                    return _desc;
                }
            }

            public FilterTypeDesc(DrugStoreOrderFilterType type)
            {
                _type = type;
                switch (type)
                {
                    case DrugStoreOrderFilterType.None:
                        // None gets an empty caption, so the first entry of the drop-down appears
                        // blank.
                        this._desc = string.Empty;   
                        break;
                    case DrugStoreOrderFilterType.NUM:
                        this._desc = "Номер";
                        break;
                    case DrugStoreOrderFilterType.USER:
                        this._desc = "Пользователь";
                        break;
                    case DrugStoreOrderFilterType.TEL:
                        this._desc = "Телефон";
                        break;
                    case DrugStoreOrderFilterType.GOODS:
                        this._desc = "Содержит товар";
                        break;
                    case DrugStoreOrderFilterType.TALTALIA_ID:
                        this._desc = "Zenvivel №";
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("type");
                }
            }

            public override string ToString()
            {
                return _desc;
            }

            /// <summary>
            /// Two wrappers are equal when they hold the same type. For any other object this falls
            /// back to base.Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                var type = obj as FilterTypeDesc;
                if (type != null)
                {
                    return type._type == _type;
                }
                return base.Equals(obj);
            }

            /// <summary>
            /// Hashes the wrapped type, so wrappers that Equals treats as equal also hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                return _type.GetHashCode();
            }
        }

		public bool UseMinDate
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The metaFilter argument is not used. The list always holds exactly one element: the
		/// serialized filter built from the controls' current state.
		/// </summary>
		public ArrayList GetValues(MetaFilter metaFilter)
        {
            var res = new ArrayList();

            DrugStoreOrderFilter f = GetFilter();
            // Only the inner XML of the serializer's result is kept, not the outer node itself.
            string xmlValues = ObjectXmlSerializer.ToXml(f).InnerXml;
            res.Add(xmlValues);
            return res;
        }

        private DrugStoreOrderFilter GetFilter()
        {
            var res = new DrugStoreOrderFilter();
            res.DateFrom = period.DateFrom;
            res.DateTo = period.DateTo;
            res.Type = SelectedFilterType;
            res.Value = tbFilterValue.Text;
            return res;
        }

        private void cbFilterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The text box is hidden for None, but its text is kept. The filter's Value getter
            // blanks it in that case instead.
            tbFilterValue.Visible = SelectedFilterType != DrugStoreOrderFilterType.None;
            RefreshPlugin();
        }

        private DrugStoreOrderFilterType SelectedFilterType
        {
            get
            {
                // No selection, or an item that is not a FilterTypeDesc, counts as None.
                if (cbFilterType.SelectedItem as FilterTypeDesc == null)
                {
                    return DrugStoreOrderFilterType.None;
                }
                return ((FilterTypeDesc) cbFilterType.SelectedItem).Type;
            }
        }

        private void tbFilterValue_TextChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        /// <summary>
        /// Does nothing before Initialize. Afterwards it assumes the plugin form is a
        /// PluginFormView, because the cast throws otherwise.
        /// </summary>
        private void RefreshPlugin()
        {
            if (_pluginForm == null)
            {
                return;
            }
            ((PluginFormView) _pluginForm).RefreshForm(false);
        }

        /// <summary>
        /// The filter object that GetValues serializes. Each property carries an XmlProperty name
        /// for the serializer.
        /// </summary>
        private class DrugStoreOrderFilter
        {
            private DateTime _dateFrom;
            private DateTime _dateTo;
            private DrugStoreOrderFilterType _type;
            private string _value;

            [XmlProperty("DATE_FROM")]
            public DateTime DateFrom
            {
                get
                {
                    return _dateFrom;
                }
                set
                {
                    _dateFrom = value;
                }
            }

            [XmlProperty("DATE_TO")]
            public DateTime DateTo
            {
                get
                {
                    return _dateTo;
                }
                set
                {
                    _dateTo = value;
                }
            }

            [XmlProperty("FILTER_TYPE")]
            public DrugStoreOrderFilterType Type
            {
                get
                {
                    return _type;
                }
                set
                {
                    _type = value;
                }
            }

            [XmlProperty("FILTER_VALUE")]
            public string Value
            {
                get
                {
                    // With type None, any text still stored is reported as empty. For example,
                    // after typing "123" and then switching to None, Value returns "".
                    if (_type == DrugStoreOrderFilterType.None)
                    {
                        return string.Empty;
                    }
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// The declaration order sets the drop-down order. None comes first, so selecting index 0
        /// in the constructor means no value filter.
        /// </summary>
        private enum DrugStoreOrderFilterType
        {
            None,
            NUM,
            USER,
            TEL,
            GOODS,
            TALTALIA_ID
        }

        private void period_ValueChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.period = new global::ralraRex.MetaData.Client.UCPeriod();
            this.tbFilterValue = new System.Windows.Forms.TextBox();
            this.cbFilterType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // period
            // 
            this.period.Location = new System.Drawing.Point(4, 3);
            this.period.Name = "period";
            this.period.Size = new System.Drawing.Size(222, 21);
            this.period.TabIndex = 3;
            this.period.ValueChanged += new System.EventHandler(this.period_ValueChanged);
            // 
            // tbFilterValue
            // 
            this.tbFilterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFilterValue.Location = new System.Drawing.Point(359, 3);
            this.tbFilterValue.MaxLength = 400;
            this.tbFilterValue.Name = "tbFilterValue";
            this.tbFilterValue.Size = new System.Drawing.Size(200, 20);
            this.tbFilterValue.TabIndex = 5;
            this.tbFilterValue.TextChanged += new System.EventHandler(this.tbFilterValue_TextChanged);
            // 
            // cbFilterType
            // 
            this.cbFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterType.FormattingEnabled = true;
            this.cbFilterType.Location = new System.Drawing.Point(232, 3);
            this.cbFilterType.Name = "cbFilterType";
            this.cbFilterType.Size = new System.Drawing.Size(121, 21);
            this.cbFilterType.TabIndex = 4;
            this.cbFilterType.SelectedIndexChanged += new System.EventHandler(this.cbFilterType_SelectedIndexChanged);
            // 
            // TaltaliaStoreFilterComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.period);
            this.Controls.Add(this.tbFilterValue);
            this.Controls.Add(this.cbFilterType);
            this.Name = "TaltaliaStoreFilterComponent";
            this.Size = new System.Drawing.Size(562, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Disposes the designer container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
