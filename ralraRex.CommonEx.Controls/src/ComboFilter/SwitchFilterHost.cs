using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Набор именованных условий, каждое включается флажком; WHERE - условия включённых,
    /// соединённые AND. Состояние (включённые и их значения) сохраняется в XML.
    /// </summary>
    public class SwitchFilterHost : UserControl
    {
        private class Entry
        {
            public string Name;
            public Filter Filter;
            public CheckBox Switch;
            public Panel Row;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly FlowLayoutPanel panel;

        public SwitchFilterHost()
        {
            panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            Controls.Add(panel);
        }

        public event EventHandler FilterChanged;

        public void AddFilter(string name, Filter filter)
        {
            CheckBox check = new CheckBox { Text = name, Width = 180, Dock = DockStyle.Left };
            Panel row = new Panel { Width = Math.Max(300, panel.ClientSize.Width - 25), Height = Math.Max(filter.Height, check.PreferredSize.Height) };
            filter.Dock = DockStyle.Fill;
            row.Controls.Add(filter);
            row.Controls.Add(check);
            panel.Controls.Add(row);
            Entry entry = new Entry { Name = name, Filter = filter, Switch = check, Row = row };
            entries.Add(entry);
            check.CheckedChanged += delegate { filter.Enabled = check.Checked; OnFilterChanged(); };
            filter.FilterChanged += delegate { if (check.Checked) OnFilterChanged(); };
            filter.Enabled = false;
        }

        private void OnFilterChanged()
        {
            if (FilterChanged != null)
                FilterChanged(this, EventArgs.Empty);
        }

        /// <summary>Показывает (enabled) или прячет и выключает условие name.</summary>
        public void SetEnabled(string name, bool enabled)
        {
            foreach (Entry entry in entries.Where(e => e.Name == name))
            {
                entry.Row.Visible = enabled;
                if (!enabled)
                    entry.Switch.Checked = false;
            }
        }

        public bool IsActive(string name)
        {
            return entries.Any(e => e.Name == name && e.Switch.Checked && e.Row.Visible);
        }

        public void Activate(string name, bool active)
        {
            foreach (Entry entry in entries.Where(e => e.Name == name))
                entry.Switch.Checked = active;
        }

        public string WhereSection
        {
            get
            {
                List<string> parts = entries.Where(e => e.Switch.Checked && e.Row.Visible)
                    .Select(e => e.Filter.WhereSection)
                    .Where(w => !string.IsNullOrEmpty(w))
                    .Select(w => "(" + w + ")")
                    .ToList();
                return parts.Count == 0 ? null : string.Join(" AND ", parts);
            }
        }

        public void Reset()
        {
            foreach (Entry entry in entries)
            {
                entry.Switch.Checked = false;
                entry.Filter.Reset();
            }
        }

        public string ToXML()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("Filters"));
            foreach (Entry entry in entries)
            {
                XmlElement node = (XmlElement)root.AppendChild(doc.CreateElement("Filter"));
                node.SetAttribute("Name", entry.Name);
                node.SetAttribute("Active", entry.Switch.Checked ? "1" : "0");
                node.InnerText = entry.Filter.ToXML();
            }
            return doc.OuterXml;
        }

        public void FromXML(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement node in doc.SelectNodes("Filters/Filter"))
            {
                Entry entry = entries.FirstOrDefault(e => e.Name == node.GetAttribute("Name"));
                if (entry == null)
                    continue;
                entry.Filter.FromXML(node.InnerText);
                entry.Switch.Checked = node.GetAttribute("Active") == "1";
            }
        }
    }
}
