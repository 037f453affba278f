using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ralraRex.Dictionary.BusinessObjects.Bonuses
{
	/// <summary>
	/// Настройки задачи восстановления доходности строк чеков (расчёта бонусов): вид и назначение
	/// восстановления, контрагент, коды маркетинговых мероприятий и период - заданный явно или
	/// последние PERIOD_DAYS дней (AUTO_CALCULATE_DATE). Хранятся в XML-настройках задачи.
	/// </summary>
	[Serializable]
	public class CHEQUE_ITEM_PROFIT_RESTORE
	{
		private List<string> marketCodeList = new List<string>();

		public CHEQUE_ITEM_PROFIT_RESTORE()
		{
			PERIOD_DAYS = 90;
		}

		/// <summary>
		/// The settings read from the task's settings node; a value the node lacks keeps its
		/// default.
		/// </summary>
		public CHEQUE_ITEM_PROFIT_RESTORE(XmlNode root)
			: this()
		{
			RESTORE_TYPE = ReadInt(root, "RESTORE_TYPE", RESTORE_TYPE);
			RESTORE_DESTINATION = ReadInt(root, "RESTORE_DESTINATION", RESTORE_DESTINATION);
			PERIOD_DAYS = ReadInt(root, "PERIOD_DAYS", PERIOD_DAYS);
			XmlNode node = root.SelectSingleNode("ID_CONTRACTOR_GLOBAL");
			if (node != null && node.InnerText.Length > 0)
				ID_CONTRACTOR_GLOBAL = new Guid(node.InnerText);
			node = root.SelectSingleNode("AUTO_CALCULATE_DATE");
			if (node != null && node.InnerText.Length > 0)
				AUTO_CALCULATE_DATE = XmlConvert.ToBoolean(node.InnerText);
			foreach (XmlNode code in root.SelectNodes("MARKET_CODE_LIST/CODE"))
				marketCodeList.Add(code.InnerText);
		}

		public int RESTORE_TYPE { get; set; }

		public int RESTORE_DESTINATION { get; set; }

		/// <summary>
		/// Контрагент; Guid.Empty - все.
		/// </summary>
		public Guid ID_CONTRACTOR_GLOBAL { get; set; }

		/// <summary>
		/// Период считается при запуске: последние PERIOD_DAYS дней по вчерашний день.
		/// </summary>
		public bool AUTO_CALCULATE_DATE { get; set; }

		public int PERIOD_DAYS { get; set; }

		public DateTime DATE_FROM { get; set; }

		public DateTime DATE_TO { get; set; }

		/// <summary>
		/// Коды маркетинговых мероприятий.
		/// </summary>
		public List<string> MARKET_CODE_LIST
		{
			get { return marketCodeList; }
			set { marketCodeList = value; }
		}

		/// <summary>
		/// Sets the period to the PERIOD_DAYS days that end with yesterday: DATE_TO is the start of
		/// today, DATE_FROM lies PERIOD_DAYS days before it.
		/// </summary>
		public void CalculateDate()
		{
			DATE_TO = DateTime.Today;
			DATE_FROM = DATE_TO.AddDays(-PERIOD_DAYS);
		}

		/// <summary>
		/// Writes the settings as child nodes of the task's settings node, the form the XmlNode
		/// constructor reads.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Write(root, "RESTORE_TYPE", RESTORE_TYPE.ToString(CultureInfo.InvariantCulture));
			Write(root, "RESTORE_DESTINATION", RESTORE_DESTINATION.ToString(CultureInfo.InvariantCulture));
			Write(root, "ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL.ToString());
			Write(root, "AUTO_CALCULATE_DATE", XmlConvert.ToString(AUTO_CALCULATE_DATE));
			Write(root, "PERIOD_DAYS", PERIOD_DAYS.ToString(CultureInfo.InvariantCulture));
			XmlNode codes = Write(root, "MARKET_CODE_LIST", null);
			foreach (string code in marketCodeList)
				Write(codes, "CODE", code);
		}

		private static int ReadInt(XmlNode root, string name, int defaultValue)
		{
			XmlNode node = root.SelectSingleNode(name);
			return node == null || node.InnerText.Length == 0 ? defaultValue : int.Parse(node.InnerText, CultureInfo.InvariantCulture);
		}

		private static XmlNode Write(XmlNode root, string name, string value)
		{
			XmlDocument doc = root as XmlDocument ?? root.OwnerDocument;
			XmlNode node = root.AppendChild(doc.CreateElement(name));
			if (value != null)
				node.InnerText = value;
			return node;
		}
	}
}
