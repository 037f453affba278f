/*
 * Two plain data holders for the loader. RunStoreActReturnFromBuyerResult carries the columns of
 * the procedure's first result row, each converted through Utils. XmlLoadError pairs an act's
 * ID_DOCUMENT_BASE_GLOBAL with a warning or error text for the report.
 */
using System;
using ralraRex.MetaData.Core;

namespace ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer
{
	#region [+] RunStoreActReturnFromBuyerResult ...

	/// <summary>
	/// Результат выполнения USP_ACT_RETURN_FROM_BUYER_SAVE_FROM_XML
	/// </summary>
	internal class RunStoreActReturnFromBuyerResult
	{
		public int ErrorCode { get; set; }
		public int ErrorNumber { get; set; }
		public string ErrorMessage { get; set; }
		public string WarningMessage { get; set; }
		public int Count { get; set; }
		/// <summary>
		/// The loader reads only InsertedCount, ErrorMessage and WarningMessage, and a nonzero
		/// InsertedCount marks the act as saved.
		/// </summary>
		public int InsertedCount { get; set; }
		public int ItemsCount { get; set; }
		public int InsertedItemsCount { get; set; }
		public string DocumentNumber { get; set; }
		public long ApCode { get; set; }
		public DateTime DocumentDate { get; set; }
		public string OrderNumber { get; set; }
		public Guid DataHash { get; set; }
		public long DataForHashLength { get; set; }
		public string FileName { get; set; }
		public string Mnemocode { get; set; }
		public Guid IdActReturnFromBuyerGlobal { get; set; }
		public long IdTable { get; set; }
	}

	#endregion

	/// <summary>
	/// Both fields are set once in the constructor and are read only by ReportToString.
	/// </summary>
	internal class XmlLoadError
	{
		public readonly string IdDocumentBaseGlobal;
		public readonly string Text;

		public XmlLoadError(string idDocumentBaseGlobal, string text)
		{
			IdDocumentBaseGlobal = idDocumentBaseGlobal;
			Text = text;
		}
	}
}
