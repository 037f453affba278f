using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.CommonEx.Validation
{
	/// <summary>
	/// A document of a kind the option BALANCE_OFF_BALANCE names must keep all its rows either on
	/// the balance or off it: a row kept otherwise than the document's first row is an error.
	/// Documents of other kinds pass. The option is read once and kept until ClearCache.
	/// </summary>
	public class BalanceOffBalanceValidationError : BaseSummaryValidationError
	{
		private static readonly object Sync = new object();
		private static EBalanceOffBalanceDocument? _documents;

		/// <summary>
		/// The document kinds of the stock filter (StockFilterDocumentType) by name.
		/// </summary>
		private static readonly Dictionary<string, EBalanceOffBalanceDocument> StockFilterDocuments =
			new Dictionary<string, EBalanceOffBalanceDocument>(StringComparer.OrdinalIgnoreCase)
			{
				{ "InvoiceOut", EBalanceOffBalanceDocument.InvoiceOut },
				{ "Movement", EBalanceOffBalanceDocument.Movement },
				{ "InterfirmMoving", EBalanceOffBalanceDocument.InterfirmMoving },
				{ "InternetOrder", EBalanceOffBalanceDocument.InternetOrder },
				{ "Production", EBalanceOffBalanceDocument.Production },
				{ "Disassembling", EBalanceOffBalanceDocument.ActDisassembling },
				{ "INVENTORY_VED", EBalanceOffBalanceDocument.InventoryVed },
				{ "ByStockInventRestore", EBalanceOffBalanceDocument.InventoryVed },
				{ "RETURN_TO_CONTRACTOR", EBalanceOffBalanceDocument.ActReturnToContractor },
				{ "ACT_RETURN_TO_CIRCULATION", EBalanceOffBalanceDocument.ACT_RETURN_TO_CIRCULATION },
				{ "RevaluationAct2", EBalanceOffBalanceDocument.ActRevaluation }
			};

		public BalanceOffBalanceValidationError(EBalanceOffBalanceDocument document, IList items, object item)
		{
			IBalanceOffBalance row = item as IBalanceOffBalance;
			if (row == null || items == null)
				return;
			IBalanceOffBalance first = null;
			foreach (object other in items)
			{
				first = other as IBalanceOffBalance;
				if (first != null)
					break;
			}
			if (first == null || first.OFF_BALANCE == row.OFF_BALANCE || !NotMixBalanceOffBalance(document))
				return;
			string itemText = item is IValidatableItem ? ((IValidatableItem)item).ItemText : item.ToString();
			_message = SysMessage.GetMessage("GENERAL_BALANCE_OFF_BALANCE_VALIDATION",
				itemText, row.OFF_BALANCE ? "забалансовый" : "балансовый");
			_summaryMessage = "В документе нельзя совмещать балансовый и забалансовый товар";
		}

		/// <summary>
		/// Whether documents of the kind must not mix goods on and off the balance.
		/// </summary>
		public static bool NotMixBalanceOffBalance(EBalanceOffBalanceDocument document)
		{
			return (Documents & document) == document;
		}

		/// <summary>
		/// As above, for the kind of document goods are picked for (a StockFilterDocumentType);
		/// kinds the option has no flag for may mix.
		/// </summary>
		public static bool NotMixBalanceOffBalance(Enum stockFilterDocumentType)
		{
			EBalanceOffBalanceDocument document;
			if (stockFilterDocumentType == null || !StockFilterDocuments.TryGetValue(stockFilterDocumentType.ToString(), out document))
				return false;
			return NotMixBalanceOffBalance(document);
		}

		/// <summary>
		/// Forgets the option read (after it was changed).
		/// </summary>
		public static void ClearCache()
		{
			lock (Sync)
				_documents = null;
		}

		private static EBalanceOffBalanceDocument Documents
		{
			get
			{
				lock (Sync)
				{
					if (_documents == null)
					{
						int mask;
						_documents = int.TryParse(SysOption.GetValue("BALANCE_OFF_BALANCE"), out mask) ? (EBalanceOffBalanceDocument)mask : 0;
					}
					return _documents.Value;
				}
			}
		}
	}
}
