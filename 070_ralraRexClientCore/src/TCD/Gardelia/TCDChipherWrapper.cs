/*
 * Reads a semicolon-separated file picked in a dialog into a table, then turns each row into an
 * ITEM XML node. Rows whose quantity and denominator both parse as integers and whose barcode
 * passes CheckImport go into batches of up to 200 items per XmlDocument. Every other row goes into
 * the single error document returned through the out parameter. Cancelling the dialog returns
 * null.
 */
using DevExpress.XtraGrid.Columns;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;

namespace ralraRex.Client.Core.TCD.Gardelia
{
	public class TCDChipherWrapper : TCDWrapper
	{
		public override string ToString()
		{
			return "ТСД Chipher";
		}

		/// <summary>
		/// The first line sets the column count (Field0, Field1, and so on) and is itself added as
		/// a row, like every other non-empty line. Fields beyond that count are dropped.
		/// </summary>
		protected DataTable _GetData(string fileName)
		{
			DataTable dataTable = new DataTable();
			using (StreamReader streamReader = new StreamReader(fileName))
			{
				List<string> lines = new List<string>();
				while (streamReader.Peek() >= 0)
				{
					string item = streamReader.ReadLine();
					lines.Add(item);
				}
				if (lines.Count == 0)
				{
					throw new Exception("Не удалось считать данные из файла");
				}
				string[] headerFields = lines[0].Split(new char[]
				{
					';'
				});
				if (headerFields == null || headerFields.Length == 0)
				{
					throw new Exception("Не удалось определить количество полей в файле данных");
				}
				int fieldCount = headerFields.Length;
				if (fieldCount != 0)
				{
					for (int i = 0; i < fieldCount; i++)
					{
						dataTable.Columns.Add(string.Format("Field{0}", i));
					}
				}
				try
				{
					foreach (string current in lines)
					{
						if (!string.IsNullOrEmpty(current))
						{
							string[] fields = current.Split(new char[]
							{
								';'
							});
							DataRow dataRow = dataTable.NewRow();
							for (int j = 0; j < fieldCount; j++)
							{
								// With a first line of "a;b;c" there are three columns, so a later
								// line "x;y" fails at j = 2, and the failure is rethrown wrapped
								// in the outer exception.
								dataRow[j] = fields[j];
							}
							dataTable.Rows.Add(dataRow);
						}
					}
				}
				catch (Exception ex)
				{
					throw new Exception("Ошибка при инициализации выходной таблице по данным файла", ex);
				}
			}
			return dataTable;
		}

		public override List<XmlDocument> GetXmlData(out XmlDocument errorPositionList)
		{
			// The error root is created before the dialog opens, so the out parameter holds an XML
			// root even when null is returned.
			errorPositionList = new XmlDocument();
			XmlNode errorRoot = Utils.AddNode(errorPositionList, "XML", null);
			using (FrmTCDChipher frmTCDChipher = new FrmTCDChipher())
			{
				if (frmTCDChipher.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					DataTable dataTable = _GetData(frmTCDChipher.Filename);
					List<XmlDocument> documents = new List<XmlDocument>();
					int batchCount = 0;
					XmlNode batchRoot = null;
					foreach (DataRow dataRow in dataTable.Rows)
					{
						// batchCount counts only accepted items, so a document holds at most 200
						// of them, and a new one is opened on the row after the 200th.
						if (batchCount == 200)
						{
							batchCount = 0;
						}
						if (batchCount == 0)
						{
							XmlDocument xmlDocument = new XmlDocument();
							documents.Add(xmlDocument);
							batchRoot = Utils.AddNode(xmlDocument, "XML", null);
						}
						// Fields are read by position, so a file with fewer than four fields
						// throws here, outside the wrapping try.
						string oid_MATERIALS = dataRow[0].ToString();
						string barcode = dataRow[1].ToString();
						string quantityValue = dataRow[2].ToString();
						string denominatorValue = dataRow[3].ToString();
						bool isKiz = KizParser.IsKiz(barcode);
						CHECK_IMPORT_DATA check_IMPORT_DATA = CheckImport(barcode, 0L, isKiz);
						bool isError = check_IMPORT_DATA.IsError;
						XmlNode itemNode = null;
						int parsed;
						// Both numbers must parse as int and the check must pass; parsed only serves
						// the parse and is overwritten.
						if (int.TryParse(quantityValue, out parsed) && int.TryParse(denominatorValue, out parsed) && !isError)
						{
							itemNode = Utils.AddNode(batchRoot, "ITEM", null);
							batchCount++;
						}
						else
						{
							itemNode = Utils.AddNode(errorRoot, "ITEM", null);
						}
						// Accepted and rejected rows get the same child nodes, including the
						// check's TEXT and ERROR_TYPE.
						Utils.AddNode(itemNode, "CODE_1C", oid_MATERIALS);
						Utils.AddNode(itemNode, "BARCODE", barcode);
						// KIZ barcodes always record a quantity of 1, whatever the file says.
						Utils.AddNode(itemNode, "QUANTITY", isKiz ? "1" : quantityValue);
						Utils.AddNode(itemNode, "DENOMINATOR", denominatorValue);
						// For example, a barcode "2012345" is flagged as internal, while "4601234"
						// is not.
						bool isInternal = barcode.StartsWith("20");
						Utils.AddNode(itemNode, "IS_INTERNAL", isInternal ? 1L : 0L);
						Utils.AddNode(itemNode, "IS_KIZ", isKiz ? 1L : 0L);
						Utils.AddNode(itemNode, "TEXT_CHECK_IMPORT", check_IMPORT_DATA.TEXT);
						Utils.AddNode(itemNode, "ERROR_TYPE_CHECK_IMPORT", check_IMPORT_DATA.ERROR_TYPE);
					}
					return documents;
				}
			}
			return null;
		}
	}
}
