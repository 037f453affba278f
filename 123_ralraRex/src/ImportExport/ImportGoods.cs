/*
 * Loads goods from an Excel sheet in packets through GoodsLoadData, and SaveData separately calls
 * GoodsSaveData and traces the DataSet it returns. Each row becomes a ROW element holding
 * producer, name, flag, tax and registration fields. Numbers and dates are written through
 * Utils.SqlNumber and Utils.SqlDate.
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
	/// Класс для загрузки товаров из Excel
	/// </summary> 
	public class ImportGoods
	{
		/// <summary>
		/// Reads no file; it only triggers the save on a new business object and traces the result.
		/// </summary>
		public void SaveData()
		{
            ImportTaltalia_BL oBL = new ImportTaltalia_BL();
			DataSet oResult = oBL.GoodsSaveData();
			Utils.TraceDataset(oResult);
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
					// Rows come from the DataSet filled above, so the whole sheet is in memory
					// before the first packet is sent.
					foreach (DataRow oDataRow in oDataTable.Rows)
					{
						if (oDoc == null)
						{
							oDoc = new XmlDocument();
							oRoot = oDoc.AddNode("XML");							
						}
						
                        XmlNode oNode = oRoot.AddNode("ROW");
						oNode.AddNode("ID_TALTALIA", oDataRow.GetLong("ID_TALTALIA"));
						oNode.AddNode("ID_PRODUCER", oDataRow.GetLong("ID_PRODUCER"));
						oNode.AddNode("NAME", oDataRow.GetString("NAME"));
						oNode.AddNode("TYPE", oDataRow.GetString("TYPE"));
						oNode.AddNode("IMPORTANT", oDataRow.GetString("IMPORTANT"));
						
                        // A tax below 1 is taken as a fraction and scaled to percent: 0.2 becomes
                        // 20, while 20 stays 20 and exactly 1 stays 1.
                        decimal dTax = oDataRow.GetDecimal("TAX");
						if (dTax < 1)
							dTax *= 100;
						oNode.AddNode("TAX", Utils.SqlNumber(dTax));
						
                        oNode.AddNode("NP", oDataRow.GetString("NP"));
						oNode.AddNode("REQUIRIED", oDataRow.GetString("REQUIRIED"));
						oNode.AddNode("IN_DRUG", oDataRow.GetString("IN_DRUG"));

						DateTime oRegDate = oDataRow.GetDate("REG_DATA");						
						decimal dRegPrice = oDataRow.GetDecimal("REG_PRICE");

						oNode.AddNode("REG_DATA", Utils.SqlDate(oRegDate));
						oNode.AddNode("REG_PRICE", Utils.SqlNumber(dRegPrice));

                        // Sends after each PacketSize rows and at the last row. Only the first
                        // call gets true, and the document is dropped so the next row starts a new
                        // packet.
                        if (++nRow % UtilsLoc.PacketSize == 0 ||
                            nRow == oDataTable.Rows.Count) // send part
                        {
                            Trace.WriteLine(string.Format("Загрузка товаров: {0}/{1}",
                                nRow, oDataTable.Rows.Count));
                        
                            ImportTaltalia_BL oBL = new ImportTaltalia_BL();
                            oBL.GoodsLoadData(bFirst, oDoc.InnerXml);
                            bFirst = false;
                            oDoc = null;
                        }

						// Lets the UI process messages between rows.
						System.Windows.Forms.Application.DoEvents();
					}

				}	// command

			} // connection
		}
	}
}
