using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Controls
{
    /// <summary>
    /// Панель фильтра из флажков: по флажку на каждый параметр фильтра таблицы (фильтры по
    /// конкретным справочникам). Флажок дает параметру 1 или 0; начальное состояние - значение
    /// параметра в метаданных. Смена флажка перечитывает форму.
    /// </summary>
    public class FilterCheckRows : FlowLayoutPanel, IPluginComponent, IDataSourceFilterValues
    {
        private IPluginForm _form;
        private MetaComponent _component;

        public FilterCheckRows()
        {
            FlowDirection = FlowDirection.TopDown;
            AutoSize = true;
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return _component; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _form = pluginForm;
            _component = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
        }

        /// <summary>
        /// Значения параметров в порядке их списка; флажок параметра создается при первом запросе.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            var values = new ArrayList();
            foreach (MetaParameter parameter in metaFilter.ParamList)
                values.Add(GetCheckBox(parameter).Checked ? 1 : 0);
            return values;
        }

        private CheckBox GetCheckBox(MetaParameter parameter)
        {
            var checkBox = Controls[parameter.Name] as CheckBox;
            if (checkBox != null)
                return checkBox;
            checkBox = new CheckBox
                           {
                               Name = parameter.Name,
                               Text = (parameter.Name ?? string.Empty).TrimStart('@'),
                               AutoSize = true,
                               Checked = Utils.GetBool(parameter.Value)
                           };
            checkBox.CheckedChanged += delegate
                                           {
                                               if (_form != null)
                                                   _form.RefreshForm();
                                           };
            Controls.Add(checkBox);
            return checkBox;
        }
    }
}
