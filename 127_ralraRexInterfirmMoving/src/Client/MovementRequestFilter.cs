/*
 * Filter bar for the movement-request list, with a combo that picks a search criterion and a text
 * box that holds its value. Changing the combo, or pressing Enter in the box, refreshes the
 * hosting plugin form. On each list query, GetValues reads Filter, which writes the current
 * criterion into the one shared Values object that the calling form also fills with state and
 * contractor conditions. It then serializes that object to XML as the single parameter value.
 * Refreshes reach the form only after Initialize has run.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Фильтр списка "Заявка на перемещение": критерий (MRFilterType) со значением и условия,
    /// которые задаёт вызывающая форма (Filter: состояние, отправитель, получатель). Запрос списка
    /// получает их одним XML-параметром.
    /// </summary>
    public class MovementRequestFilter : UserControl, IDataSourceFilterValues, IPluginComponent
    {
        /// <summary>
        /// Значения фильтра; 0 и null - без условия.
        /// </summary>
        public class Values
        {
            [XmlProperty("DOC_STATE")]
            public string DocState { get; set; }

            [XmlProperty("ID_CONTRACTOR_FROM")]
            public long IdContractorFrom { get; set; }

            [XmlProperty("ID_CONTRACTOR_TO")]
            public long IdContractorTo { get; set; }

            [XmlProperty("FILTER_TYPE")]
            public string FilterType { get; set; }

            [XmlProperty("FILTER_VALUE")]
            public string FilterValue { get; set; }
        }

        /// <summary>
        /// Index 0 means no criterion, and indexes 1 to 4 become MRFilterType values 0 to 3 in
        /// Filter, so this order must match that enum.
        /// </summary>
        private static readonly string[] FilterNames = { "<Пустой фильтр>", "Документ", "Отправитель", "Получатель", "Товар" };

        /// <summary>
        /// One instance lives as long as the control. Conditions the caller sets on it persist
        /// between reads of Filter, which overwrites only FilterType and FilterValue.
        /// </summary>
        private readonly Values _filter = new Values();
        private readonly ComboBox cbFilter;
        private readonly TextBox tbFilterValue;
        private MetaComponent _metaComponent;
        private IPluginForm _pluginForm;

        public MovementRequestFilter()
        {
            cbFilter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(3, 3), Size = new Size(150, 21) };
            tbFilterValue = new TextBox { Location = new Point(159, 3), Size = new Size(220, 20), Enabled = false };
            cbFilter.Items.AddRange(FilterNames);
            // Set before the handler is attached, so construction raises no refresh.
            cbFilter.SelectedIndex = 0;
            cbFilter.SelectedIndexChanged += (s, e) =>
            {
                // The text box is enabled only while a criterion is chosen. Its text is kept when
                // the criterion is cleared, but it is then not sent.
                tbFilterValue.Enabled = cbFilter.SelectedIndex > 0;
                RefreshPlugin();
            };
            tbFilterValue.KeyDown += (s, e) =>
            {
                // Typing alone does not refresh; only Enter does.
                if (e.KeyData != Keys.Enter)
                    return;
                // Keeps the Enter key from producing a KeyPress on the text box.
                e.SuppressKeyPress = true;
                RefreshPlugin();
            };
            Controls.Add(cbFilter);
            Controls.Add(tbFilterValue);
            Height = 28;
        }

        /// <summary>
        /// Условия фильтра вместе с выбранным критерием; критерий не выбран - его значение не
        /// передаётся.
        /// </summary>
        public Values Filter
        {
            get
            {
                // Example: choosing Отправитель (index 2) gives (MRFilterType)1, and ToString
                // yields that enum member's name, which is sent as FILTER_TYPE.
                MRFilterType? type = cbFilter.SelectedIndex > 0 ? (MRFilterType?)(cbFilter.SelectedIndex - 1) : null;
                _filter.FilterType = type.HasValue ? type.Value.ToString() : null;
                _filter.FilterValue = type.HasValue ? tbFilterValue.Text : null;
                return _filter;
            }
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // Serializes anew on every query, so the parameter reflects the combo and text at that
            // moment. The list holds one string, the inner XML of the serialized Values.
            return new ArrayList { ObjectXmlSerializer.ToXml(Filter).InnerXml };
        }

        private void RefreshPlugin()
        {
            // До Initialize (пока компонент строится) обновлять нечего.
            if (_pluginForm != null)
                ((PluginFormView)_pluginForm).RefreshForm(false);
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return _metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }
    }
}
