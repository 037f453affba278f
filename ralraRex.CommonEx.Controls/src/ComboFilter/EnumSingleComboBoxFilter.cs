using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Условие "колонка FieldName равна значению" из списка вариантов; значение варианта -
    /// литерал SQL (null - без условия).
    /// </summary>
    public class EnumSingleComboBoxFilter : Filter
    {
        private readonly ComboBox comboBox;
        private readonly List<string> values = new List<string>();

        public EnumSingleComboBoxFilter()
        {
            comboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(comboBox);
            Height = comboBox.PreferredHeight;
            comboBox.SelectedIndexChanged += delegate { DoFilterChanged(); };
        }

        public string FieldName { get; set; }

        public void AddItem(string value, string text)
        {
            values.Add(value);
            comboBox.Items.Add(text ?? string.Empty);
            if (comboBox.SelectedIndex < 0)
                comboBox.SelectedIndex = 0;
        }

        public string SelectedValue
        {
            get { return comboBox.SelectedIndex >= 0 ? values[comboBox.SelectedIndex] : null; }
        }

        public override string WhereSection
        {
            get { return SelectedValue == null ? null : string.Format("{0} = {1}", FieldName, SelectedValue); }
        }

        public override void Reset()
        {
            comboBox.SelectedIndex = values.Count > 0 ? 0 : -1;
        }

        public override string ToXML()
        {
            return comboBox.SelectedIndex.ToString();
        }

        public override void FromXML(string xml)
        {
            int index;
            if (int.TryParse(xml, out index) && index >= 0 && index < values.Count)
                comboBox.SelectedIndex = index;
        }
    }
}
