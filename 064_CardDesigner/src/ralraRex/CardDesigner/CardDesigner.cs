/*
 * Models a card layout as a template holding its size, background image settings and a list of
 * fields, and moves it to and from XML. CARD_TEMPLATE.FromXmlFile loads a document,
 * FromXml(XmlDocument) picks the first card element, and FromXml(XmlNode) rebuilds the template
 * and hands each fields/field node to CARD_FIELD.FromXml. Saving runs the other way: ToXmlFile
 * builds a new document, ToXml adds the card element, and each field writes its own child under
 * fields. Writer and reader use the same element names, so a renamed key must change in both.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using ralraRex.MetaData.Core;

namespace ralraRex.CardDesigner
{
	/// <summary>
	/// Загружаемые из БД поля карт
	/// </summary>
	public class CARD_FIELD : CommonEx.Base.ObjectController.IBusinessObject
	{
		Guid idField;		///< ID_FIELD
		bool visible;		///< VISIBLE
		string name;		///< NAME
		string caption;		///< CAPTION
		string sampleValue;	///< SAMPLE_VALUE
		/// <summary>
		/// Location defaults to 0,0 and the font to null, which is what CreateDefault leaves on
		/// every field it builds.
		/// </summary>
		int locationX = 0;	///< LOCATION_X
		int locationY = 0;	///< LOCATION_Y
		Font font = null;	///< FONT

        /// <summary> Создавалось из данных из БД (NAME, CAPTION). Если = True, то свойство WriteOnlyCaption будет отключено </summary>
        private bool fromDb = false;

        /// <summary>
        /// Only RowGuid carries identity here; RowId is always 0 and RowText always empty.
        /// </summary>
        public Guid RowGuid { get { return this.idField; } }
        public long RowId { get { return 0; } }
        public string RowText { get { return String.Empty; } }

        /// <summary>
        /// ID_FIELD
        /// </summary>
        public Guid ID_FIELD { get { return idField; } set { idField = value; } }
		/// <summary>
		/// VISIBLE
		/// </summary>
		public bool VISIBLE { get { return visible; } set { visible = value; } }
		/// <summary>
		/// NAME
		/// </summary>
		public string NAME { get { return name; } set { name = value; } }
		/// <summary>
		/// CAPTION
		/// </summary>
		public string CAPTION { get { return caption; } set { caption = value; } }
		/// <summary>
		/// SAMPLE_VALUE
		/// </summary>
		public string SAMPLE_VALUE { get { return sampleValue; } set { sampleValue = value; } }
		/// <summary>
		/// LOCATION_X
		/// </summary>
		public int LOCATION_X { get { return locationX; } set { locationX = value; } }
		/// <summary>
		/// LOCATION_Y
		/// </summary>
		public int LOCATION_Y { get { return locationY; } set { locationY = value; } }
		/// <summary>
		/// FONT
		/// </summary>
		public Font FONT { get { return font; } set { font = value; } }
        /// <summary>
        /// Создавалось из данных из БД (NAME, CAPTION). Если = True, то свойство WriteOnlyCaption будет отключено
        /// </summary>
        public bool FROM_DB { get { return fromDb; } set { fromDb = value; } }

        /// <summary>
        /// Appends a field element under node with one child per value. ID_FIELD is not written, so
        /// a field read back through FromXml has Guid.Empty. Locations are cast to long and the
        /// font size to decimal, and FromXml reads them back with GetInt and GetDecimal.
        /// </summary>
        public void ToXml(XmlNode node)
		{
			XmlNode fldnode = node.AddNode("field");
			fldnode.AddNode("visible", this.visible);
			fldnode.AddNode("name", this.name);
			fldnode.AddNode("caption", this.caption);
			fldnode.AddNode("sampleValue", this.sampleValue);
			fldnode.AddNode("locationX", (long)this.locationX);
			fldnode.AddNode("locationY", (long)this.locationY);
            fldnode.AddNode("fromDB", this.fromDb);
			// Font keys are written only when a font is set, and FromXml builds a font only from a
			// non-empty fontFamilyName.
			if (this.font != null)
			{
				fldnode.AddNode("fontFamilyName", this.font.FontFamily.Name);
				fldnode.AddNode("fontSize", (decimal)this.font.Size);
				fldnode.AddNode("fontBold", this.font.Bold);
				fldnode.AddNode("fontItalic", this.font.Italic);
				fldnode.AddNode("fontUnderline", this.font.Underline);
			}
		}

		/// <summary>
		/// Чтение таблицы CARD полей 
		/// </summary>
		/// <param name="node"><fields><field ...></field></fields></param>
		/// <returns></returns>
		public static CARD_FIELD FromXml(XmlNode node)
		{
			// Builds a new field from the children of one field node. ID_FIELD keeps its default
			// Guid.Empty.
			CARD_FIELD curField = new CARD_FIELD();
			curField.VISIBLE = node.GetBool("visible");
			curField.NAME = node.GetString("name");
            // Null text values become empty strings, so after a load NAME, CAPTION and
            // SAMPLE_VALUE are never null.
            if (curField.NAME == null)
                curField.NAME = String.Empty;
            curField.CAPTION = node.GetString("caption");
            if (curField.CAPTION == null)
                curField.CAPTION = String.Empty;
            curField.SAMPLE_VALUE = node.GetString("sampleValue");
            if (curField.SAMPLE_VALUE == null)
                curField.SAMPLE_VALUE = String.Empty;
            curField.LOCATION_X = node.GetInt("locationX");
			curField.LOCATION_Y = node.GetInt("locationY");
            curField.FROM_DB = node.GetBool("fromDB");
			// The style flags are OR-ed together. For example, fontBold and fontUnderline set to
			// true give Bold | Underline, and with none set the style stays Regular.
			FontStyle style = FontStyle.Regular;
			if (node.GetBool("fontBold"))
				style |= FontStyle.Bold;
			if (node.GetBool("fontItalic"))
				style |= FontStyle.Italic;
			if (node.GetBool("fontUnderline"))
				style |= FontStyle.Underline;
			float fsize = (float)node.GetDecimal("fontSize");
			// A size of zero or below, which the Font constructor rejects, falls back to 10
			// points.
			if (fsize <= 0)
				fsize = 10;
			string fname = node.GetString("fontFamilyName");
			// With no family name, the style and size read above are discarded and FONT is null.
			curField.FONT = !String.IsNullOrEmpty(fname) ? new Font(fname, fsize, style) : null;
			return curField;
		}
	}
	
	/// <summary>
	/// Загружаемые из БД макеты карт
	/// </summary>
	public class CARD_TEMPLATE : CommonEx.Base.ObjectController.IBusinessObject
	{
		Guid idCardTemplate;
		int cardWidth;
		int cardHeight;
		string bgImageFilename;
		ImageLayout bgImageLayout;
		/// <summary>
		/// This list must be non-null when ToXml(XmlNode) runs, because that method iterates it
		/// without a check. Every factory sets it, but the FIELDS setter can replace it.
		/// </summary>
		List<CARD_FIELD> fields;

        /// <summary>
        /// As in CARD_FIELD, RowId is fixed at 0 and RowText is empty.
        /// </summary>
        public Guid RowGuid { get { return this.idCardTemplate; } }
        public long RowId { get { return 0; } }
        public string RowText { get { return String.Empty; } }

        /// <summary>
        /// ID_CARD_TEMPLATE
        /// </summary>
        public Guid ID_CARD_TEMPLATE { get { return idCardTemplate; } set { idCardTemplate = value; } }
		/// <summary>
		/// CARD_WIDTH
		/// </summary>
		public int CARD_WIDTH { get { return cardWidth; } set { cardWidth = value; } }
		/// <summary>
		/// CARD_HEIGHT
		/// </summary>
		public int CARD_HEIGHT { get { return cardHeight; } set { cardHeight = value; } }
		/// <summary>
		/// BG_IMAGE_FILENAME
		/// </summary>
		public string BG_IMAGE_FILENAME { get { return bgImageFilename; } set { bgImageFilename = value; } }
		/// <summary>
		/// BG_IMAGE_LAYOUT
		/// </summary>
		public ImageLayout BG_IMAGE_LAYOUT { get { return bgImageLayout; } set { bgImageLayout = value; } }
		/// <summary>
		/// Поля макета: FIELDS
		/// </summary>
		public List<CARD_FIELD> FIELDS { get { return fields; } set { fields = value; } }

		/// <summary>
		/// Сохранение в файл
		/// </summary>
		/// <param name="filename">Имя файла</param>
		public void ToXmlFile(string filename)
		{
			// A new document is built on each call, and Save replaces any existing file at
			// filename, so the file holds only this template.
			XmlDocument xmlDoc = new XmlDocument();
			this.ToXml(xmlDoc);
			xmlDoc.Save(filename);
		}

		/// <summary>
		/// Сохранение в XmlDocument
		/// </summary>
		/// <param name="xmlDoc">XmlDocument</param>
		public void ToXml(XmlDocument xmlDoc)
		{
			// The card element created here is the one FromXml(XmlDocument) later finds through
			// //card.
			XmlNode node = xmlDoc.AddNode("card");
			this.ToXml(node);
		}

		/// <summary>
		/// Сохранение как XML-узла
		/// </summary>
		/// <param name="node">XML-узел</param>
		public void ToXml(XmlNode node)
		{
			// These keys mirror those read by FromXml(XmlNode). The layout is stored as its enum
			// name, so ImageLayout.Zoom is written as "Zoom", which Enum.Parse turns back into the
			// same value.
			node.AddNode("cardWidth", (long)this.cardWidth);
			node.AddNode("cardHeight", (long)this.cardHeight);
			node.AddNode("bgImageFilename", this.bgImageFilename);
			node.AddNode("bgImageLayout", Convert.ToString(this.bgImageLayout));
			XmlNode fldsNode = node.AddNode("fields");
			// Fields are written in list order and read back in document order, so their order
			// survives a round trip.
			foreach (CARD_FIELD curField in this.fields)
			{
				curField.ToXml(fldsNode);
			}
		}

		/// <summary>
		/// Создание неинициализированного объекта
		/// </summary>
		private CARD_TEMPLATE()
		{
		}

        /// <summary>
        /// Создание пустого объекта
        /// </summary>
        /// <returns></returns>
        public static CARD_TEMPLATE CreateEmpty()
        {
            // The cast selects the XmlNode overload. A bare null would bind to the more specific
            // XmlDocument overload, which returns null instead of an empty template.
            return FromXml((XmlNode)null);
        }

        /// <summary>
        /// Создание макета карты по умолчанию
        /// </summary>
        /// <returns></returns>
        public static CARD_TEMPLATE CreateDefault()
        {
            // Starts from an empty template and appends 13 fields in a fixed order. Each field
            // keeps location 0,0, no font and VISIBLE false.
            CARD_TEMPLATE result = CreateEmpty();

            CARD_FIELD curField;

            curField = new CARD_FIELD();
            curField.NAME = "NAME";
            curField.CAPTION = "Ф.И.О.";
            curField.SAMPLE_VALUE = "Иванов И. И.";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            // добавить 'BAR_CODE' - поле для вывода штрих-кода
            curField = new CARD_FIELD();
            // BAR_CODE and, further down, CARD_PRINT_DATE are the only defaults left with FROM_DB
            // false. BAR_CODE also gets no SAMPLE_VALUE, so it stays null, unlike fields loaded
            // from XML.
            curField.NAME = "BAR_CODE";
            curField.CAPTION = "Штрих-код";
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "JOB";
            curField.CAPTION = "Должность";
            curField.SAMPLE_VALUE = "Консультант";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "CONTRACTOR";
            curField.CAPTION = "Организация";
            curField.SAMPLE_VALUE = "Здоровье";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "USER";
            curField.CAPTION = "Имя пользователя";
            curField.SAMPLE_VALUE = "UserName";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "COMMENT";
            curField.CAPTION = "Комментарий";
            curField.SAMPLE_VALUE = "Это комментарий";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "CARD_PRINT_DATE";
            curField.CAPTION = "Дата печати бейджа";
            curField.SAMPLE_VALUE = "Дата печати: 10.01.2010";
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "BIRTHDATE";
            curField.CAPTION = "Дата рождения";
            curField.SAMPLE_VALUE = "10.01.1970";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "ADDRESS_REG";
            curField.CAPTION = "Адрес прописки";
            curField.SAMPLE_VALUE = "Рязань, ул. Высоковольтная, д.1, кв.1";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "ADDRESS";
            curField.CAPTION = "Факт. адрес";
            curField.SAMPLE_VALUE = "Рязань, ул. Новоселов, д.1, кв.1";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "INN";
            curField.CAPTION = "ИНН";
            curField.SAMPLE_VALUE = "123456789012345";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "SNILS";
            curField.CAPTION = "СНИЛС";
            curField.SAMPLE_VALUE = "123-456-789 12";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            curField = new CARD_FIELD();
            curField.NAME = "SEX";
            curField.CAPTION = "Пол";
            curField.SAMPLE_VALUE = "Муж";
            curField.FROM_DB = true;
            result.fields.Add(curField);

            return result;
        }

        /// <summary>
        /// Чтение из XML-файла
        /// </summary>
        /// <param name="filename">Имя файла</param>
        /// <returns>Макет карты</returns>
        public static CARD_TEMPLATE FromXmlFile(string filename)
        {
            // A missing file gives a null document, which FromXml(XmlDocument) turns into a null
            // result rather than an exception. A file that exists but is malformed makes Load
            // throw an XmlException.
            XmlDocument xmlDoc = File.Exists(filename) ? new XmlDocument() : null;
			if (xmlDoc != null)
			{
				// Clearing the resolver stops Load from fetching external resources, such as DTDs
				// or entities, that the file refers to.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(filename);
			}
			return FromXml(xmlDoc);
		}

        /// <summary>
        /// Чтение из XmlDocument
        /// </summary>
        /// <param name="xmlDoc">XmlDocument</param>
        /// <returns>Макет карты</returns>
        public static CARD_TEMPLATE FromXml(XmlDocument xmlDoc)
		{
			if(xmlDoc != null)
			{
				// //card matches card elements at any depth. The loop returns on the first match
				// in document order, and with no match the method falls through to null.
				XmlNodeList nodes = xmlDoc.SelectNodes("//card");
				foreach (XmlNode node in nodes)
				{
					return CARD_TEMPLATE.FromXml(node);
				}
			}
			return null;
		}

        /// <summary>
        /// Чтение из XML-узла
        /// </summary>
        /// <param name="node">XML-узел</param>
        /// <returns>Макет карты</returns>
        public static CARD_TEMPLATE FromXml(XmlNode node)
		{
			CARD_TEMPLATE card = new CARD_TEMPLATE();
			// node is null when this is reached from CreateEmpty. GetInt and GetString are
			// extension methods, so they are still called on a null node.
			card.cardWidth = node.GetInt("cardWidth");
			card.cardHeight = node.GetInt("cardHeight");
			card.bgImageFilename = node.GetString("bgImageFilename");
			string tmpBgImageLayout = node.GetString("bgImageLayout");
			// Null or whitespace text selects CardPrinter.DefaultBgImageLayout. Otherwise
			// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not an
			// ImageLayout member.
			if (tmpBgImageLayout != null && tmpBgImageLayout.Trim() != String.Empty)
				card.bgImageLayout = (ImageLayout)(Enum.Parse(typeof(ImageLayout), tmpBgImageLayout));
			else
				card.bgImageLayout = CardPrinter.DefaultBgImageLayout;
			card.fields = new List<CARD_FIELD>();
			// This guard skips the field loop for a null node, so CreateEmpty gets a template with
			// an empty, non-null field list.
			if (node != null)
			{
				// The relative path takes only field elements inside a direct fields child of this
				// card node.
				XmlNodeList fieldNodes = node.SelectNodes("fields/field");
				foreach (XmlNode fldNode in fieldNodes)
				{
					card.fields.Add(CARD_FIELD.FromXml(fldNode));
				}
			}
			return card;
		}
	}
	/// <summary>
	/// Базовый класс форм конструктора карт
	/// </summary>
	public class CardDesignerFormBase : Form
	{
        /// <summary> Конструктор </summary>
		public CardDesignerFormBase()
		{
            // Because the style is set in the base constructor, every derived designer form gets
            // the flag that lets a control accept a BackColor with alpha below 255.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
	}
}
