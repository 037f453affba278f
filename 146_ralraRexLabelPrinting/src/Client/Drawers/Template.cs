/*
 * Describes a printable label template and reads it from XML. A Template holds an ordered list of
 * TemplateEntity items plus a flag for the outer frame. Each entity carries a box, font settings,
 * a format string, an alignment, an optional border and a list of property strings. Deserialize
 * fills one entity from its XML node, and XmlFormatDrawer.Draw later scales the box as percentages
 * of the label and picks a drawing mode from the property list. Font is stored as name, size and
 * style and built lazily, so each of those setters clears the cached Font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.LabelPrinting.Client.Encoders;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.Client.Drawers
{
    /// <summary>
    /// Структура, описывающая шаблон
    /// </summary>
    public class Template
    {
        /// <summary>
        /// Entities are kept in list order, and Draw paints them in this order, so later entries
        /// overlap earlier ones.
        /// </summary>
        private List<TemplateEntity> _templateEntities = new List<TemplateEntity>();

        /// <summary>
        /// Коллекция элементов шаблона
        /// </summary>
        public List<TemplateEntity> TemplateEntities
        {
            get { return _templateEntities; }
            set { _templateEntities = value; }
        }

        /// <summary>
        /// The loaders set this from the SHOW_BORDER value of the root Template element, passing
        /// true as the fallback; when it is true, Draw frames the whole label.
        /// </summary>
        private bool border_show;
        public bool BORDER_SHOW
        {
            get { return border_show; }
            set { border_show = value; }
        }


    }

    /// <summary>
    /// Структура, описывающая элемент шаблона
    /// </summary>
    public class TemplateEntity
    {
        /// <summary>
        /// Перечень возможных стилей рамки элемента шаблона
        /// </summary>
        public enum BorderStyleEnum
        {
            /// <summary>
            /// None is the default value of Border because it is first in the enum, so an entity
            /// keeps it when its XML has no border child.
            /// </summary>
            None, 
            Solid
        }

        #region PrivateFields
        private string _fontName;
        private float _fontSize;
        private FontStyle _fontStyle;
        private string _format;
        private int _x;
        private int _y;
        private int _width;
        private int _height;
        private StringAlignment _stringAligment;
        private Font _font;
        /// <summary>
        /// The order matters: Draw treats the first entry as a mode keyword or property name and
        /// the later entries as its parameters.
        /// </summary>
        private List<string> _properties = new List<string>();
        /// <summary>
        /// This is a public field, not a property; Deserialize sets it only when a border child
        /// node exists, so otherwise it keeps its current value.
        /// </summary>
        public BorderStyleEnum Border;
        #endregion

        #region Properties
        /// <summary>
        /// X
        /// </summary>
        public int X
        {
            get { return _x; }
            set { _x = value; }
        }
        /// <summary>
        /// Y
        /// </summary>
        public int Y
        {
            get { return _y; }
            set { _y = value; } 
        }
        /// <summary>
        /// Width
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// Heigth
        /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Шрифт
        /// </summary>
        [XmlIgnore]
        public Font Font
        {
            get 
            {
                // If building the font throws, the error is logged and null is returned; the next
                // read tries again because _font is still null.
                try
                {
                    // The font is built once and cached. Changing FontName, FontSize or FontStyle
                    // clears the cache, so the next read rebuilds it.
                    if (_font == null)
                    {
                        _font = new Font(_fontName, _fontSize, _fontStyle); 
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Ошибка при получении шрифта. " + ex.Message);
                }
                return _font; 
            }
            set
            {
                // Only name, size and style are kept. The cached _font is cleared, so the next read
                // builds a font from the new values.
                _fontName = value.FontFamily.Name;
                _fontSize = value.Size;
                _fontStyle = value.Style;
                _font = null;
            }
        }

        /// <summary>
        /// Имя шрифта
        /// </summary>
        public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; _font = null; }
        }

        /// <summary>
        /// Размер шрифта
        /// </summary>
        public float FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; _font = null; }
        }

        /// <summary>
        /// Стиль шрифта
        /// </summary>
        public FontStyle FontStyle
        {
            get { return _fontStyle; }
            set { _fontStyle = value; _font = null; }
        }

        /// <summary>
        /// Перечень полей для вывода
        /// </summary>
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
        /// Rectangle
        /// </summary>
        [XmlIgnore]
        public Rectangle Rectangle
        {
            get
            {
                // A new rectangle is built on each read from the stored values, in template units,
                // and Draw scales it to pixels.
                return new Rectangle(_x, _y, _width, _height);
            }
        }

        public StringAlignment StringAlignment
        {
            get { return _stringAligment; }
            set { _stringAligment = value; }
        }
        #endregion


        /// <summary>
        /// Every stored value is replaced from the node except Border, which keeps its earlier
        /// value when the node has no border child.
        /// </summary>
        public void Deserialize(XmlNode node)
        {
            // The cached Font is cleared so that the next read builds one from the values read
            // below.
            _font = null;
            _fontName = Utils.GetString(node, "FontName");
            _fontSize = (float)Utils.GetDecimal(node, "FontSize");
            string fontStyle = Utils.GetString(node, "FontStyle");
            try
            {
                // Enum.Parse accepts one name or comma-separated names such as "Bold, Italic"; any
                // failure, including a missing value, falls back to Regular.
                _fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), fontStyle);
            }
            catch
            {
                _fontStyle = FontStyle.Regular;
            }
            _format = Utils.GetString(node, "Format");
            _x = Utils.GetInt(node, "X");
            _y = Utils.GetInt(node, "Y");
            _width = Utils.GetInt(node, "Width");
            _height = Utils.GetInt(node, "Height");
            string stringAligment = Utils.GetString(node, "StringAlignment");
            // Only CENTER and RIGHT are recognised, in any letter case; RIGHT maps to Far, and
            // LEFT or any other text gives Near.
            switch (stringAligment.ToUpper())
            {
                case "CENTER":
                    _stringAligment = StringAlignment.Center;
                    break;
                case "RIGHT":
                    _stringAligment = StringAlignment.Far;
                    break;
                default:
                    _stringAligment = StringAlignment.Near;
                    break;
            }

            bool hasBorderNode = false;
            // Only direct children are checked, and the name match ignores letter case.
            foreach (XmlNode n in node)
            {
                if (n.Name.ToLower() == "border")
                {
                    hasBorderNode = true;
                }
            }
            if (hasBorderNode)
            {
                var border = Utils.GetString(node, "Border");
                // Here Enum.Parse is case-sensitive and has no fallback, so "Solid" and "None"
                // work while any other text throws out of Deserialize.
                Border = (BorderStyleEnum)Enum.Parse(typeof(BorderStyleEnum), border);
            }

            // A new list is created, so properties from a previous load are not kept.
            _properties = new List<string>();

            // Each string child of Properties is added in document order; for BARCODE, x, Img the
            // list is [BARCODE, x, Img], which Draw routes to barcode drawing.
            foreach (XmlNode n in node.SelectNodes("./Properties/string"))
            {
                _properties.Add(Utils.GetString(n, "."));
            }
        }
    }
}
