using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Дополнительное свойство объекта: название, тип значения (TYPE: имя типа SQL или ENUM), порядок
	/// показа и значение у редактируемого объекта. У свойства-перечисления ENUM_VALUES хранит его
	/// значения XML-ом, по элементу на значение.
	/// </summary>
	[Serializable]
	public class ATTRIBUTE : IBusinessObject
	{
		private List<AttributePermision> permisions = new List<AttributePermision>();

		public Guid ID_ATTRIBUTE { get; set; }

		public string NAME { get; set; }

		public string TYPE { get; set; }

		public int SEQUENCE { get; set; }

		/// <summary>
		/// Дата удаления; DateTime.MinValue у действующего свойства.
		/// </summary>
		public DateTime DATE_DELETED { get; set; }

		public string ENUM_VALUES { get; set; }

		/// <summary>
		/// Значение свойства у объекта.
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// Значения перечисления, которые можно выбрать.
		/// </summary>
		public List<string> Items { get; set; }

		public List<AttributePermision> Permisions
		{
			get { return permisions; }
			set { permisions = value; }
		}

		/// <summary>
		/// The values of the enumeration held in ENUM_VALUES: the text of each element that has no
		/// child elements, in document order; none when ENUM_VALUES is empty.
		/// </summary>
		public List<string> GetEnumValues()
		{
			List<string> values = new List<string>();
			if (string.IsNullOrWhiteSpace(ENUM_VALUES))
				return values;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<ENUM_VALUES>" + ENUM_VALUES + "</ENUM_VALUES>");
			foreach (XmlElement element in doc.DocumentElement.SelectNodes("//*[not(*)]"))
			{
				if (element != doc.DocumentElement)
					values.Add(element.InnerText);
			}
			return values;
		}

		#region IBusinessObject
		/// <summary>
		/// У свойства нет числового ключа: строку списка находит RowGuid.
		/// </summary>
		public long RowId
		{
			get { return 0; }
		}

		public Guid RowGuid
		{
			get { return ID_ATTRIBUTE; }
		}

		public string RowText
		{
			get { return NAME; }
		}
		#endregion
	}
}
