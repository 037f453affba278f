/*
 * Loads EGK codes from an Excel sheet. Each row's ID_TALTALIA and CODE_EGK, both read as longs,
 * become ROW elements. These are sent to EgkLoadData in packets of PacketSize rows, plus a final
 * partial one.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

using ralraRex.MetaData.Core;
using ralraRex.ImportTaltalia;


namespace ralraRex.ImportExport
{
	/// <summary>
	/// Класс для загрузки кодов ЕГК из Excel
	/// </summary> 
	public class ImportEgk
	{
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

					// Unlike the other loaders, the document is created up front and replaced
					// right after each send, so every packet starts empty.
					XmlDocument oDoc = new XmlDocument();
					XmlNode oRoot = oDoc.AddNode("XML");						

					DataTable oDataTable = oDataSet.Tables[0];
					foreach (DataRow oDataRow in oDataTable.Rows)
					{
						XmlNode oNode = oRoot.AddNode("ROW");
						oNode.AddNode("ID_TALTALIA", oDataRow.GetLong("ID_TALTALIA"));
						oNode.AddNode("CODE_EGK", oDataRow.GetLong("CODE_EGK"));

						// The count is one-based after the increment: with a packet size of 2 and
						// 5 rows, sends happen after rows 2, 4 and 5.
						if (++nRow % UtilsLoc.PacketSize == 0 ||
                            nRow == oDataTable.Rows.Count) // send part
						{
                            Trace.WriteLine(string.Format("Загрузка ЕГК: {0}/{1}",
                                nRow, oDataTable.Rows.Count));

							ImportTaltalia_BL oBL = new ImportTaltalia_BL();
							// true is passed only for the first packet.
							oBL.EgkLoadData(bFirst, oDoc.InnerXml);
							bFirst = false;
							oDoc = new XmlDocument();
							oRoot = oDoc.AddNode("XML");
						}

						System.Windows.Forms.Application.DoEvents();
					}

				}	// command

			} // connection			
		}		
	}
}
