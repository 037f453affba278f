using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Оформление текста (шрифт, цвет текста и фона) для выделения строк таблицы; хранится в
    /// настройках как XML. Пустые части (null, Color.Empty) не меняют стиль ячейки.
    /// </summary>
    [Serializable]
    public class TextItem
    {
        public TextItem(Color backColor, Color foreColor, Font font)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            Font = font;
        }

        /// <summary>
        /// Оформление, которое ничего не меняет.
        /// </summary>
        public static TextItem Empty
        {
            get { return new TextItem(Color.Empty, Color.Empty, null); }
        }

        public Color BackColor { get; private set; }

        public Color ForeColor { get; private set; }

        public Font Font { get; private set; }

        public bool IsEmpty
        {
            get { return BackColor.IsEmpty && ForeColor.IsEmpty && Font == null; }
        }

        /// <summary>
        /// Переносит заданные части оформления в стиль ячейки.
        /// </summary>
        public void Apply(DataGridViewCellStyle style)
        {
            if (style == null)
                return;
            if (!BackColor.IsEmpty)
                style.BackColor = BackColor;
            if (!ForeColor.IsEmpty)
                style.ForeColor = ForeColor;
            if (Font != null)
                style.Font = Font;
        }

        /// <summary>
        /// Пишет оформление в узел: BackColor, ForeColor (ARGB) и Font (строка шрифта).
        /// </summary>
        public void Serialize(XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;
            if (!BackColor.IsEmpty)
                node.AppendChild(doc.CreateElement("BackColor")).InnerText = BackColor.ToArgb().ToString(CultureInfo.InvariantCulture);
            if (!ForeColor.IsEmpty)
                node.AppendChild(doc.CreateElement("ForeColor")).InnerText = ForeColor.ToArgb().ToString(CultureInfo.InvariantCulture);
            if (Font != null)
                node.AppendChild(doc.CreateElement("Font")).InnerText = TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(Font);
        }

        /// <summary>
        /// Оформление из узла (Serialize); без узла - Empty.
        /// </summary>
        public static TextItem Deserialize(XmlNode node)
        {
            if (node == null)
                return Empty;
            XmlNode back = node.SelectSingleNode("BackColor");
            XmlNode fore = node.SelectSingleNode("ForeColor");
            XmlNode font = node.SelectSingleNode("Font");
            return new TextItem(
                back == null ? Color.Empty : Color.FromArgb(int.Parse(back.InnerText, CultureInfo.InvariantCulture)),
                fore == null ? Color.Empty : Color.FromArgb(int.Parse(fore.InnerText, CultureInfo.InvariantCulture)),
                font == null ? null : (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(font.InnerText));
        }
    }
}
