/*
 * Builds a one-row filter bar for the state-contract list and passes its conditions to the data
 * source as XML. The host calls Initialize with its plugin form. After that, pressing Enter in the
 * text box or toggling the deleted-rows box asks that form to refresh. The form's data source then
 * calls GetValues, which copies the control values into the shared filter object through Filter
 * and serializes it. Changing the filter type or the dates triggers no refresh by itself; those
 * values are picked up on the next refresh.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Панель фильтра списка госконтрактов. Фильтр - один объект на всё время жизни панели:
    /// вызывающий код может дописать в него условия (например IsLgota, DocDate) перед показом
    /// списка, и они уходят в источник данных вместе с условиями панели.
    /// </summary>
    public class ucGosContractFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Created once and never replaced, so conditions a caller sets on it survive every read of
        /// Filter. Filter overwrites only the five fields the panel owns.
        /// </summary>
        private readonly GosContractFilter _filter = new GosContractFilter();
        private IPluginForm _pluginForm;
        private MetaComponent _metaComponent;

        private readonly ComboBox cbFilterType;
        private readonly TextBox tbFilterText;
        private readonly DateTimePicker dtpFrom;
        private readonly DateTimePicker dtpTo;
        private readonly CheckBox chkShowDeleted;

        public ucGosContractFilter()
        {
            cbFilterType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 170 };
            // One item per enum value, in declaration order; Filter reads back the Code of the
            // selected description object.
            foreach (GosContractFilterType type in Enum.GetValues(typeof(GosContractFilterType)))
                cbFilterType.Items.Add(new GosContractFilterTypeDescription(type));
            // Selecting the first item makes sure SelectedItem is set when Filter casts it. This
            // needs the enum to have at least one value, because setting index 0 on an empty list
            // throws.
            cbFilterType.SelectedIndex = 0;
            tbFilterText = new TextBox { Width = 200 };
            tbFilterText.KeyDown += tbFilterText_KeyDown;
            // Unchecked dates leave the period open.
            dtpFrom = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false, Width = 110 };
            dtpTo = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false, Width = 110 };
            chkShowDeleted = new CheckBox { Text = "Показывать удаленные", AutoSize = true };
            chkShowDeleted.CheckedChanged += (s, e) => RefreshGrid();

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            panel.Controls.Add(cbFilterType);
            panel.Controls.Add(tbFilterText);
            panel.Controls.Add(new Label { Text = "с", AutoSize = true, Margin = new Padding(3, 6, 0, 0) });
            panel.Controls.Add(dtpFrom);
            panel.Controls.Add(new Label { Text = "по", AutoSize = true, Margin = new Padding(3, 6, 0, 0) });
            panel.Controls.Add(dtpTo);
            panel.Controls.Add(chkShowDeleted);
            Controls.Add(panel);
            Height = 30;
        }

        #region IPluginControl methods

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
            //No editable parameters
        }

        #endregion

        #region IPluginComponent Members

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return _metaComponent; }
        }

        /// <summary>
        /// Фильтр с условиями панели (тот же объект при каждом чтении).
        /// </summary>
        public GosContractFilter Filter
        {
            get
            {
                var type = (GosContractFilterTypeDescription)cbFilterType.SelectedItem;
                _filter.FilterType = type.Code;
                _filter.FilterText = tbFilterText.Text;
                // The time of day is dropped with .Date. An unchecked picker sends
                // DateTime.MinValue, which stands for an open bound on that side.
                _filter.FromDate = dtpFrom.Checked ? dtpFrom.Value.Date : DateTime.MinValue;
                _filter.ToDate = dtpTo.Checked ? dtpTo.Value.Date : DateTime.MinValue;
                _filter.ShowDeleted = chkShowDeleted.Checked;
                return _filter;
            }
        }

        /// <summary>
        /// Ignores metaFilter and returns a one-element list holding the filter's XML. Reading
        /// Filter here first copies the current control values into the shared object.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            var list = new ArrayList();
            list.Add(ObjectXmlSerializer.ToXml(Filter).InnerXml);
            return list;
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        #endregion

        private void tbFilterText_KeyDown(object sender, KeyEventArgs e)
        {
            // A key that another KeyDown handler has already handled is left alone.
            if (e.Handled) return;
            if (e.KeyData == Keys.Enter)
            {
                // SuppressKeyPress keeps Enter from reaching the single-line box as a character,
                // so it does not beep after the refresh.
                e.SuppressKeyPress = true;
                RefreshGrid();
            }
        }

        private void RefreshGrid()
        {
            // Before Initialize there is no host form, so refresh requests are silently dropped.
            if (_pluginForm == null) return;
            _pluginForm.RefreshForm();
        }
    }
}
