/*
 * Describes one element of a print template: where it sits, which goods properties feed it, how
 * their values are formatted, and the font and alignment used to draw it. Deserialize fills every
 * stored field from an XML node. Font builds a drawing font from the stored name, size and style
 * on first read and caches it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Xml.Serialization;

namespace ralraRex.ARMDataExchanger.Barcode
{
	public class TemplateEntity
	{
		private string _fontName;
		private float _fontSize;
		private FontStyle _fontStyle;
		private List<string> _properties = new List<string>();
		private string _format;
		private int _x;
		private int _y;
		private int _width;
		private int _height;
		private StringAlignment _stringAligment;

		private Font _font;

		/// <summary>
		/// The drawer reads X, Y, Width and Height as percentages of the page margins, not as
		/// pixels.
		/// </summary>
		public int X
		{
			get { return _x; }
			set { _x = value; }
		}
		public int Y
		{
			get { return _y; }
			set { _y = value; }
		}
		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}
		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		/// <summary>
		/// If building the font throws, the error is logged and null is returned; nothing is
		/// cached, so the next read tries again.
		/// </summary>
		[XmlIgnore()]
		public Font Font
		{
			get
			{
				try
				{
					if (_font == null)
						_font = new Font(_fontName, _fontSize, _fontStyle);
				}
				catch (Exception ex)
				{
					Logger.Error(String.Format("Ошибка при получении шрифта. {0}", ex.Message));
				}

				return _font;
			}
			set
			{
				// Only the parts are stored; the cached font is reset, so the next read builds
				// the new font.
				_fontName = value.FontFamily.Name;
				_fontSize = value.Size;
				_fontStyle = value.Style;
				_font = null;
			}
		}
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


		/// <summary>
		/// The drawer reads this list as a mode: a single BARCODE entry, IMAGE followed by a file
		/// path, or names of goods properties that fill Format.
		/// </summary>
		public List<string> Properties
		{
			get { return _properties; }
			set { _properties = value; }
		}

		public string Format
		{
			get { return _format; }
			set { _format = value; }
		}

		[XmlIgnore()]
		public Rectangle Rectangle
		{
			get { return new Rectangle(_x, _y, _width, _height); }
		}

		public StringAlignment StringAlignment
		{
			get { return _stringAligment; }
			set { _stringAligment = value; }
		}

		public void Deserialize(XmlNode node)
		{
			_fontName = Utils.GetString(node, "FontName");
			_fontSize = (float)Utils.GetDecimal(node, "FontSize");
			string fontStyle = Utils.GetString(node, "FontStyle");
			// Only the exact texts Bold and Italic are recognised; any other value, including a
			// combined style, gives Regular.
			switch (fontStyle)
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

			string stringAlignment = Utils.GetString(node, "StringAlignment");

			// Center and Far map directly; anything else falls back to Near.
			switch (stringAlignment)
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

			// The list is replaced rather than appended to, so reading a node again keeps no old
			// entries.
			_properties = new List<string>();

			foreach (XmlNode subNode in node.SelectNodes("./Properties/string"))
				_properties.Add(Utils.GetString(subNode, "."));
		}
	}
}
