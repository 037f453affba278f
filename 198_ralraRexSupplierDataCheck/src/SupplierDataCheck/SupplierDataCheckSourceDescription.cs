/*
 * Pairs a document source with a display name from a fixed lookup table and falls back to "Unknown
 * source" for sources missing from it. ToString returns that name, so the object can be shown
 * directly.
 */
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	public class SupplierDataCheckSourceDescription
	{
		/// <summary>
		/// The table is static and shared by all instances; a source without an entry here shows as
		/// unknown.
		/// </summary>
		private static readonly Dictionary<SupplierDataCheckSource, string> Sources = new Dictionary<SupplierDataCheckSource, string>
		{
			{SupplierDataCheckSource.ImportRemains, "Ввод остатков"},
			{SupplierDataCheckSource.InterfirmMovement, "Перемещение между подразделениями"},
			{SupplierDataCheckSource.InventoryVed, "Инвентаризация"},
			{SupplierDataCheckSource.Invoice, "Приходная накладная"},
			{SupplierDataCheckSource.InvoiceOut, "Расходная накладная"},
			{SupplierDataCheckSource.LabelPrint, "Печать этикеток"},
			{SupplierDataCheckSource.Movement, "Перемещение"},
            {SupplierDataCheckSource.ActReturnFromBuyer, "Возврат от покупателя"},
			{SupplierDataCheckSource.Revaluation, "Переоценка"},
            {SupplierDataCheckSource.InterfirmMovementAcceptanceAct, "Акт приемки по перемещению между подразделениями"},
			{SupplierDataCheckSource.FileImport, "Загрузка файла электронной накладной"},
			{SupplierDataCheckSource.InvoiceImport, "Загрузка электронной накладной"},
		};

		public SupplierDataCheckSourceDescription(SupplierDataCheckSource source)
		{
			Source = source;
			// Source is stored even when no name is found.
			Description = Sources.ContainsKey(source) ? Sources[source] : "Unknown source";
		}

		public SupplierDataCheckSource Source { get; private set; }

		public string Description { get; private set; }

		public override string ToString()
		{
			return Description;
		}
	}
}
