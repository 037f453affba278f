using System;
using System.Reflection;
using System.Xml;

namespace ralraRex.DbRevision.Client
{
	/// <summary>
	/// Атрибут для имени свойства
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	class DisplayNameAttribute : Attribute
	{
		/// <summary>Имя свойства</summary>
		private string name;
		/// <summary>Формат отображиния значения</summary>
		private string format;

		/// <summary>Имя свойства для отображения</summary>
		public string Name
		{
			get { return name; }
		}
		/// <summary>Формат отображения значения свойства</summary>
		public string Format 
		{
			get { return format; }
		}
		/// <summary>Конструктор по умолчанию</summary>
		/// <param name="name">Имя свойства</param>
		public DisplayNameAttribute(string name)
		{
			this.name = name;
			// An empty format makes DisplayValue use plain "{0}" formatting.
			this.format = string.Empty;
		}
		/// <summary>Конструктор по умолчанию</summary>
		/// <param name="name">Имя свойства</param>
		/// <param name="format">Формат отображения свойства</param>
		public DisplayNameAttribute(string name, string format)
		{
			this.name = name;
			this.format = format;
		}
		/// <summary>Отображает значение согласно заданному формату</summary>
		/// <param name="value">Отображаемое значение</param>
		/// <param name="nullValue">true-для пустых GUID-строк false-обычные строки</param>
		/// <returns>Строка для отображения значения</returns>
		public string DisplayValue(Object value, bool nullValue)
		{
			// Null values, such as a missing string field, are shown as an empty string.
			if (value == null)
			{
				return string.Empty;
			}
			// DateTime.MinValue marks a date that was absent or empty in the reply, so it is shown
			// blank rather than as 01.01.0001.
			if (value is DateTime && ((DateTime)value) == DateTime.MinValue)
			{
				return string.Empty;
			}
			// Checked after null and MinValue, so a true flag blanks every value, including
			// non-empty numbers and dates.
			if (nullValue)
			{
				return string.Empty;
			}

			// An empty format yields "{0}" and a format such as "n2" yields "{0:n2}"; with the
			// current culture, 1234.5 under "n2" gives "1 234,50" or "1,234.50".
			return string.Format("{0" + (string.IsNullOrEmpty(format) ? string.Empty : string.Format(":{0}", format)) + "}", value);
		}
	}

	/// <summary>Класс для получения итоговых данных по документу</summary>
	class CHECKSUM_DATA
	{
		/// <summary>Тип документа</summary>
		private string doc_type;
		/// <summary>Идентификатор контрагента</summary>
		private Guid id_contractor;
		/// <summary>Идентификатор документа</summary>
		private Guid id_document;
		/// <summary>Номер</summary>
		private string doc_num;
		/// <summary>Дата</summary>
		private DateTime doc_date;
		/// <summary>Состояние документа</summary>
		private string doc_state;
		/// <summary>Сумма</summary>
		private decimal sum_sal;
		/// <summary>Количество строк в документе</summary>
		private int count_items;
		/// <summary>Сумма по полю общего количества - сумма колонок процессов</summary>
		private decimal count_qty;
		/// <summary>Сумма по полю прихода</summary>
		private decimal qty_add;
		/// <summary>Сумма по полю расхода</summary>
		private decimal qty_sub;
		/// <summary>Сумма по полю резерва</summary>
		private decimal qty_res;
		/// <summary>Сумма по полю на сумму прихода</summary>
		private decimal sum_add;
		/// <summary>Сумма по полю на сумму расхода</summary>
		private decimal sum_sub;
		/// <summary>Сумма ккдки по документу</summary>
		private decimal sum_dis;

