using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Пара "число - цвет" системной настройки раскраски (например, число месяцев до конца срока
	/// годности или процент наценки и цвет строки); список пар хранится в значении настройки XML-ом.
	/// </summary>
	[Serializable]
	public class INT_COLOR_PAIR
	{
		private const string ListNode = "INT_COLOR_PAIRS";
		private const string PairNode = "INT_COLOR_PAIR";

		public int Value { get; set; }

		public Color Color { get; set; }

		/// <summary>
		/// The pairs as the XML text of the setting: one INT_COLOR_PAIR node a pair, with its VALUE
		/// and its COLOR as an ARGB number.
		/// </summary>
		public static string ListToXML(List<INT_COLOR_PAIR> pairs)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AppendChild(doc.CreateElement(ListNode));
			foreach (INT_COLOR_PAIR pair in pairs)
			{
				XmlElement node = doc.CreateElement(PairNode);
				node.SetAttribute("VALUE", pair.Value.ToString(CultureInfo.InvariantCulture));
				node.SetAttribute("COLOR", pair.Color.ToArgb().ToString(CultureInfo.InvariantCulture));
				root.AppendChild(node);
			}
			return doc.OuterXml;
		}

		/// <summary>
		/// The pairs read back from the setting's text; none when the setting is empty.
		/// </summary>
		public static List<INT_COLOR_PAIR> ListFromXML(string xml)
		{
			List<INT_COLOR_PAIR> pairs = new List<INT_COLOR_PAIR>();
			if (string.IsNullOrWhiteSpace(xml))
				return pairs;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			foreach (XmlElement node in doc.DocumentElement.SelectNodes(PairNode))
			{
				INT_COLOR_PAIR pair = new INT_COLOR_PAIR();
				pair.Value = int.Parse(node.GetAttribute("VALUE"), CultureInfo.InvariantCulture);
				pair.Color = Color.FromArgb(int.Parse(node.GetAttribute("COLOR"), CultureInfo.InvariantCulture));
				pairs.Add(pair);
			}
			return pairs;
		}
	}
}
