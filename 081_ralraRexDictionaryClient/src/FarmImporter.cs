/*
 * Imports drug codes and names from an Access .mdb file that the user chooses. The public LoadData
 * asks for the file and shows a ProgressForm given StartLoadData as its handler, which runs the
 * import on a second instance sharing that form. The private LoadData(fileName) reads the whole
 * Drugs table and packs its rows into XML batches of PacketSize. Each batch goes to LoadData(bool,
 * string), which opens one connection and transaction on its first call. The transaction is
 * committed only if every batch runs without error, and the connection fields are cleared when the
 * import ends.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Common;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.Dictionary.Client
{
	class FarmImporter
	{
		/// <summary>
		/// Параметры доступа к базе FarmCode
		/// </summary>
		private class MSAccess
		{
			/// <summary>
			/// This is the number of rows per XML batch. For example, 250 rows are sent as batches
			/// of 100, 100 and 50.
			/// </summary>
			private static int packetSize = 100;
			private static String farmGoodsTable = "Drugs";
			private static String connectionString = 
				DBFUtils.FormatConnectionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source='{0}';");
			/// <summary>
			/// Число записей по которому происходит разделение данных на пакеты для загрузки
			/// </summary>
			public static int PacketSize
			{
				get { return packetSize; }
			}
			/// <summary>
			/// Имя таблицы ассортимента
			/// </summary>
			public static string FarmGoodsTable
			{
				get { return farmGoodsTable; }
			}
			/// <summary>
			/// Шаблон строки подключения
			/// </summary>
			public static string ConnectionString(String fileName)
			{
				// Puts the file path into the template's placeholder.
				return String.Format(connectionString, fileName);
			}
		}
		#region Свойства
		private ProgressForm progressForm;
		/// <summary>
		/// The connection and transaction are opened by the first batch. They are shared by all
		/// later batches until the finally block of LoadData(fileName) releases them.
		/// </summary>
		private SqlConnection sqlConnection;
		private SqlTransaction sqlTransaction;
		/// <summary>
		/// Holds the path chosen in the dialog, which StartLoadData reads.
		/// </summary>
		private string source;
		#endregion
		public void LoadData()
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Multiselect = false;
				ofd.Filter = "Файлы MSAccess (*.mdb)|*.mdb";
				ofd.InitialDirectory = Application.StartupPath;
				// Cancelling the dialog returns before any progress form is created.
				if (ofd.ShowDialog() != DialogResult.OK) return;
				this.source = ofd.FileName;
			}
			Application.DoEvents();
			this.progressForm = new ProgressForm(new EventHandler(this.StartLoadData));
			try
			{
				this.progressForm.End = false;
				this.progressForm.ShowDialog();
			}
			finally
			{
				this.progressForm = null;
			}
		}
		/// <summary>
		/// Запуск загрузки данных
		/// </summary>
		/// <param name="sender">источник события</param>
		/// <param name="e">аргумент события</param>
		private void StartLoadData(Object sender, EventArgs e)
		{
			// The import runs on a fresh instance, which is given this instance's progress form.
			FarmImporter dataLoader = new FarmImporter();
			dataLoader.progressForm = this.progressForm;
			// The new instance starts with a null connection and transaction, so each run opens
			// its own transaction.
			dataLoader.LoadData(this.source);
		}
		/// <summary>
		/// Загрузка данных
		/// </summary>
		/// <param name="fileName">источник загрузки базы данных</param>
		private void LoadData(String fileName)
		{
			if (this.progressForm != null)
				this.progressForm.ProgressBar.Value = this.progressForm.ProgressBar.Maximum / 2;
			Trace.WriteLine("Синхронизация данных...");
			Cursor crs = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			Application.DoEvents();
			String strCmd;
			bool completed = false;
			strCmd = @"select * from " + MSAccess.FarmGoodsTable;
			try
			{
				using (OleDbConnection cn = new OleDbConnection(MSAccess.ConnectionString(fileName)))
				{
					// Открываем подключение
					cn.Open();
					using (OleDbCommand cmd = new OleDbCommand(strCmd, cn))
					{
						OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
						Cursor.Current = Cursors.WaitCursor;
						DataSet dataSet = new DataSet();
						// The whole source table is loaded into memory before batching starts.
						adapter.Fill(dataSet);
						int count = 0;
						bool start = true;
						XmlDocument doc = null;
						XmlNode xml = null;
						foreach (DataRow sourceRow in dataSet.Tables[0].Rows)
						{
							// A new XML document begins each batch, because doc is reset to null
							// after every batch is sent.
							if (doc == null)
							{
								doc = new XmlDocument();
								xml = Utils.AddNode(doc, "XML");
							}
							XmlNode node = Utils.AddNode(xml, "ROW");
							Utils.AddNode(node, "DrugCode", Utils.GetLong(sourceRow, "DrugCode"));
							Utils.AddNode(node, "DrugName", Utils.GetString(sourceRow, "DrugName"));
							// A batch is sent every PacketSize rows, plus once for a final partial
							// batch. For 250 rows it is sent at counts 100, 200 and 250. When the
							// row count is an exact multiple, no empty batch follows.
							if ((++count % MSAccess.PacketSize == 0) || (count == dataSet.Tables[0].Rows.Count))
							{
								Trace.WriteLine(String.Format("Загрузка фармкодов: {0} из {1}", count, dataSet.Tables[0].Rows.Count));
								if (this.progressForm != null)
									this.progressForm.ProgressBar.Value = 100 * count / dataSet.Tables[0].Rows.Count;
								String xmlData = doc.InnerXml;
								// start is true only for the first batch. A failed call rolls back
								// and nulls sqlTransaction, and the check below uses that to stop
								// the loop.
								LoadData(start, xmlData);
								// Завершаем выполнение
								if (sqlTransaction == null)
									break;
								// This line is reached only after a successful batch, so every
								// later batch passes the init flag as false.
								start = false;
								doc = null;
							}
							Cursor.Current = Cursors.WaitCursor;
							Application.DoEvents();
						}
					}
				}
				// This flag is also set after the loop stops on a failed batch. In that case the
				// transaction is already null, so nothing is committed.
				completed = true;
			}
			finally
			{
				// A transaction left open here is committed on success and rolled back if reading
				// or batching threw.
				if (sqlTransaction != null)
				{
					if (completed)
					{
						Trace.WriteLine("Загрузка успешно завершена !");
						sqlTransaction.Commit();
					}
					else
						sqlTransaction.Rollback();
					sqlTransaction.Dispose();
					sqlTransaction = null;
				}
				if (this.sqlConnection != null)
					this.sqlConnection.Dispose();
				this.sqlConnection = null;
				Cursor.Current = crs;
				if (this.progressForm != null)
				{
					// DateTime ticks are 100 ns each, so 30000000 ticks is the 3-second wait.
					// DoEvents keeps the form responsive during the wait.
					long stop = DateTime.Now.Ticks;
					// Закрываем окно загрузки данных через 3 сек.
					while ((DateTime.Now.Ticks - stop) < 30000000)
						Application.DoEvents();
					this.progressForm.End = true;
					this.progressForm.Close();
				}
			}
		}
		/// <summary>
		/// Runs one XML batch inside the shared transaction and opens the connection and
		/// transaction on the first call. On any error it rolls back, disposes and nulls the
		/// transaction, and reports the error instead of rethrowing. The caller can detect the
		/// failure only through that null transaction.
		/// </summary>
		private void LoadData(bool initTable, string xml)
		{
			if (sqlConnection == null)
			{
                DataService_BL dataService = new DataService_BL();
                sqlConnection = new SqlConnection(dataService.ConnectionString);
				sqlConnection.Open();
				sqlTransaction = sqlConnection.BeginTransaction();
			}
			try
			{
				using (SqlCommand cmd = new SqlCommand("USP_FARM_IMPORT", sqlConnection, sqlTransaction))
				{
					// The init bit is 1 only for the first batch of a run.
					cmd.Parameters.Add("@INIT", SqlDbType.Bit).Value = (initTable ? 1 : 0);
					cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xml;
					cmd.CommandType = CommandType.StoredProcedure;
					// The timeout is 3600 seconds, which allows up to one hour per batch.
					cmd.CommandTimeout = 3600;
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				sqlTransaction.Rollback();
				sqlTransaction.Dispose();
				sqlTransaction = null;
				// The progress form's trace is switched off while the error dialog is shown and
				// switched back on after it closes.
				if (this.progressForm != null)
					this.progressForm.trace.Enabled = false;
				// Уведомляем пользователя об ошибке
				ralraRex.Common.Logger.Error(ex.Message, ex);
				ralraRex.Common.Logger.ShowDialog(ex);
				if (this.progressForm != null)
					this.progressForm.trace.Enabled = true;
			}
		}
	}
}
