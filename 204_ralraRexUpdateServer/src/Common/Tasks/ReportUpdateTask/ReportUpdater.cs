/*
 * Loads the external reports found in a local folder into the metadata store and refreshes each
 * report's CSV export settings. RefreshReports updates every report that loaded and may be
 * updated, and reports progress through the Progress event. Load failures are deferred to the end
 * so they do not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Reporting.CSVExport;
using ralraRex.MetaData;
using ralraRex.MetaData.ExternReport;
using ralraRex.Reporting.Core;
using System.Xml;

namespace ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask
{
	public class ReportUpdater
	{

		private readonly MetaExternReport_BL _bl;

		public ReportUpdater()
		{
			_bl = new MetaExternReport_BL();
		}

		public void RefreshReports(string localUrl)
		{
			// Ищем внешние отчеты
			var invalidFiles = new List<MetaExternReportFileLoadInfo>();
			var lstFiles = _bl.FindReports(localUrl).ToList();
			// Files that failed to load are set aside, and their messages are reported after every
			// good file has been handled.
			foreach (var fileWithError in lstFiles)
			{
				// Если произошла ошибка при загрузке, обрабатываем ее в последнюю очередь, а так же далее файлы не поднимаем
				if (fileWithError.Exception != null)
				{
					invalidFiles.Add(fileWithError);
					continue;
				}

				var file = fileWithError.File;
				if (!_bl.CanUpdateReport(file))
					continue;

				OnProgress(new TaskProgressEventArgs("Обновление отчёта {0}({1})", file.Report.ReportName, file.Source));
				_bl.UpdateReport(file);

				var settings = ExportCSVSettingsProvider.LoadSettings(file.Report);
				if (settings == null) 
					continue;

				// Earlier CSV settings are kept beside the reports as "<TypeName>.csvs". If that
				// file exists, it is merged with the report's own settings before import;
				// otherwise the report's settings are imported alone.
				var settingFileName = System.IO.Path.Combine(localUrl, string.Format("{0}.csvs", file.TypeName));
				DataSetDescription old = null;
				if (System.IO.File.Exists(settingFileName))
				{
					var xDoc = new XmlDocument();
					xDoc.Load(settingFileName);
					old = DataSetDescription.Deserialize(xDoc, file.TypeName);
				}
	
				settings = ExportCSVSettingsProvider.MergeFrom(old, settings, true);
				var node = ExportCSVSettingsProvider.Serialize(file.TypeName, settings);
				_bl.ImportCSVSettings(file.TypeName, node.InnerXml);
			}
			foreach (var invalidFile in invalidFiles)
            {
				OnProgress(new TaskProgressEventArgs(invalidFile.Exception.Message));
            }
			// Throwing only after the loop means every loadable report is still updated when some
			// files fail.
			if (invalidFiles.Count > 0)
				throw new Exception("Не все отчёты были импортированы");
		}

		#region Progress
		public event Action<TaskProgressEventArgs> Progress;

		protected void OnProgress(TaskProgressEventArgs e)
		{
			if (Progress != null) Progress(e);
		}
		#endregion
	}
}
