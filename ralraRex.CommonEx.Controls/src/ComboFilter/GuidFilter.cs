using System;
using System.Windows.Forms;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Условие "колонка FieldName равна GUID" по введённому тексту; текст не GUID - без условия.
    /// </summary>
    public class GuidFilter : Filter
    {
        private readonly TextBox textBox;

        public GuidFilter(string caption, string fieldName)
        {
            Caption = caption;
            FieldName = fieldName;
            textBox = new TextBox { Dock = DockStyle.Fill };
            Controls.Add(textBox);
            Height = textBox.PreferredHeight;
            textBox.TextChanged += delegate { DoFilterChanged(); };
        }

        public string FieldName { get; set; }

        public override string WhereSection
        {
            get
            {
                Guid guid;
                return Guid.TryParse(textBox.Text.Trim(), out guid) ? string.Format("{0} = '{1}'", FieldName, guid) : null;
            }
        }

        public override void Reset()
        {
            textBox.Text = string.Empty;
        }

        public override string ToXML()
        {
            return textBox.Text;
        }

        public override void FromXML(string xml)
        {
            textBox.Text = xml ?? string.Empty;
        }
    }
}
