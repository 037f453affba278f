/*
 * Lets users reorder the Tab order of selected controls on a form, and keeps that order through
 * handlers supplied by the form's owner. The constructor collects, by reflection, fields marked
 * with ControlNameAttribute on the form and on nested user controls, and records each control's
 * TabIndex at that moment as its default. Apply and ShowSettings ask the Load handler for saved
 * XML and map its CONTROL NAME entries back to collected controls. They then hand the recorded
 * TabIndex values out again in the new order. ShowSettings lets the user move entries, passes the
 * result to Save and applies it; Reset restores the defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.TabOrder
{
    /// <summary>
    /// Настраиваемый порядок обхода элементов формы: элементы - поля формы с атрибутом
    /// ControlName; порядок хранит владелец формы (события Load, Save, Reset) в XML вида
    /// TAB_ORDER/CONTROL(NAME).
    /// </summary>
    public class TabOrderManager
    {
        private readonly Form form;
        /// <summary>
        /// Collected controls with their display names, in collection order, each control once.
        /// </summary>
        private readonly List<KeyValuePair<Control, string>> controls = new List<KeyValuePair<Control, string>>();
        /// <summary>
        /// TabIndex of each control when it was collected. These are the only numbers Apply hands
        /// out and the values Reset restores. The dictionary also serves as the already-collected
        /// check.
        /// </summary>
        private readonly Dictionary<Control, int> defaultOrder = new Dictionary<Control, int>();

        /// <summary>
        /// Collection happens once, here. Controls marked later are not managed.
        /// </summary>
        public TabOrderManager(Form form)
        {
            this.form = form;
            Collect(form, new HashSet<Control>());
        }

        /// <summary>
        /// Собирает поля владельца с атрибутом ControlName, затем - поля вложенных в него
        /// пользовательских элементов (фильтры, панели), у которых такие поля тоже есть.
        /// </summary>
        private void Collect(Control owner, HashSet<Control> visited)
        {
            // The visited set keeps an owner from being collected twice.
            if (!visited.Add(owner))
                return;
            // Walks from the concrete type up to Control, excluding Control itself. DeclaredOnly
            // reads each field once, from the type that declares it, which includes private fields
            // of base forms.
            for (Type type = owner.GetType(); type != null && type != typeof(Control); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ControlNameAttribute attribute = (ControlNameAttribute)Attribute.GetCustomAttribute(field, typeof(ControlNameAttribute));
                    Control control = attribute == null ? null : field.GetValue(owner) as Control;
                    // Skips unmarked fields, null values, attributes with TabStop false, and
                    // controls already collected.
                    if (control == null || !attribute.TabStop || defaultOrder.ContainsKey(control))
                        continue;
                    controls.Add(new KeyValuePair<Control, string>(control, attribute.Name));
                    defaultOrder[control] = control.TabIndex;
                }
            }
            CollectChildren(owner, visited);
        }

        /// <summary>
        /// Descends through plain containers to reach UserControls. A UserControl is itself
        /// collected when its class carries the attribute.
        /// </summary>
        private void CollectChildren(Control container, HashSet<Control> visited)
        {
            foreach (Control child in container.Controls)
            {
                if (child is UserControl)
                {
                    ControlNameAttribute attribute = (ControlNameAttribute)Attribute.GetCustomAttribute(child.GetType(), typeof(ControlNameAttribute));
                    if (attribute != null && attribute.TabStop && !defaultOrder.ContainsKey(child))
                    {
                        controls.Add(new KeyValuePair<Control, string>(child, attribute.Name));
                        defaultOrder[child] = child.TabIndex;
                    }
                    // Every UserControl is searched for marked fields, with or without an
                    // attribute of its own.
                    Collect(child, visited);
                }
                else if (child.HasChildren)
                {
                    CollectChildren(child, visited);
                }
            }
        }

        /// <summary>Нужен сохранённый порядок.</summary>
        public event TabOrderManagerEventHandler Load;

        /// <summary>Порядок изменён пользователем и должен быть сохранён.</summary>
        public event TabOrderManagerEventHandler Save;

        /// <summary>Пользователь вернул порядок по умолчанию.</summary>
        public event EventHandler Reset;

        /// <summary>Применяет сохранённый порядок к элементам формы.</summary>
        public void Apply()
        {
            // The Load handler fills args.Doc. Without a handler the document stays empty,
            // ReadOrder returns nothing, and Apply changes nothing.
            TabOrderManagerEventArgs args = new TabOrderManagerEventArgs(new XmlDocument());
            TabOrderManagerEventHandler load = Load;
            if (load != null)
                load(this, args);
            Apply(ReadOrder(args.Doc));
        }

        /// <summary>
        /// Matches NAME against Control.Name, not the display name. Unknown names and repeated
        /// entries are skipped.
        /// </summary>
        private List<Control> ReadOrder(XmlDocument doc)
        {
            List<Control> order = new List<Control>();
            if (doc == null || doc.DocumentElement == null)
                return order;
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("CONTROL"))
            {
                string name = node.Attributes["NAME"] == null ? null : node.Attributes["NAME"].Value;
                KeyValuePair<Control, string> item = controls.Find(c => c.Key.Name == name);
                if (item.Key != null && !order.Contains(item.Key))
                    order.Add(item.Key);
            }
            return order;
        }

        /// <summary>
        /// Элементы из order получают по порядку наименьшие номера обхода своих элементов, прочие
        /// идут за ними в прежнем порядке.
        /// </summary>
        private void Apply(List<Control> order)
        {
            // With no saved order, every TabIndex is left as it is.
            if (order.Count == 0)
                return;
            List<Control> all = controls.ConvertAll(c => c.Key);
            // indexes are the recorded defaults in ascending order.
            all.Sort((a, b) => defaultOrder[a].CompareTo(defaultOrder[b]));
            List<int> indexes = all.ConvertAll(c => defaultOrder[c]);
            // Saved controls come first, then the rest in default order. For example, with
            // defaults A=1, B=4, C=7 and a saved order [C], the result is C=1, A=4, B=7. Controls
            // outside the managed set keep their numbers.
            List<Control> sorted = new List<Control>(order);
            foreach (Control control in all)
            {
                if (!sorted.Contains(control))
                    sorted.Add(control);
            }
            for (int i = 0; i < sorted.Count; i++)
                sorted[i].TabIndex = indexes[i];
        }

        /// <summary>
        /// Produces the TAB_ORDER/CONTROL NAME layout that ReadOrder reads back, naming controls by
        /// Control.Name.
        /// </summary>
        private XmlDocument WriteOrder(List<Control> order)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("TAB_ORDER");
            foreach (Control control in order)
            {
                XmlElement node = (XmlElement)root.AddNode("CONTROL");
                node.SetAttribute("NAME", control.Name);
            }
            return doc;
        }

        /// <summary>
        /// Окно настройки порядка обхода: порядок меняется кнопками вверх/вниз, сохраняется или
        /// сбрасывается.
        /// </summary>
        public void ShowSettings()
        {
            TabOrderManagerEventArgs args = new TabOrderManagerEventArgs(new XmlDocument());
            TabOrderManagerEventHandler load = Load;
            if (load != null)
                load(this, args);
            // The list shows the saved order first, then the remaining controls by their current
            // TabIndex.
            List<Control> order = ReadOrder(args.Doc);
            List<Control> all = controls.ConvertAll(c => c.Key);
            all.Sort((a, b) => a.TabIndex.CompareTo(b.TabIndex));
            foreach (Control control in all)
            {
                if (!order.Contains(control))
                    order.Add(control);
            }

            using (Form dialog = new Form())
            {
                dialog.Text = "Порядок перехода по полям";
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ClientSize = new Size(360, 320);
                ListBox list = new ListBox { Dock = DockStyle.Fill };
                // Each entry carries the control and its display name; DisplayMember shows the
                // name.
                foreach (Control control in order)
                    list.Items.Add(new KeyValuePair<Control, string>(control, controls.Find(c => c.Key == control).Value));
                list.DisplayMember = "Value";
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
                Button up = new Button { Text = "Вверх" };
                Button down = new Button { Text = "Вниз" };
                Button reset = new Button { Text = "Сбросить" };
                Button ok = new Button { Text = "ОК", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
                up.Click += (s, e) => Move(list, -1);
                down.Click += (s, e) => Move(list, 1);
                // The owner is notified first, then the defaults are restored. The dialog closes
                // with Cancel, so nothing is saved or applied afterwards.
                reset.Click += (s, e) =>
                {
                    EventHandler handler = Reset;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                    foreach (KeyValuePair<Control, string> item in controls)
                        item.Key.TabIndex = defaultOrder[item.Key];
                    dialog.DialogResult = DialogResult.Cancel;
                };
                buttons.Controls.AddRange(new Control[] { up, down, reset, ok, cancel });
                dialog.Controls.Add(list);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                // Cancel or closing the window leaves both the saved order and the TabIndex values
                // unchanged.
                if (dialog.ShowDialog(form) != DialogResult.OK)
                    return;
                // The result holds every collected control, so the saved order names all of them.
                List<Control> result = new List<Control>();
                foreach (KeyValuePair<Control, string> item in list.Items)
                    result.Add(item.Key);
                TabOrderManagerEventHandler save = Save;
                if (save != null)
                    save(this, new TabOrderManagerEventArgs(WriteOrder(result)));
                // Save runs before the order is applied to the controls.
                Apply(result);
            }
        }

        /// <summary>
        /// Moves the selected entry by step and keeps it selected. Nothing happens when there is no
        /// selection or the move would pass an end; for example, index 0 with step -1 is ignored.
        /// </summary>
        private static void Move(ListBox list, int step)
        {
            int index = list.SelectedIndex;
            int target = index + step;
            if (index < 0 || target < 0 || target >= list.Items.Count)
                return;
            object item = list.Items[index];
            list.Items.RemoveAt(index);
            list.Items.Insert(target, item);
            list.SelectedIndex = target;
        }
    }
}
