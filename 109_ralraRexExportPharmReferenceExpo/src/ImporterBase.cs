/*
 * Imports DBF tables into EGK_TO_COD records. DbfImporter.Import opens the table's folder through
 * the Visual FoxPro OLE DB provider and counts rows for progress. It then reads each row through
 * the ConvertReader override, saves the result with InsertUpdate and collects it in the returned
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.ComponentModel;

using ralraRex.CommonEx;
using ralraRex.Common;
using System.Data.SqlClient;

using ralraRex.Export.PharmReferenceExport.BusinessLogic;
using ralraRex.Export.PharmReferenceExport.BusinessObjects;

namespace ralraRex.Export.PharmReferenceExport.Client
{
	/// <summary>
	/// Базовый класс для импорта данных
	/// </summary>
	public abstract class ImporterBase : ExternalDataWorkerBase
	{
		public ImporterBase(BackgroundWorker worker) : base(worker)
		{ }
		public ImporterBase() { }
		public virtual System.Collections.IList Import(string importFileName) { return null; }
	}

	public abstract class DbfImporter : ImporterBase
	{
		protected EGK_TO_COD_BL _egkToCodBl = null;
		public DbfImporter(BackgroundWorker worker) : base(worker)
		{
			_egkToCodBl = (EGK_TO_COD_BL)BLProvider.Instance.GetBL(typeof(EGK_TO_COD_BL));
		}
		public DbfImporter()
		{
			_egkToCodBl = (EGK_TO_COD_BL)BLProvider.Instance.GetBL(typeof(EGK_TO_COD_BL));
		}
		/// <summary>
		/// The base conversion yields null, which Import treats as a row to skip; subclasses must
		/// override it to import anything.
		/// </summary>
		protected virtual void ConvertReader(OleDbDataReader reader, out EGK_TO_COD egkToCod) { egkToCod = null; }
		public override System.Collections.IList Import(string importFileName)
		{
            System.IO.FileInfo fi = new System.IO.FileInfo(importFileName);
            string dbffolder = fi.DirectoryName;
            string dbffilename = fi.Name;

			if (_worker != null)
				_worker.ReportProgress(0);

			EGK_TO_COD_BL egkToCodBl = (EGK_TO_COD_BL)BLProvider.Instance.GetBL(typeof(EGK_TO_COD_BL));
			System.Collections.IList resultList = egkToCodBl.GetEmptyList();

            // The folder is the data source, and the file name is used as the table name in the
            // queries below.
            string connString = string.Format("Provider=VFPOLEDB.1;Data Source={0};Collating Sequence=RUSSIAN",
                dbffolder);                        
			using (OleDbConnection conn = new OleDbConnection(connString))
			{
				conn.Open();

				try
				{
					OleDbCommand cmd = new OleDbCommand();
					cmd.Connection = conn;
					cmd.CommandText = string.Format("select count(*) from {0}", dbffilename);
					int count = Convert.ToInt32(cmd.ExecuteScalar());

					cmd = new OleDbCommand();
					cmd.Connection = conn;
					cmd.CommandText = string.Format("select * from {0}", dbffilename);
					int n = 0;
					using (OleDbDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							// Cancelling returns null instead of a partial list, though rows
							// already passed to InsertUpdate stay saved.
							if (_worker != null && _worker.CancellationPending)
								return null;

							// Percent is taken before n grows, so the first row reports 0.
							// Example: the last of 4 rows reports 75, and 100 is sent only after
							// the loop. An empty table never enters the loop, so the zero count is
							// never divided by.
							int PercentOfWork = 100 * n / count;
							n++;

							if (_worker != null)
								_worker.ReportProgress(PercentOfWork);

							EGK_TO_COD egkToCod;
							ConvertReader(reader, out egkToCod);
							if (egkToCod != null)
							{
								_egkToCodBl.InsertUpdate(egkToCod);
								resultList.Add(egkToCod);
							}
						}
					}

				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
			if (_worker != null)
				_worker.ReportProgress(100);

			return resultList;
		}
	} //END DbfImporter.
} //END
