/*
 * Loads producers from an Excel sheet. Each row's ID_PRODUCER, COUNTRY and NAME become a ROW
 * element, and packets of PacketSize rows go to ProducerLoadData, with the last one possibly
 * shorter. SaveData is a separate step that calls ProducerSaveData and traces its result.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

using ralraRex.MetaData.Core;
using ralraRex.ImportTaltalia;

namespace ralraRex.ImportExport
{
	/// <summary>
	/// Класс для загрузки производителей из Excel
	/// </summary> 
	public class ImportProducer
	{
		public void SaveData()
		{
            ImportTaltalia_BL oBL = new ImportTaltalia_BL();
			DataSet oResult = oBL.ProducerSaveData();
			Utils.TraceDataset(oResult);
		}


		public void LoadData(string fileName, string sheetName)
		{
			// Bracketing as [name$] addresses the worksheet; ']' is removed so it cannot end the
			// identifier.
			string sSql = "select * from [" + (sheetName ?? string.Empty).Replace("]", string.Empty) + "$]";

			using (OleDbConnection conn = new OleDbConnection(UtilsLoc.ConnectionString(fileName)))
			{
				conn.Open();

				using (OleDbCommand oDbCommand = new OleDbCommand(sSql, conn))
				{

					DataSet oDataSet = new DataSet();
					OleDbDataAdapter oDbDataAdapter = new OleDbDataAdapter(oDbCommand);
					oDbDataAdapter.Fill(oDataSet);
					

                    int nRow = 0;
                    bool bFirst = true;

					XmlDocument oDoc = null;
					XmlNode oRoot = null;

                    DataTable oDataTable = oDataSet.Tables[0];
					foreach (DataRow oDataRow in oDataTable.Rows)
					{
						if (oDoc == null)
						{
							oDoc = new XmlDocument();
							oRoot = oDoc.AddNode("XML");							
						}
						
						XmlNode oNode = oRoot.AddNode("ROW");
						oNode.AddNode("ID_PRODUCER", oDataRow.GetLong("ID_PRODUCER"));
						oNode.AddNode("COUNTRY", oDataRow.GetString("COUNTRY"));
						oNode.AddNode("NAME", oDataRow.GetString("NAME"));

						// With a packet size of 4 and 10 rows, sends happen after rows 4, 8 and
						// 10.
						if (++nRow % UtilsLoc.PacketSize == 0 ||
                            nRow == oDataTable.Rows.Count) // send part
						{
                            Trace.WriteLine(string.Format("Загрузка производителей: {0}/{1}",
                                nRow, oDataTable.Rows.Count));

							ImportTaltalia_BL oBL = new ImportTaltalia_BL();
							oBL.ProducerLoadData(bFirst, oDoc.InnerXml);
							bFirst = false;
							// Nulling the document lets the next row create a fresh one; bFirst is
							// true only for the first send.
							oDoc = null;
						}

						// Keeps the window responsive during the row loop.
						System.Windows.Forms.Application.DoEvents();
					}

				}	// command

			} // connection
		}
	}
}