		/// <summary>Тип документа</summary>
		public string DOC_TYPE
		{
			get { return doc_type; }
		}
		/// <summary>Идентификатор контрагента</summary>
		public Guid ID_CONTRACTOR
		{
			get { return id_contractor; }
		}
		/// <summary>Идентификатор документа</summary>
		public Guid ID_DOCUMENT
		{
			get { return id_document; }
		}
		/// <summary>Номер</summary>
		[DisplayName("Номер")]
		public string DOC_NUM
		{
			get { return doc_num; }
		}
		/// <summary>Дата</summary>
		[DisplayName("Дата", "dd.MM.yyyy")]
		public DateTime DOC_DATE
		{
			get { return doc_date; }
		}
		/// <summary>Состояние документа</summary>
		[DisplayName("Состояние")]
		public string DOC_STATE
		{
			get { return doc_state; }
		}
		/// <summary>Сумма</summary>
		[DisplayName("Сумма", "n2")]
		public decimal SUM_SAL
		{
			get { return sum_sal; }
		}
		/// <summary>Количество строк в документе</summary>
		[DisplayName("Количество строк", "n0")]
		public int COUNT_ITEMS
		{
			get { return count_items; }
		}
		/// <summary>Сумма по полю общего количества - сумма колонок процессов</summary>
		[DisplayName("Сумма по количеству товара", "n2")]
		public decimal COUNT_QTY
		{
			get { return count_qty; }
		}
		/// <summary>Сумма по полю прихода</summary>
		[DisplayName("Количество по приходу", "n2")]
		public decimal QTY_ADD
		{
			get { return qty_add; }
		}
		/// <summary>Сумма по полю расхода</summary>
		[DisplayName("Количество по расходу", "n2")]
		public decimal QTY_SUB
		{
			get { return qty_sub; }
		}
		/// <summary>Сумма по полю резерва</summary>
		[DisplayName("Количество по резерву", "n2")]
		public decimal QTY_RES
		{
			get { return qty_res; }
		}
		/// <summary>Сумма по полю на сумму прихода</summary>
		[DisplayName("Сумма по приходу", "n2")]
		public decimal SUM_ADD
		{
			get { return sum_add; }
		}
		/// <summary>Сумма по полю на сумму расхода</summary>
		[DisplayName("Сумма по расходу", "n2")]
		public decimal SUM_SUB
		{
			get { return sum_sub; }
		}
		/// <summary>Сумма ккдки по документу</summary>
		[DisplayName("Сумма скидки", "n2")]
		public decimal SUM_DIS
		{
			get { return sum_dis; }
		}

		/// <summary>Загрузка данных из XML-строки</summary>
		/// <param name="doc">XML-строка запроса</param>
		public void FromXml(XmlDocument doc)
		{
			// A null document or a missing root returns without touching the fields, so earlier
			// values stay.
			if (doc == null)
			{
				return;
			}

			// Only a root element named exactly "XML" is read; any other root leaves every field
			// at its default.
			XmlNode xRoot = doc.SelectSingleNode("XML");
			if(xRoot == null)
			{
				return;
			}

			// Each field is overwritten on every call that finds the root, so a reused instance
			// holds only the latest reply.
			doc_type = ralraRex.MetaData.Core.Utils.GetString(xRoot, "DOC_TYPE");
			id_contractor = ralraRex.MetaData.Core.Utils.GetGuid(xRoot, "ID_CONTRACTOR");
			id_document = ralraRex.MetaData.Core.Utils.GetGuid(xRoot, "ID_DOCUMENT");
			doc_num = ralraRex.MetaData.Core.Utils.GetString(xRoot, "DOC_NUM");
			doc_date = ralraRex.MetaData.Core.Utils.GetDate(xRoot, "DOC_DATE");
			doc_state = ralraRex.MetaData.Core.Utils.GetString(xRoot, "DOC_STATE");
			sum_sal = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "SUM_SAL");
			count_items = ralraRex.MetaData.Core.Utils.GetInt(xRoot, "COUNT_ITEMS");
			count_qty = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "COUNT_QTY");
			qty_add = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "QTY_ADD");
			qty_sub = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "QTY_SUB");
			qty_res = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "QTY_RES");
			sum_add = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "SUM_ADD");
			sum_sub = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "SUM_SUB");
			sum_dis = ralraRex.MetaData.Core.Utils.GetDecimal(xRoot, "SUM_DIS");
		}

		/// <summary>Отображает итоговые данные в виде строки</summary>
		/// <returns>Строка, содержащая информацию об итоговой информации документа</returns>
		public override string ToString()
		{
			// GetProperties does not guarantee declaration order, so the line order of the output
			// rests on reflection.
			PropertyInfo[] properties = this.GetType().GetProperties();
			String data = String.Empty;
			foreach (PropertyInfo property in properties)
			{
				// Properties without DisplayNameAttribute, such as DOC_TYPE and the two
				// identifiers, are left out of the text.
				DisplayNameAttribute attribute = (DisplayNameAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute));
				if (attribute != null)
				{
					object value = property.GetValue(this, null);
					// Every labelled value is blanked when ID_DOCUMENT is Guid.Empty, so a reply
					// without a document identifier gives labels with empty values.
					data += String.Format("{2}{0}: {1}", attribute.Name, attribute.DisplayValue(value, ID_DOCUMENT == Guid.Empty), String.IsNullOrEmpty(data)?String.Empty:"\r\n");
				}
			}
			return data;
		}
	}
}
