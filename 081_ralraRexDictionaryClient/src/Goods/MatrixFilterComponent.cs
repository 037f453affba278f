/*
 * A plugin control that lets the user pick a filter kind from a drop-down, type a value, and hand
 * both to the hosting data source as one XML string. The host calls Initialize with its form and
 * metacomponent. Later GetValues reads the combo and text box as they are at that moment, builds a
 * MatrixFilter and serializes it with ObjectXmlSerializer. Pressing Enter in the value box asks
 * the host form to refresh. RefreshData and EditParameters do nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Goods
{
    public partial class MatrixFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Both fields are set only by Initialize; until then RefreshPlugin returns without action.
        /// </summary>
        private MetaComponent _metaComponent;
        private IPluginForm _pluginForm;

        /// <summary>
        /// Конструктор
        /// </summary>
        public MatrixFilterComponent()
        {
            InitializeComponent();

            // One descriptor per enum value, in value order, so index 0 is NONE, whose text is
            // empty; the control starts blank and unfiltered.
            cbFilterType.Items.Clear();
            foreach (MatrixFilterType t in Enum.GetValues(typeof(MatrixFilterType)))
            {
                var typeDesc = new MatrixFilterTypeDesc(t);
                cbFilterType.Items.Add(typeDesc);
            }
            cbFilterType.SelectedIndex = 0;
        }

        #region IPluginComponent Members

        /// <summary>
        /// Обновление данных
        /// </summary>
        public void RefreshData()
        {
        }

        /// <summary>
        /// Инициализация компонента
        /// </summary>
        /// <param name="pluginForm">Форма, на которой находится компонент</param>
        /// <param name="metaComponent">Редактируемый компонент</param>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
        }

        /// <summary>
        /// Измение параметров компонента
        /// </summary>
        /// <param name="metaComponent"></param>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// Элемент управления
        /// </summary>
        public Control Control
        {
            // The component is its own hosted control.
            get { return this; }
        }

        /// <summary>
        /// Метакомпонент, который инициализировал данный компонент
        /// </summary>
        public MetaComponent MetaComponent
        {
            get { return _metaComponent; }
        }

        #endregion

        #region IDataSourceFilterValues

        /// <summary>
        /// Значение параметра фильтра, выражается в списке значений ArrayList
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The result always holds exactly one element: the inner XML of the serialized filter.
            var filterValues = new ArrayList();
            MatrixFilter filter = GetFilter();
            var filterXmlString = ObjectXmlSerializer.ToXml(filter).InnerXml;
            filterValues.Add(filterXmlString);
            return filterValues;
        }

        #endregion

        /// <summary>
        /// Собирает фильтр
        /// </summary>
        /// <returns></returns>
        private MatrixFilter GetFilter()
        {
            var filter = new MatrixFilter();
            
            filter.Type = SelectedFilterType;
            // The text is stored as typed; MatrixFilter.Value still returns empty when the type is
            // NONE.
            filter.Value = tbFilterValue.Text;

            return filter;
        }

        private MatrixFilterType SelectedFilterType
        {
            get
            {
                // With nothing selected the cast gives null and the type falls back to NONE.
                var filterType = cbFilterType.SelectedItem as MatrixFilterTypeDesc;
                if (filterType == null)
                    return MatrixFilterType.NONE;
                return filterType.Type;
            }
        }

        /// <summary>
        /// Обработка нажатия на кнопки
        /// </summary>
        private void tbFilterValue_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only Enter without Shift, Ctrl or Alt triggers a
            // refresh.
            if (e.KeyData == Keys.Return)
            {
                // Stops the text box from processing the Enter key itself.
                e.SuppressKeyPress = true;
                RefreshPlugin();
            }
        }

        private void RefreshPlugin()
        {
            // The host form must be a PluginFormView, since the cast would otherwise throw.
            if (_pluginForm == null)
                return;

            ((PluginFormView)_pluginForm).RefreshForm(false);
        }

        /// <summary>
        /// Признак, что дата начала используется в поиске,
        /// если false, используется конечная дата
        /// </summary>
        public bool UseMinDate
        {
            // Always false, so per its summary the end date is the one used.
            get { return false; }
        }

        // типы фильтра
        private enum MatrixFilterType
        {
            NONE,
            STORE_NAME,
            AP_CODE,
            GOODS_NAME
        }

        /// <summary>
        /// Класс описывает тип фильтра для контрола выбора типа фильтра
        /// </summary>
        private class MatrixFilterTypeDesc
        {
            /// <summary>
            /// The combo shows ToString, so _desc is the text the user sees.
            /// </summary>
            private readonly MatrixFilterType _type;
            private readonly string _desc;

            public MatrixFilterType Type
            {
                get { return _type; }
            }

            public string Desc
            {
                get { return _desc; }
            }

            public MatrixFilterTypeDesc(MatrixFilterType type)
            {
                _type = type;
                switch (type)
                {
                    case MatrixFilterType.NONE://фильтрация не выполняется
                        _desc = string.Empty;
                        break;
                    case MatrixFilterType.STORE_NAME: //фильтровать по наименованию склада
                        _desc = "наименование склада";
                        break;
                    case MatrixFilterType.AP_CODE: //фильтровать по коду АП
                        _desc = "Код АП товара";
                        break;
                    case MatrixFilterType.GOODS_NAME: //фильтровать по наименованию товара
                        _desc = "Наименование товара";
                        break;
                    // Any value outside the four named members throws, so adding an enum member
                    // without a case here makes the constructor fail while the combo is filled.
                    default:
                        throw new ArgumentOutOfRangeException("type");
                }
            }

            public override string ToString()
            {
                return _desc;
            }

            public override bool Equals(object obj)
            {
                // Descriptors are equal when their types match, and GetHashCode uses the same
                // type, so the two stay consistent.
                var t = obj as MatrixFilterTypeDesc;
                if (t != null)
                    return t._type == _type;

                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return _type.GetHashCode();
            }
        }

        /// <summary>
        /// Фильтр
        /// </summary>
        private class MatrixFilter
        {
            private MatrixFilterType _type;
            private string _value;

            /// <summary>
            /// Type and Value are tagged FILTER_TYPE and FILTER_VALUE for the XML written in
            /// GetValues.
            /// </summary>
            [XmlProperty("FILTER_TYPE")]
            public MatrixFilterType Type
            {
                get { return _type; }
                set { _type = value; }
            }

            [XmlProperty("FILTER_VALUE")]
            public string Value
            {
                get
                {
                    // For example, type NONE with text "abc" yields an empty FILTER_VALUE.
                    if (_type == MatrixFilterType.NONE)
                        return String.Empty;
                    return _value;
                }
                set { _value = value; }
            }
        }
    }
}
