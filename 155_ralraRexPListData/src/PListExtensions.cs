/*
 * Exports a price list to the temp directory and then sends the resulting file to a named access
 * point.
 */
using System;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.Models;
using ralraRex.CommonEx.AccessPoint;
using System.IO;

namespace ralraRex.PList.Data
{
	public static class PListExtensions
	{
		public static void ExportToAccessPoint(this IPListExporter exporter, string accessPoint, Guid idPriceList, string fileNamePrefix)
		{
			if (accessPoint == null) throw new ArgumentNullException(nameof(accessPoint));

			var fullPath = Path.GetTempPath();
			string filename;
			// Overwrite is true, so an older file with the same name in the temp folder is
			// replaced.
			exporter.Export(idPriceList, fullPath, fileNamePrefix, true, out filename);

			AccessPointManager managerAp;
			// The export has already written the file by the time the access point is resolved. If
			// the access point constructor fails, that failure is wrapped in
			// InvalidOperationException naming the access point, with the cause kept as inner
			// exception.
			try
			{
				managerAp = new AccessPointManager(accessPoint);
			}
			catch (Exception ex)
			{
				throw new InvalidOperationException($"Не удалось найти или загрузить точку доступа [{accessPoint}] для экспорта данных", ex);
			}

			managerAp.Send(Path.Combine(fullPath, filename), filename);
		}
	}
}
