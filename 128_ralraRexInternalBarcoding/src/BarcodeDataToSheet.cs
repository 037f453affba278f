/*
 * Defines the field list for a barcode sheet by filling the inherited DataTable with one row per
 * field. Each row holds the field name, the bracketed marker it is bound to, and the
 * ReportExcel.TypeOfField for its value. The rows are added once, in the constructor, after the
 * base constructor has created the three columns.
 */
using System;
using System.Data;

namespace ralraRex.InternalBarcoding
{
	public class BarcodeDataToSheet : BaseDataToSheet
	{
		/// <summary>
		/// Each Rows.Add passes values in the column order set by BaseDataToSheet (FIELD_IN_OBJECT,
		/// MARKER, TYPE). Reordering the arguments would put a name in the marker column or be
		/// rejected by the typed TYPE column. Rows keep the order they are added in.
		/// </summary>
		public BarcodeDataToSheet()
		{
			// Only this marker wraps the bracketed name in =\"...\", and it is the only field
			// typed stream.
			dataToSheet.Rows.Add("BARCODE_IMAGE", "=\"[barcode_image]\"", ReportExcel.TypeOfField.stream);
			dataToSheet.Rows.Add("BARCODE", "[barcode_number]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("NAME", "[name]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("PRICE", "[price]", ReportExcel.TypeOfField.num);
			dataToSheet.Rows.Add("LOGO", "[logo]", ReportExcel.TypeOfField.pic);
			dataToSheet.Rows.Add("DATE", "[date]", ReportExcel.TypeOfField.date);
			dataToSheet.Rows.Add("COUNTRY", "[country]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("DOCUMENT", "[document]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("SUPPLIER", "[supplier]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("DRUGSTORE_NAME", "[drugstore]", ReportExcel.TypeOfField.str);
			// These three count fields carry no marker text, so they have no bracketed name to
			// bind to.
			dataToSheet.Rows.Add("ZEN_COUNT", string.Empty, ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("ETIK_COUNT", string.Empty, ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("STELL_COUNT", string.Empty, ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("PRODUCER", "[producer]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("QUANTITY", "[quantity]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("CONTRACTOR_PRICE_PER_UNIT_VAT", "[supplier_price_per_unit_vat]", ReportExcel.TypeOfField.num);
			dataToSheet.Rows.Add("CONTRACTOR_PRICE_PER_UNIT", "[supplier_price_per_unit]", ReportExcel.TypeOfField.num);
			dataToSheet.Rows.Add("RETAIL_PRICE_VAT", "[retail_price_vat]", ReportExcel.TypeOfField.num);
			dataToSheet.Rows.Add("DATE_DOCUMENT", "[date_document]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("NUMBER", "[number]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("INCOMING_NUMBER", "[incoming_number]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("SERIES", "[series]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("BEST_BEFORE", "[date_best_before]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("TAX", "[tax]", ReportExcel.TypeOfField.num2);
			dataToSheet.Rows.Add("IMPORTANT", "[important]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("REQUIRIED", "[requiried]", ReportExcel.TypeOfField.str);
			dataToSheet.Rows.Add("IN_DRUG", "[in_drug]", ReportExcel.TypeOfField.str);
            dataToSheet.Rows.Add("MNEMOCODE", "[mnemocode]", ReportExcel.TypeOfField.str);
            dataToSheet.Rows.Add("CODE", "[code]", ReportExcel.TypeOfField.str);
            dataToSheet.Rows.Add("UNIT", "[unit]", ReportExcel.TypeOfField.str);
		}

		#region Public Methods
		public void InitFields()
		{
			foreach (DataRow theRow in dataToSheet.Rows)
			{
				theRow["DATE"] = DateTime.Now;
			}
		}
		#endregion
	}
}
