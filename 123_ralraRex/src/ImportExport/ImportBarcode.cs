/*
 * Loads barcodes from an Excel sheet. Each row's ID_TALTALIA and BARCODE become a ROW element, and
 * the rows go to BarcodeLoadData in packets of PacketSize. The last partial packet is sent when
 * the final row is reached.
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
	/// Класс для загрузки баркодов из Excel
	/// </summary> 
	public class ImportBarcode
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
						oNode.AddNode("BARCODE", oDataRow.GetString("BARCODE"));

						// The first-packet flag is true only on the first call; an empty sheet
						// makes no call at all.
						if (++nRow % UtilsLoc.PacketSize == 0 ||
                            nRow == oDataTable.Rows.Count) // send part
						{
                            Trace.WriteLine(string.Format("Загрузка баркодов: {0}/{1}",
                                nRow, oDataTable.Rows.Count));
                            
                            ImportTaltalia_BL oBL = new ImportTaltalia_BL();
							oBL.BarcodeLoadData(bFirst, oDoc.InnerXml);
							bFirst = false;
							// Dropping the document makes the next row start a fresh packet.
							oDoc = null;
						}

						// Pumps window messages so the form can repaint between rows.
						System.Windows.Forms.Application.DoEvents();
					}

				}	// command

			} // connection
		}
	}
}
