/*
 * Reads one Excel sheet through OLE DB and sends its rows to ImportTaltalia_BL as XML packets.
 * LoadKlass sends classifier rows (CODE, PARENTCODE, NAME) and then asks the same business object
 * to save. LoadData sends ID_TALTALIA and CODE_ATXC pairs. Both methods load the whole sheet into
 * a DataSet, build ROW elements under an XML root, and send the document after every PacketSize
 * rows and after the last row. They pass true as the first argument only on the first send.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Xml;

using System.Diagnostics;

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Dictionary.Client;
using ralraRex.Controls;
using ralraRex.ImportTaltalia;

namespace ralraRex.ImportExport
{
	/// <summary>
	/// Класс для загрузки классификатора и справочника АТС
	/// </summary> 
	public class ImportAts
	{

		public void LoadKlass(string fileName, string sheetName)
		{

            // One business object serves every packet and the final save, so all these calls reach
            // the same instance.
            ImportTaltalia_BL oBL = new ImportTaltalia_BL();
			// The sheet name is wrapped as [name$], the form Jet uses for a worksheet. Removing
			// ']' stops the name from closing the bracket early, and a null name becomes an empty
			// string.
			string sSql = "select * from [" + (sheetName ?? string.Empty).Replace("]", string.Empty) + "$]";

			using (OleDbConnection conn = new OleDbConnection( UtilsLoc.ConnectionString(fileName)))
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
						// A null document means the previous packet was just sent, so a new root
						// is started and earlier rows are not sent again.
						if (oDoc == null)
						{
							oDoc = new XmlDocument();
							oRoot = oDoc.AddNode("XML");							
						}
						
                        XmlNode oNode = oRoot.AddNode("ROW");
						oNode.AddNode("CODE", oDataRow.GetString("CODE"));
						oNode.AddNode("PARENTCODE", oDataRow.GetString("PARENTCODE"));
						oNode.AddNode("NAME", oDataRow.GetString("NAME"));

						// With a packet size of 3 and 7 rows, sends happen after rows 3, 6 and 7,
						// so a short tail packet is still sent.
						if (++nRow % UtilsLoc.PacketSize == 0 ||
                            nRow == oDataTable.Rows.Count) // send part
						{                            
                            Trace.WriteLine(string.Format("Загрузка классификатора ATX: {0}/{1}",
                                nRow, oDataTable.Rows.Count));

							oBL.AtsClassifierLoad(bFirst, oDoc.InnerXml);
							bFirst = false;
							oDoc = null;
						}

						// Lets the window process pending messages between rows so the UI stays
						// responsive during a long import.
						System.Windows.Forms.Application.DoEvents();
					}

				}	// command

				// Runs after the row loop even on an empty sheet, where no packet was sent; the
				// returned DataSet is only written to the trace.
				Trace.WriteLine("Сохранение результатов");
				{
					DataSet oResult = oBL.AtsClassifierSave();
					ralraRex.MetaData.Core.Utils.TraceDataset(oResult);
				}

			} // connection
			
		}



		public void LoadData(string fileName, string sheetName)
		{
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
						oNode.AddNode("ID_TALTALIA", oDataRow.GetLong("ID_TALTALIA"));
						oNode.AddNode("CODE_ATXC", oDataRow.GetString("CODE_ATXC"));

						if (++nRow % UtilsLoc.PacketSize == 0 ||
                            nRow == oDataTable.Rows.Count) // send part
						{
                            Trace.WriteLine(string.Format("Загрузка производителей: {0}/{1}",
                                nRow, oDataTable.Rows.Count));
                            
                            // Unlike LoadKlass, a new business object is created for each packet,
                            // and each packet's result is traced.
                            ImportTaltalia_BL oBL = new ImportTaltalia_BL();
                            DataSet oResult = oBL.AtsGoodsLoad(bFirst, oDoc.InnerXml);
                            ralraRex.MetaData.Core.Utils.TraceDataset(oResult);

							bFirst = false;
							oDoc = null;
						}

						System.Windows.Forms.Application.DoEvents();
					}

				}	// command

			} // connection			
		}
	}
}
