/*
 * Writes a Windows-1251 .sst file with a commented header section and a body of stock lines.
 * Export asks DRUGPOST_EXPORT_BL for a ready header string and for the full export list. It writes
 * them between fixed section markers and reports progress to the optional worker.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

using ralraRex.CommonEx;
using ralraRex.Common;
using ralraRex.Export.PharmReferenceExport.BusinessLogic;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

using System.ComponentModel;

namespace ralraRex.Export.PharmReferenceExport.Client
{
	public class DrugpostExporter : ExporterBase
	{
		protected string _dbDirectoryPath;

		public DrugpostExporter() { }
		public DrugpostExporter(BackgroundWorker worker) : base(worker)
		{ }

		public override void Export(string dbDirectoryPath, long[] storeId, long drugStoreId)
		{
			if (_worker != null)
				_worker.ReportProgress(0);

			_dbDirectoryPath = dbDirectoryPath;
			DRUGPOST_EXPORT_BL drugpostExportBl = (DRUGPOST_EXPORT_BL)BLProvider.Instance.GetBL(typeof(DRUGPOST_EXPORT_BL));

			string headerStr = drugpostExportBl.GetDragpostExportHeader();
			// The first ';'-separated field of the header becomes the file-name prefix, followed
			// by the current date in short form.
			string sstFolder = headerStr.Split(';')[0];

			using (StreamWriter sw = new StreamWriter(Path.Combine(_dbDirectoryPath, string.Format("{0}_{1}.sst", sstFolder, DateTime.Now.ToShortDateString())), false, Encoding.GetEncoding("Windows-1251")))
			{
				sw.WriteLine("- в следующей строке перечислены :");
				sw.WriteLine("- wabc;дата;время;сумма;все;новые;в ЦОД;отправленные;проблемные;количество больных в реестре;количество врачей в реестре;количество товаров в реестре;количество ЛПУ в реестре;версия1;версия2;версия3;версия4;версия5;версия6;версия7;версия8;версия9;версия10;");
				sw.WriteLine("[Header]");
				sw.WriteLine(headerStr);
				sw.WriteLine("- в следующей строке перечислены :");
				sw.WriteLine("- kodf;название;остаток;средний расход в день;");
				sw.WriteLine("[Body]");

				// A null parameter set is passed, so every row the business logic returns is
				// exported.
				System.Collections.IList drugpostExportList = drugpostExportBl.GetList(null);
				foreach (DRUGPOST_EXPORT de in drugpostExportList)
				{
					// Each body line holds federal code, name, remaining amount and average daily
					// outlay, each followed by ';' to match the column list written above.
					string line = string.Format("{0};{1};{2};{3};"
												, de.FEDERAL_CODE, de.NAME, de.ACCESSIBLE, de.AVG_DAY_OUTLAY.ToString());

					int PercentOfWork = 100 * drugpostExportList.IndexOf(de) / drugpostExportList.Count;
					if (_worker != null)
						_worker.ReportProgress(PercentOfWork);

					sw.WriteLine(line);
				}
			}
			if (_worker != null)
				_worker.ReportProgress(100);
		} //END Export()
	} //END DrugpostExporter.
} //END
