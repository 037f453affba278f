using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Приоритеты способов раскраски строк товара в кассе (акселератор, срок годности, наценка,
	/// услуга, только просмотр, разукомплектация, аналог, неликвид, риск ИСГ, рейтинг продаж,
	/// нужен для льготы): меньшее число - более высокий приоритет. Хранятся в системной настройке
	/// XML-ом.
	/// </summary>
	[Serializable]
	public class ItemColoringPriorities
	{
		/// <summary>
		/// Способ раскраски строки.
		/// </summary>
		public enum ColoringMethod
		{
			Accelerator,
			BestBeforeDate,
			Margin,
			Service,
			ReadOnly,
			Disassembled,
			Analog,
			NoLiquid,
			RiskISG,
			RaitingSale,
			NeedFreeForLgota
		}

		/// <summary>
		/// Способ раскраски и его приоритет.
		/// </summary>
		[Serializable]
		public class ColoringMethodRecord
		{
			public ColoringMethod method;
			public int priority;

			public ColoringMethodRecord(ColoringMethod method, int priority)
			{
				this.method = method;
				this.priority = priority;
			}
		}

		private const string RootNode = "ITEM_COLORING_PRIORITIES";

		/// <summary>
		/// The defaults: the methods in the order of the enumeration, 1 first.
		/// </summary>
		public ItemColoringPriorities()
		{
			AcceleratorItemsPriority = 1;
			ExpiryItemsPriority = 2;
			MarginalityPriority = 3;
			ServiceItemsPriority = 4;
			ViewOnlyItemsPriority = 5;
			DisassembledItemsPriority = 6;
			AnalogItemsPriority = 7;
			NoLiquidItemsPriority = 8;
			RiskISGItemsPriority = 9;
			RaitingSaleItemsPriority = 10;
			NeedFreeForLgotaPriority = 11;
		}

		/// <summary>
		/// The priorities read from the setting's text; a priority the text lacks keeps its default.
		/// </summary>
		public ItemColoringPriorities(string xml)
			: this()
		{
			if (string.IsNullOrWhiteSpace(xml))
				return;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode root = doc.DocumentElement;
			AcceleratorItemsPriority = Read(root, "ACCELERATOR", AcceleratorItemsPriority);
			ExpiryItemsPriority = Read(root, "EXPIRY", ExpiryItemsPriority);
			MarginalityPriority = Read(root, "MARGINALITY", MarginalityPriority);
			ServiceItemsPriority = Read(root, "SERVICE", ServiceItemsPriority);
			ViewOnlyItemsPriority = Read(root, "VIEW_ONLY", ViewOnlyItemsPriority);
			DisassembledItemsPriority = Read(root, "DISASSEMBLED", DisassembledItemsPriority);
			AnalogItemsPriority = Read(root, "ANALOG", AnalogItemsPriority);
			NoLiquidItemsPriority = Read(root, "NO_LIQUID", NoLiquidItemsPriority);
			RiskISGItemsPriority = Read(root, "RISK_ISG", RiskISGItemsPriority);
			RaitingSaleItemsPriority = Read(root, "RAITING_SALE", RaitingSaleItemsPriority);
			NeedFreeForLgotaPriority = Read(root, "NEED_FREE_FOR_LGOTA", NeedFreeForLgotaPriority);
		}

		public int AcceleratorItemsPriority { get; set; }

		public int ExpiryItemsPriority { get; set; }

		public int MarginalityPriority { get; set; }

		public int ServiceItemsPriority { get; set; }

		public int ViewOnlyItemsPriority { get; set; }

		public int DisassembledItemsPriority { get; set; }

		public int AnalogItemsPriority { get; set; }

		public int NoLiquidItemsPriority { get; set; }

		public int RiskISGItemsPriority { get; set; }

		public int RaitingSaleItemsPriority { get; set; }

		public int NeedFreeForLgotaPriority { get; set; }

		/// <summary>
		/// The priorities as the XML text of the setting.
		/// </summary>
		public string ToXML()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.AppendChild(doc.CreateElement(RootNode));
			Write(root, "ACCELERATOR", AcceleratorItemsPriority);
			Write(root, "EXPIRY", ExpiryItemsPriority);
			Write(root, "MARGINALITY", MarginalityPriority);
			Write(root, "SERVICE", ServiceItemsPriority);
			Write(root, "VIEW_ONLY", ViewOnlyItemsPriority);
			Write(root, "DISASSEMBLED", DisassembledItemsPriority);
			Write(root, "ANALOG", AnalogItemsPriority);
			Write(root, "NO_LIQUID", NoLiquidItemsPriority);
			Write(root, "RISK_ISG", RiskISGItemsPriority);
			Write(root, "RAITING_SALE", RaitingSaleItemsPriority);
			Write(root, "NEED_FREE_FOR_LGOTA", NeedFreeForLgotaPriority);
			return doc.OuterXml;
		}

		/// <summary>
		/// The methods in the order they are tried, highest priority (smallest number) first; methods
		/// of equal priority keep the order of the enumeration.
		/// </summary>
		public List<ColoringMethodRecord> GetMethodsSorted()
		{
			List<ColoringMethodRecord> records = new List<ColoringMethodRecord>
			{
				new ColoringMethodRecord(ColoringMethod.Accelerator, AcceleratorItemsPriority),
				new ColoringMethodRecord(ColoringMethod.BestBeforeDate, ExpiryItemsPriority),
				new ColoringMethodRecord(ColoringMethod.Margin, MarginalityPriority),
				new ColoringMethodRecord(ColoringMethod.Service, ServiceItemsPriority),
				new ColoringMethodRecord(ColoringMethod.ReadOnly, ViewOnlyItemsPriority),
				new ColoringMethodRecord(ColoringMethod.Disassembled, DisassembledItemsPriority),
				new ColoringMethodRecord(ColoringMethod.Analog, AnalogItemsPriority),
				new ColoringMethodRecord(ColoringMethod.NoLiquid, NoLiquidItemsPriority),
				new ColoringMethodRecord(ColoringMethod.RiskISG, RiskISGItemsPriority),
				new ColoringMethodRecord(ColoringMethod.RaitingSale, RaitingSaleItemsPriority),
				new ColoringMethodRecord(ColoringMethod.NeedFreeForLgota, NeedFreeForLgotaPriority)
			};
			List<ColoringMethodRecord> sorted = new List<ColoringMethodRecord>();
			foreach (ColoringMethodRecord record in records)
			{
				int index = sorted.FindIndex(r => r.priority > record.priority);
				if (index < 0)
					sorted.Add(record);
				else
					sorted.Insert(index, record);
			}
			return sorted;
		}

		private static int Read(XmlNode root, string name, int defaultValue)
		{
			XmlNode node = root.SelectSingleNode(name);
			return node == null ? defaultValue : int.Parse(node.InnerText, CultureInfo.InvariantCulture);
		}

		private static void Write(XmlNode root, string name, int value)
		{
			XmlNode node = root.AppendChild(root.OwnerDocument.CreateElement(name));
			node.InnerText = value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
