/*
 * Base editor for settings stored as raw XML or JSON text. The value is shown unchanged in a
 * monospaced, non-wrapping text box and written back verbatim. ValidateValues parses it only to
 * reject malformed markup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json.Linq;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Редактор настройки, значение которой - документ XML или JSON: текст значения правится как
    /// есть и перед сохранением проверяется на правильность разметки.
    /// </summary>
    public abstract class UCSysOptionStructuredValue : UserControl, ISysOptionEditor
    {
        private TextBox txtValue;

        protected UCSysOptionStructuredValue()
        {
            txtValue = new TextBox
            {
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9F),
                Name = "txtValue"
            };
            Controls.Add(txtValue);
            Size = new Size(480, 260);
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            // The trim only decides which format to check; Control2Object saves the untrimmed
            // text.
            string text = txtValue.Text.Trim();
            try
            {
                // The first character chooses the parser: "<" means XML, and "{" or "[" means
                // JSON. Anything else, including empty text, passes unchecked. For example, {"a":1
                // fails in JToken.Parse.
                if (text.StartsWith("<"))
                    new XmlDocument().LoadXml(text);
                else if (text.StartsWith("{") || text.StartsWith("["))
                    JToken.Parse(text);
            }
            catch (Exception ex)
            {
                // The parser's exception is kept as InnerException so the caller can still reach
                // it.
                return new Exception("Значение настройки содержит ошибку: " + ex.Message, ex);
            }
            return null;
        }

        public void Object2Control(SYS_OPTION item)
        {
            txtValue.Text = item.VALUE;
        }

        public void Control2Object(SYS_OPTION item)
        {
            item.VALUE = txtValue.Text;
        }
    }
}
