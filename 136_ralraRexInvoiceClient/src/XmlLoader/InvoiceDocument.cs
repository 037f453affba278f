/*
 * Holds one invoice header and its rows, fills them from a mapping of field names to text, and
 * writes them back as XML child nodes. Fill reads only the keys that are present and parses them
 * through Utils. Items hands out the live list, so callers add the rows themselves. CheckPrice can
 * then adjust the three totals in place. Serialize writes the header fields and then an ITEMS node
 * with one ITEM per row, so call it after Fill and after the rows are added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.XmlLoader
{
	public class InvoiceDocument
	{
		/// <summary>
		/// Dates start at DateTime.MinValue and sums at zero, and they keep these values when Fill
		/// finds no matching key.
		/// </summary>
		private DateTime doc_date = DateTime.MinValue;
		private DateTime factura_date = DateTime.MinValue;
		private decimal doc_sum0 = 0;
		private decimal doc_svat = 0;
		private decimal doc_sum = 0;
		/// <summary>
		/// Items returns this same list, so rows added through it are the ones Serialize writes.
		/// </summary>
		private List<InvoiceItem> items = new List<InvoiceItem>();

		/// <summary>
		/// Fill overwrites only the keys it finds, so any field missing from the mapping keeps the
		/// default set here.
		/// </summary>
		public InvoiceDocument()
		{
			BUYER_PHONE = null;
			BUYER_FIO = null;
			ORDER_NUMBER = null;
			SUPPLIER_NAME = null;
			SUPPLIER_CODE = null;
			RECIPIENT_NAME = null;
			RECIPIENT_CODE = null;
			PAYER_NAME = null;
			PAYER_CODE = null;
			FACTURA = null;
			DOC_NUMBER = null;
			PAY_DATE = DateTime.MinValue;
		}

		public List<InvoiceItem> Items
		{
			get { return items; }
		}

		public string DOC_NUMBER
		{
			get;
			private set;
		}

		public DateTime DOC_DATE
		{
			get { return doc_date; }
		}
		public string FACTURA
		{
			get;
			private set;
		}
		public DateTime FACTURA_DATE
		{
			get { return factura_date; }
		}

		public decimal DOC_SUM0
		{
			get { return doc_sum0; }
			set { doc_sum0 = value; }
		}

		public decimal DOC_SVAT
		{
			get { return doc_svat; }
			set { doc_svat = value; }
		}

		public decimal DOC_SUM
		{
			get { return doc_sum; }
			set { doc_sum = value; }
		}

		public string PAYER_CODE
		{
			get;
			private set;
		}
		public string PAYER_NAME
		{
			get;
			private set;
		}
		public string RECIPIENT_CODE
		{
			get;
			private set;
		}
		public string RECIPIENT_NAME
		{
			get;
			private set;
		}
		public string SUPPLIER_CODE
		{
			get;
			private set;
		}
		public string SUPPLIER_NAME
		{
			get;
			private set;
		}
		public string ORDER_NUMBER
		{
			get;
			private set;
		}
		public string BUYER_FIO
		{
			get;
			private set;
		}
		public string BUYER_PHONE
		{
			get;
			private set;
		}
		public DateTime PAY_DATE
		{
			get;
			private set;
		}
		/// <summary>
		/// Код Гос.Контракта
		/// </summary>
		public string GK { get; private set; }

		public short? KIZ_ACCEPTION_TYPE
		{
			get;
			private set;
		}

		public string KIZ_CODE
		{
			get;
			private set;
		}

		public string KIZ_CODE_SUP
		{
			get;
			private set;
		}

        [StringLength(128)]
        public string CONTR_NUM
		{
			get;
			set;
		}

        public DateTime? CONTR_DATE
        {
			get;
			set;
        }

		public string STORE_CODE
		{
			get;
			set;
		}

		/// <summary>
		/// Fields are written in a fixed order. The contract fields and KIZ fields are added only
		/// when set; every other header field is passed to Utils.AddNode even when it is null or
		/// MinValue.
		/// </summary>
		public void Serialize(XmlNode root)
		{
			Utils.AddNode(root, "DOC_NUMBER", DOC_NUMBER);
			Utils.AddNode(root, "DOC_DATE", DOC_DATE);
			Utils.AddNode(root, "FACTURA", FACTURA);
			Utils.AddNode(root, "FACTURA_DATE", FACTURA_DATE);
			Utils.AddNode(root, "DOC_SUM0", DOC_SUM0);
			Utils.AddNode(root, "DOC_SVAT", DOC_SVAT);
			Utils.AddNode(root, "DOC_SUM", DOC_SUM);
			Utils.AddNode(root, "PAYER_CODE", PAYER_CODE);
			Utils.AddNode(root, "PAYER_NAME", PAYER_NAME);
			Utils.AddNode(root, "RECIPIENT_CODE", RECIPIENT_CODE);
			Utils.AddNode(root, "RECIPIENT_NAME", RECIPIENT_NAME);
			Utils.AddNode(root, "SUPPLIER_CODE", SUPPLIER_CODE);
			Utils.AddNode(root, "SUPPLIER_NAME", SUPPLIER_NAME);
			// CONTR_NUM is skipped when it is null, empty or whitespace, and CONTR_DATE only when
			// it is null.
			if (!string.IsNullOrWhiteSpace(CONTR_NUM))
			{
				Utils.AddNode(root, "CONTR_NUM", CONTR_NUM);
			}
			if (CONTR_DATE != null)
			{
				Utils.AddNode(root, "CONTR_DATE", CONTR_DATE.Value);
			}
			Utils.AddNode(root, "ORDER_NUMBER", ORDER_NUMBER);
			Utils.AddNode(root, "BUYER_FIO", BUYER_FIO);
			Utils.AddNode(root, "BUYER_PHONE", BUYER_PHONE);
			Utils.AddNode(root, "PAY_DATE", PAY_DATE);
			Utils.AddNode(root, "GK", GK);
			if (KIZ_ACCEPTION_TYPE != null)
				Utils.AddNode(root, "KIZ_ACCEPTION_TYPE", KIZ_ACCEPTION_TYPE.Value);
			if (KIZ_CODE != null)
				Utils.AddNode(root, "KIZ_CODE", KIZ_CODE);
			if (KIZ_CODE_SUP != null)
				Utils.AddNode(root, "KIZ_CODE_SUP", KIZ_CODE_SUP);

			// The ITEMS node is added even when the list is empty, and each row fills its own ITEM
			// node.
			var nodeItems = Utils.AddNode(root, "ITEMS");
			foreach (var item in items)
			{
				var nodeItem = Utils.AddNode(nodeItems, "ITEM");
				item.Serialize(nodeItem);
			}
		}

		/// <summary>
		/// Keys that are absent leave the current value, so a second call merges into the first,
		/// except VAT, which is rebuilt on every call.
		/// </summary>
		public void Fill(Dictionary<string, string> mapDict)
		{
			string value;
			if (mapDict.TryGetValue("DOC_NUMBER", out value))
				DOC_NUMBER = value;
			if (mapDict.TryGetValue("DOC_DATE", out value))
				doc_date = Utils.GetDate(value);
			if (mapDict.TryGetValue("FACTURA", out value))
				FACTURA = value;
			if (mapDict.TryGetValue("FACTURA_DATE", out value))
				factura_date = Utils.GetDate(value);
			if (mapDict.TryGetValue("DOC_SUM0", out value))
				doc_sum0 = Utils.GetDecimal(value);
			if (mapDict.TryGetValue("DOC_SUM", out value))
				doc_sum = Utils.GetDecimal(value);

			// [25.06.2015] Расчитаем НДС
			doc_svat = 0;
			// VAT is the sum of DOC_SVAT1 and DOC_SVAT2, not a DOC_SVAT key. For example, 10.00
			// and 18.50 give 28.50. With neither key, VAT is reset to zero, which discards a value
			// set through DOC_SVAT.
			if (mapDict.TryGetValue("DOC_SVAT1", out value))
				doc_svat += Utils.GetDecimal(value);
			if (mapDict.TryGetValue("DOC_SVAT2", out value))
				doc_svat += Utils.GetDecimal(value);

			if (mapDict.TryGetValue("PAYER_CODE", out value))
				PAYER_CODE = Utils.GetString(value);
			if (mapDict.TryGetValue("PAYER_NAME", out value))
				PAYER_NAME = Utils.GetString(value);
			if (mapDict.TryGetValue("RECIPIENT_CODE", out value))
				RECIPIENT_CODE = Utils.GetString(value);
			if (mapDict.TryGetValue("RECIPIENT_NAME", out value))
				RECIPIENT_NAME = Utils.GetString(value);
			if (mapDict.TryGetValue("SUPPLIER_CODE", out value))
				SUPPLIER_CODE = Utils.GetString(value);
			if (mapDict.TryGetValue("SUPPLIER_NAME", out value))
				SUPPLIER_NAME = Utils.GetString(value);
			if (mapDict.TryGetValue("CONTR_NUM", out value))
				CONTR_NUM = Utils.GetString(value);
			if (mapDict.TryGetValue("CONTR_DATE", out value))
				CONTR_DATE = Utils.GetDate(value);
			if (mapDict.TryGetValue("ORDER_NUMBER", out value))
				ORDER_NUMBER = Utils.GetString(value);
			if (mapDict.TryGetValue("BUYER_FIO", out value))
				BUYER_FIO = Utils.GetString(value);
			if (mapDict.TryGetValue("BUYER_PHONE", out value))
				BUYER_PHONE = Utils.GetString(value);
			if (mapDict.TryGetValue("PAY_DATE", out value))
				PAY_DATE = Utils.GetDate(value);

			if (mapDict.TryGetValue("GK", out value))
				GK = Utils.GetString(value);
			// A null or empty value clears the type so that Serialize omits it; any other value
			// goes through Utils.GetShort.
			if (mapDict.TryGetValue("KIZ_ACCEPTION_TYPE", out value))
				KIZ_ACCEPTION_TYPE = string.IsNullOrEmpty(value) ? null : (short?)Utils.GetShort(value);
			// The KIZ codes and STORE_CODE are stored as raw text, without the Utils.GetString
			// pass that the names get.
			if (mapDict.TryGetValue("KIZ_CODE", out value))
				KIZ_CODE = value;
			if (mapDict.TryGetValue("KIZ_CODE_SUP", out value))
				KIZ_CODE_SUP = value;
			if (mapDict.TryGetValue("STORE_CODE", out value))
				STORE_CODE = value;
		}

		/// <summary>
		/// Passes the three totals by reference, so SstLoader.CheckPrice may rewrite them. Call it
		/// after Fill, because Fill overwrites the sums and resets VAT.
		/// </summary>
		public void CheckPrice()
		{
			SstLoader.CheckPrice(ref doc_sum0, ref doc_svat,ref doc_sum, -1);
		}
	}
}
