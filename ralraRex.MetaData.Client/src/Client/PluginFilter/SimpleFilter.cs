/*
 * A plugin form component that builds a row of filter conditions from the XML in its MetaComponent
 * parameters. Initialize turns each ITEM element into an IFilterItem through CreateItem and
 * AddItem, then adds a Find button. RefreshData applies every item's value to the form's first
 * grid. Find, or Enter in a text condition, asks the form to refresh. PluginFormView.RefreshForm
 * calls RefreshData on each component before it reloads its grids, so filter values reach grid
 * parameters before the query runs. EditParameters lets the XML be edited by hand, and the new
 * text takes effect on the next Initialize.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.PluginFilter
{
    /// <summary>
    /// Компонент фильтра формы плагина по описанию в параметрах компонента (XML):
    /// FILTER/ITEM с атрибутами TYPE (TEXT, PERIOD, CHECK), CAPTION, PARAM (для периода -
    /// PARAM_FROM и PARAM_TO), LIKE (способ поиска текста). Значения условий передаются в
    /// параметры первой таблицы формы.
    /// </summary>
    public class SimpleFilter : UserControl, IPluginComponent
    {
        /// <summary>
        /// Items are kept in the order they were added, and RefreshData applies them in that order.
        /// </summary>
        private readonly List<IFilterItem> itemList = new List<IFilterItem>();
        /// <summary>
        /// Holds the labels, all non-period controls and the Find button; period controls are
        /// placed on the UserControl itself.
        /// </summary>
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public SimpleFilter()
        {
            AutoSize = true;
            Controls.Add(panel);
        }

        /// <summary>Условия фильтра.</summary>
        public List<IFilterItem> ItemList
        {
            get { return itemList; }
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            // True when at least one period condition is present.
            get { return itemList.Exists(i => i is FilterItemPeriod); }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
            // Earlier items and the panel's controls are dropped before rebuilding.
            itemList.Clear();
            panel.Controls.Clear();
            // A null component or empty parameter XML gives a filter with only the Find button.
            string xml = metaComponent == null ? null : metaComponent.MetaNetType.XmlParameter;
            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parameter XML cannot load external DTDs or entities.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                // Only ITEM elements under the root are read, and items whose type is unknown come
                // back null and are skipped.
                foreach (XmlElement node in doc.DocumentElement.SelectNodes("ITEM"))
                {
                    IFilterItem item = CreateItem(node);
                    if (item != null)
                        AddItem(item);
                }
            }
            Button find = new Button { Text = "Найти", AutoSize = true };
            find.Click += (s, e) => pluginForm.RefreshForm();
            panel.Controls.Add(find);
        }

        private static IFilterItem CreateItem(XmlElement node)
        {
            string caption = node.GetAttribute("CAPTION");
            // TYPE is matched ignoring case. A missing attribute reads as an empty string and
            // falls to default, giving null.
            switch (node.GetAttribute("TYPE").ToUpperInvariant())
            {
                case "TEXT":
                    ELikeTextOption like;
                    // LIKE is parsed ignoring case, and a missing or unknown value falls back to
                    // Both.
                    if (!Enum.TryParse(node.GetAttribute("LIKE"), true, out like))
                        like = ELikeTextOption.Both;
                    return new FilterItemText(caption, node.GetAttribute("PARAM"), like);
                case "PERIOD":
                    return new FilterItemPeriod(caption, node.GetAttribute("PARAM_FROM"), node.GetAttribute("PARAM_TO"));
                case "CHECK":
                    return new FilterItemCheck(caption, node.GetAttribute("PARAM"));
                default:
                    return null;
            }
        }

        /// <summary>Добавляет условие в фильтр.</summary>
        public void AddItem(IFilterItem item)
        {
            itemList.Add(item);
            // A check box shows its own caption, so only the other conditions get a separate label
            // in front of their control.
            if (!(item is FilterItemCheck))
                panel.Controls.Add(new Label { Text = item.Text, AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            // Период кладётся в сам фильтр (его ищут среди элементов фильтра), прочее - в строку
            // условий.
            if (item.Control is UCPeriod)
            {
                // Docked to the left of the SimpleFilter, beside the panel.
                item.Control.Dock = DockStyle.Left;
                Controls.Add(item.Control);
            }
            else
                panel.Controls.Add(item.Control);
            // Enter in a text condition refreshes the form just as Find does. pluginForm is
            // checked because AddItem can run before Initialize.
            TextBox text = item.Control as TextBox;
            if (text != null)
                text.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter && pluginForm != null)
                        pluginForm.RefreshForm();
                };
        }

        /// <summary>Передаёт значения условий в параметры первой таблицы формы.</summary>
        public void RefreshData()
        {
            // With no form or no first grid, nothing is applied.
            IGridController grid = pluginForm == null ? null : pluginForm.Grid();
            if (grid == null)
                return;
            foreach (IFilterItem item in itemList)
                item.Apply(grid);
        }

        /// <summary>Правка описания фильтра (XML параметров компонента).</summary>
        public void EditParameters(MetaComponent metaComponent)
        {
            // The editor window is disposed when the block ends.
            using (Form form = new Form())
            {
                form.Text = "Условия фильтра";
                form.ClientSize = new Size(480, 320);
                form.StartPosition = FormStartPosition.CenterParent;
                // The raw XML is shown for editing. Only OK writes it back to XmlParameter, and
                // the filter's controls are not rebuilt here.
                TextBox editor = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = metaComponent.MetaNetType.XmlParameter };
                Button ok = new Button { Text = "ОК", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(editor);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() == DialogResult.OK)
                    metaComponent.MetaNetType.XmlParameter = editor.Text;
            }
        }
    }
}
