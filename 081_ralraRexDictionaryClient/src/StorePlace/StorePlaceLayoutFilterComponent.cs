/*
 * Provides a list filter on a single name: the text box's trimmed text is exposed as a property
 * marked XmlProperty("NAME"), and every edit asks the host plugin form to refresh. The host hands
 * over its form and metadata through Initialize; until then, typing triggers no refresh. When the
 * list asks for filter values, GetValues returns a one-element list holding the inner XML that
 * ObjectXmlSerializer builds from this control. EditParameters and RefreshData do nothing, so the
 * text box is the only filter state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Фильтр списка "Схема места хранения" по наименованию: параметр фильтра - XML свойств с XmlProperty.
    /// Введённое наименование подставляется в новую запись.
    /// </summary>
    public class StorePlaceLayoutFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private readonly TextBox tbName;
        private MetaComponent _metaComponent;
        private IPluginForm _pluginForm;

        public StorePlaceLayoutFilterComponent()
        {
            Height = 30;
            Dock = DockStyle.Top;
            tbName = new TextBox { Location = new Point(100, 4), Size = new Size(300, 21) };
            // The null check lets text be set before Initialize, for example through the
            // StorePlaceLayoutName setter, without calling a missing form.
            tbName.TextChanged += (s, e) => { if (_pluginForm != null) _pluginForm.RefreshForm(); };
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(6, 7) });
            Controls.Add(tbName);
        }

        [XmlProperty("NAME")]
        public string StorePlaceLayoutName
        {
            // The getter trims, so "  A " and "A" give the same filter value; the setter stores
            // the text unchanged.
            get { return tbName.Text.Trim(); }
            set { tbName.Text = value; }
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
            // The metaFilter argument is not used; the result always has exactly one element.
            return new ArrayList(new object[] { ObjectXmlSerializer.ToXml(this).InnerXml });
        }
    }
}
