/*
 * Writes a semicolon-separated text file, customExport.txt, with one line per stock detail row of
 * the selected stores. Each line adds goods data from the first matching stock master record.
 * Export fetches the detail list through the business-logic provider, then looks up each detail's
 * master by goods id, formats the line and reports progress to the optional background worker.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;

using ralraRex.CommonEx;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Export.PharmReferenceExport.BusinessLogic;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

using System.ComponentModel;

namespace ralraRex.Export.PharmReferenceExport.Client
{
	class CustomExporter : ExporterBase
	{
		protected string _dbDirectoryPath;

		public CustomExporter() { }
		public CustomExporter(BackgroundWorker worker) : base(worker)
		{ }
		
		public override void Export(string dbDirectoryPath, long[] storeId, long drugStoreId)
		{
			if (_worker != null)
				_worker.ReportProgress(0);

			_dbDirectoryPath = dbDirectoryPath;
			MV_STOCK_DETAIL_BL stockDetBl = (MV_STOCK_DETAIL_BL)BLProvider.Instance.GetBL(typeof(MV_STOCK_DETAIL_BL));
			MV_STOCK_MASTER_BL stockMasterBl = (MV_STOCK_MASTER_BL)BLProvider.Instance.GetBL(typeof(MV_STOCK_MASTER_BL));
			if (stockDetBl == null || stockMasterBl == null)
				throw new Exception("Не удалось создать экземпляр BL");

			IList list = null;
			ParamSet paramSet = new ParamSet();
			// Each store id is OR-ed into one parameter set, so the list holds details from any of
			// the stores; with a null or empty array no query runs and the export fails with
			// "NoRecords".
			if (storeId != null && storeId.Length > 0)
			{
				foreach(long id in storeId)
					paramSet.Or("ID_STORE", id);
				
				list = stockDetBl.GetList(paramSet);
			}

			if (list == null || list.Count == 0)
				throw new Exception("NoRecords");

			// Appends a backslash so the file name can simply be concatenated; the path must be
			// non-empty here because its last character is read.
			if (_dbDirectoryPath[_dbDirectoryPath.Length - 1] != '\\')
				_dbDirectoryPath += "\\";
			
			using(StreamWriter sw = new StreamWriter(_dbDirectoryPath + "customExport.txt"))
			{
				try
				{
					foreach(MV_STOCK_DETAIL sd in list)
					{
						string line;
						try
						{
							IList stockList = stockMasterBl.GetList(new ParamSet("ID_GOODS", sd.ID_GOODS));
							// Details whose goods have no master record produce no line.
							if (stockList.Count == 0)
								continue;

							MV_STOCK_MASTER stock = (MV_STOCK_MASTER)stockList[0];
							line = string.Format("{0};{1};{2};{3};{4:#0.00};{5:#0.00};{6:#0.00};"
														, stock.ID_COD, stock.ID_EGK, stock.GOODS_NAME, stock.PRODUCER_NAME
														, sd.LOT_PRICE_VAT, sd.PRICE_PRODUCER, sd.REMAINS);

							// Example: the fourth of eight details (index 3) reports 100*3/8 = 37.
							int PercentOfWork = 100 * list.IndexOf(sd) / list.Count;
							if (_worker != null)
								_worker.ReportProgress(PercentOfWork);
						}
						catch (Exception ex)
						{
							throw ex;
						}
						sw.WriteLine(line);
					}
				}
				finally
				{
					if (sw != null)
						sw.Dispose();
				}

				if (_worker != null)
					_worker.ReportProgress(100);
			}
		} //END Export()
	} //END CustomExporter.
} //END
