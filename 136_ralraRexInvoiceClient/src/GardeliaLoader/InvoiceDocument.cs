/*
 * Holds an invoice header (number, date, three totals, and payer, recipient and supplier codes and
 * names) together with its line items. Fill reads the header from a key-to-text map, CheckPrice
 * reconciles the three totals in place through SstLoader, and Serialize writes the header fields
 * and then an ITEMS node with one ITEM child per line item. Fill does not touch the items; callers
 * add them through the Items list, whose list object is never replaced in this class.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.GardeliaLoader
{
	public class InvoiceDocument
	{
		private string doc_number;
		private DateTime doc_date = DateTime.MinValue;
		/// <summary>
		/// These three totals are passed by ref to SstLoader.CheckPrice and may be rewritten there;
		/// doc_svat is also rebuilt by every Fill.
		/// </summary>
		private decimal doc_sum0, doc_svat, doc_sum;

		private string payer_code, payer_name, recipient_code, recipient_name, supplier_code, supplier_name;

		private List<InvoiceItem> items = new List<InvoiceItem>();

		public void Serialize(XmlNode root)
		{
			Utils.AddNode(root, "DOC_NUMBER", DOC_NUMBER);
			Utils.AddNode(root, "DOC_DATE", DOC_DATE);
			Utils.AddNode(root, "DOC_SUM0", DOC_SUM0);
			Utils.AddNode(root, "DOC_SVAT", DOC_SVAT);
			Utils.AddNode(root, "DOC_SUM", DOC_SUM);
			Utils.AddNode(root, "PAYER_CODE", PAYER_CODE);
			Utils.AddNode(root, "PAYER_NAME", PAYER_NAME);
			Utils.AddNode(root, "RECIPIENT_CODE", RECIPIENT_CODE);
			Utils.AddNode(root, "RECIPIENT_NAME", RECIPIENT_NAME);
			Utils.AddNode(root, "SUPPLIER_CODE", SUPPLIER_CODE);
			Utils.AddNode(root, "SUPPLIER_NAME", SUPPLIER_NAME);
			// AddNode is called for ITEMS even when the list is empty, and its result becomes the
			// parent of each ITEM node.
			var itemsRoot = Utils.AddNode(root, "ITEMS", null);
			foreach (var item in items)
			{
				var node = Utils.AddNode(itemsRoot, "ITEM", null);
				item.Serialize(node);
			}
		}

		/// <summary>
		/// Only fields whose keys are present are overwritten, so a later call with a partial map
		/// keeps earlier values. The exception is doc_svat, which is reset to zero on every call.
		/// </summary>
		public void Fill(Dictionary<string, string> mapDict)
		{
			string tmpstr = null;
			if (mapDict.TryGetValue("DOC_NUMBER", out tmpstr))
				doc_number = tmpstr;
			if (mapDict.TryGetValue("DOC_DATE", out tmpstr))
				doc_date = tmpstr.GetDate();
			if (mapDict.TryGetValue("DOC_SUM0", out tmpstr))
				doc_sum0 = tmpstr.GetDecimal();
			if (mapDict.TryGetValue("DOC_SUM", out tmpstr))
				doc_sum = tmpstr.GetDecimal();
			// The VAT total is the sum of DOC_SVAT1 and DOC_SVAT2. For example, 10 and 5.5 give
			// 15.5. A missing key adds nothing, so with neither key present it stays 0.
			doc_svat = 0;
			if (mapDict.TryGetValue("DOC_SVAT1", out tmpstr))
				doc_svat += tmpstr.GetDecimal();
			if (mapDict.TryGetValue("DOC_SVAT2", out tmpstr))
				doc_svat += tmpstr.GetDecimal();

			if (mapDict.TryGetValue("PAYER_CODE", out tmpstr))
				payer_code = tmpstr.GetString();
			if (mapDict.TryGetValue("PAYER_NAME", out tmpstr))
				payer_name = tmpstr.GetString();
			if (mapDict.TryGetValue("RECIPIENT_CODE", out tmpstr))
				recipient_code = tmpstr.GetString();
			if (mapDict.TryGetValue("RECIPIENT_NAME", out tmpstr))
				recipient_name = tmpstr.GetString();
			if (mapDict.TryGetValue("SUPPLIER_CODE", out tmpstr))
				supplier_code = tmpstr.GetString();
			if (mapDict.TryGetValue("SUPPLIER_NAME", out tmpstr))
				supplier_name = tmpstr.GetString();
		}

		public void CheckPrice()
		{
			// The rate argument is -1 here, whereas InvoiceItem passes its supplier_vat; the three
			// totals may be changed in place.
			SstLoader.CheckPrice(ref doc_sum0, ref doc_svat, ref doc_sum, -1);			
		}

		public List<InvoiceItem> Items { get { return items; } }
		public string DOC_NUMBER { get { return doc_number; } }
		public DateTime DOC_DATE { get { return doc_date; } }
		/// <summary>
		/// Only the three totals can be set from outside; every other header field comes from Fill.
		/// </summary>
		public decimal DOC_SUM0 { get { return doc_sum0; } set { doc_sum0 = value; } }
		public decimal DOC_SVAT { get { return doc_svat; } set { doc_svat = value; } }
		public decimal DOC_SUM { get { return doc_sum; } set { doc_sum = value; } }
		public string PAYER_CODE { get { return payer_code; } }
		public string PAYER_NAME { get { return payer_name; } }
		public string RECIPIENT_CODE { get { return recipient_code; } }
		public string RECIPIENT_NAME { get { return recipient_name; } }
		public string SUPPLIER_CODE { get { return supplier_code; } }
		public string SUPPLIER_NAME { get { return supplier_name; } }

	}
}
