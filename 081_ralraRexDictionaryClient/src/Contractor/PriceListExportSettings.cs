using System;
using System.Collections.Generic;

using ralraRex.PList.Data.Exporters;

namespace ralraRex.Dictionary.Client.Contractor
{
	/// <summary>
	/// Настройки экспорта прайс-листа с формы
	/// </summary>
	public class PriceListExportSettings
	{
		/// <summary>
		/// Настройки экспорта прайс-листа с формы
		/// </summary>
		public PriceListExportSettings()
		{
			// Ids is never null, so callers can add to it or enumerate it without a null check.
			Ids = new List<Guid>();
		}

		/// <summary>
		/// Настройки экспорта прайс-листа с формы
		/// </summary>
		/// <param name="accessPoint">Точка доступа</param>
		/// <param name="format">Формат экспорта</param>
		/// <param name="ids">Прайс-листы</param>
		public PriceListExportSettings (string accessPoint, ExportFormat format, IEnumerable<Guid> ids)
		{
			// A null ids fails here; accessPoint is not checked and may be stored as null.
			if (ids == null) throw new ArgumentNullException("ids");

			AccessPoint = accessPoint;
			Format = format;
			// The ids are copied into a new list, so a later change to the caller's sequence does
			// not reach these settings.
			Ids = new List<Guid>(ids);
		}

		/// <summary>
		/// Точка доступа к внешней системе учета
		/// </summary>
		public string AccessPoint { get; set; }

		/// <summary>
		/// Формат экспорта прайс-листа
		/// </summary>
		public ExportFormat Format { get; set; }

		/// <summary>
		/// Идентификаторы прайс-листов для экспорта
		/// </summary>
		public List<Guid> Ids { get; private set; }
	}
}
