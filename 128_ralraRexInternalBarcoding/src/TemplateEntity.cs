/*
 * Describes one positioned element of a price-tag or label template. It holds a rectangle, a font,
 * a text alignment, a format string and a list of names that tell XmlFormatDrawer what to render.
 * XmlSerializer can fill it through its public properties, or Deserialize can fill it from an
 * XmlNode read by hand. Font is excluded from serialization and is rebuilt lazily from the stored
 * name, size and style.
 */
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Xml.Serialization;
using System;
namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// In XmlFormatDrawer, the Properties list selects the kind of element. A single BORDER draws a
    /// frame, a single BARCODE draws the barcode, and IMAGE followed by a file path draws a
    /// picture. Anything else is a list of BARCODE_GOODS property names whose values are fed into
    /// Format.
    /// </summary>
    public class TemplateEntity 
    {
        private string _fontName;
        private float _fontSize;
        private FontStyle _fontStyle;
        private string _format;
        /// <summary>
        /// X, Y, Width and Height are read by XmlFormatDrawer as percentages of the print area, so
        /// Width 50 takes half of it.
        /// </summary>
        private int _x;
        private int _y;
        private int _width;
        private int _height;

        private StringAlignment _stringAligment;

        /// <summary>
        /// Координата X
        /// </summary>
        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        /// <summary>
        /// Координата Y
        /// </summary>
        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Ширина
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Высота
        /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        //Шрифт
        private Font _font;

        /// <summary>
        /// Only FontName, FontSize and FontStyle reach the XML; the Font object itself is never
        /// written.
        /// </summary>
        [XmlIgnore]
        public Font Font
        {
            get
            {
                // The font is built on the first read and cached. If construction throws, for
                // example because the size is zero or negative, the error is logged and null is
                // returned, and the next read tries again.
                try
                {
                    if(_font == null)
                        _font = new Font(_fontName, _fontSize, _fontStyle);
                }
                catch (Exception ex)
                {
                    Logger.Error("Ошибка при получении шрифта. " + ex.Message);
                }
                return _font;
            }
            set 
            { 
                // The setter stores name, size and style and resets the cached _font,
                // so the next read builds the new font.
                _fontName = value.FontFamily.Name;
                _fontSize = value.Size;
                _fontStyle = value.Style;
                _font = null;
            }
        }

        /// <summary>
        /// Setting FontName, FontSize or FontStyle changes only the stored field; an already cached
        /// Font stays in use until the Font property is assigned.
        /// </summary>
        public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }

        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; }
        }

        //Cвойства которые мы выводим
        private List<string> _properties = new List<string>();

        public List<string> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Формат
        /// </summary>
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        /// <summary>
        /// The rectangle is rebuilt on every read from the four coordinate fields, which are
        /// serialized on their own.
        /// </summary>
        [XmlIgnore]
        public Rectangle Rectangle
        {
            get { return new Rectangle(_x, _y, _width, _height); }
        }

        /// <summary>
        /// Выравнивание текста
        /// </summary>
        public StringAlignment StringAlignment
        {
            get { return _stringAligment; }
            set { _stringAligment = value; }
        }

        /// <summary>
        /// Десиарелизация
        /// </summary>
        /// <param name="node"></param>
        public void Deserialize(XmlNode node)
        {
            _fontName = Utils.GetString(node, "FontName");
            _fontSize = (float)Utils.GetDecimal(node, "FontSize");
            // Only Bold and Italic are recognized; any other text, including a combined value such
            // as "Bold, Italic", becomes Regular.
            switch(Utils.GetString(node, "FontStyle"))
            {
                case "Bold":
                    _fontStyle = FontStyle.Bold;
                    break;
                case "Italic":
                    _fontStyle = FontStyle.Italic;
                    break;
                default:
                    _fontStyle = FontStyle.Regular;
                    break;
            }
            _format = Utils.GetString(node, "Format");
            _x = Utils.GetInt(node, "X");
            _y = Utils.GetInt(node, "Y");
            _width = Utils.GetInt(node, "Width");
            _height = Utils.GetInt(node, "Height");
            // Center and Far are recognized; any other value, including an empty one, gives Near.
            switch (Utils.GetString(node, "StringAlignment"))
            {
                case "Center":
                    _stringAligment = StringAlignment.Center;
                    break;
                case "Far":
                    _stringAligment = StringAlignment.Far;
                    break;
                default:
                    _stringAligment = StringAlignment.Near;
                    break;
            }

            // The query follows the layout XmlSerializer uses for a List of strings: a Properties
            // element with one string child per item.
            XmlNodeList xnl = node.SelectNodes("./Properties/string");
            // A new list replaces the old one, so calling Deserialize again does not add to
            // earlier entries.
            _properties = new List<string>();
            foreach (XmlNode child in xnl)
            {
                _properties.Add(Utils.GetString(child, "."));
            }
        }
    }
}
