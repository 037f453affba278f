// Written for the build: the first commit has none of the filter panels of the internet-order
// dictionaries (delivery times, metro stations, order states and their comments), whose Add
// actions take the typed name as the new object's name (FilterName). The panel filters the list
// by that name: Enter in the field refreshes the form, the name goes to the list's query as its
// filter XML (NAME).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Фильтр справочника по наименованию.
    /// </summary>
    public class NameDictionaryFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private class Filter
        {
            [XmlProperty("NAME")]
            public string Name { get; set; }
        }

        private readonly TextBox tbName;
        private MetaComponent _metaComponent;
        private IPluginForm _pluginForm;

        public NameDictionaryFilterComponent()
        {
            Label lName = new Label { Text = "Наименование", Location = new Point(3, 6), AutoSize = true };
            tbName = new TextBox { Location = new Point(90, 3), Width = 300 };
            tbName.KeyDown += tbName_KeyDown;
            Controls.Add(lName);
            Controls.Add(tbName);
            Height = 28;
            Dock = DockStyle.Top;
        }

        /// <summary>Введённое наименование.</summary>
        public string FilterName
        {
            get { return tbName.Text.Trim(); }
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

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            return new ArrayList(new object[] { ObjectXmlSerializer.ToXml(new Filter { Name = FilterName }).InnerXml });
        }

        private void tbName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && _pluginForm != null)
                _pluginForm.RefreshForm();
        }
    }
}
