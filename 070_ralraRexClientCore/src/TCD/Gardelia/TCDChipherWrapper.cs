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
		/// The first line fixes the column count; every later non-empty line must have at least
		/// that many fields, extra fields are dropped.
		/// </summary>
		protected DataTable _GetData(string fileName)
		{
			DataTable dataTable = new DataTable();
			using (StreamReader streamReader = new StreamReader(fileName))
			{
				List<string> list = new List<string>();
				while (streamReader.Peek() >= 0)
				{
					string item = streamReader.ReadLine();
					list.Add(item);
				}
				// An empty file is rejected before any column is created.
				if (list.Count == 0)
				{
					throw new Exception("Не удалось считать данные из файла");
				}
				string[] array = list[0].Split(new char[]
				{
					';'
				});
				if (array == null || array.Length == 0)
				{
					throw new Exception("Не удалось определить количество полей в файле данных");
				}
				int num = array.Length;
				if (num != 0)
				{
					for (int i = 0; i < num; i++)
					{
						dataTable.Columns.Add(string.Format("Field{0}", i));
					}
				}
				try
				{
					foreach (string current in list)
					{
						if (!string.IsNullOrEmpty(current))
						{
							// A row with fewer fields than the first line throws IndexOutOfRange,
							// rethrown below as a table initialisation error.
							string[] array2 = current.Split(new char[]
							{
								';'
							});
							DataRow dataRow = dataTable.NewRow();
							for (int j = 0; j < num; j++)
							{
								dataRow[j] = array2[j];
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

		/// <summary>
		/// Returns null when the file dialog is cancelled; otherwise one document per 200 valid
		/// rows, with rejected rows collected in errorPositionList.
		/// </summary>
		public override List<XmlDocument> GetXmlData(out XmlDocument errorPositionList)
		{
			errorPositionList = new XmlDocument();
			XmlNode xmlNode = Utils.AddNode(errorPositionList, "XML", null);
			using (FrmTCDChipher frmTCDChipher = new FrmTCDChipher())
			{
				if (frmTCDChipher.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					DataTable dataTable = _GetData(frmTCDChipher.Filename);
					List<XmlDocument> list = new List<XmlDocument>();
					int num = 0;
					XmlNode xmlNode2 = null;
					foreach (DataRow dataRow in dataTable.Rows)
					{
						// The counter restarts at 200, so 450 valid rows give documents of 200,
						// 200 and 50.
						if (num == 200)
						{
							num = 0;
						}
						if (num == 0)
						{
							XmlDocument xmlDocument = new XmlDocument();
							list.Add(xmlDocument);
							xmlNode2 = Utils.AddNode(xmlDocument, "XML", null);
						}
						string oid_MATERIALS = dataRow[0].ToString();
						string text = dataRow[1].ToString();
						string quantityValue = dataRow[2].ToString();
						string denominatorValue = dataRow[3].ToString();
						bool isKiz = KizParser.IsKiz(text);
						CHECK_IMPORT_DATA check_IMPORT_DATA = CheckImport(text, 0L, isKiz);
						bool isError = check_IMPORT_DATA.IsError;
						XmlNode xmlNode3 = null;
						int num2;
						// Both numbers must parse as int and the check must pass; num2 only serves
						// the parse and is overwritten.
						if (int.TryParse(quantityValue, out num2) && int.TryParse(denominatorValue, out num2) && !isError)
						{
							xmlNode3 = Utils.AddNode(xmlNode2, "ITEM", null);
							num++;
						}
						else
						{
							// Rejected rows go to the error document and do not advance the batch
							// counter.
							xmlNode3 = Utils.AddNode(xmlNode, "ITEM", null);
						}
						Utils.AddNode(xmlNode3, "CODE_1C", oid_MATERIALS);
						Utils.AddNode(xmlNode3, "BARCODE", text);
						// A KIZ code always counts as one unit, whatever quantity was scanned.
						Utils.AddNode(xmlNode3, "QUANTITY", isKiz ? "1" : quantityValue);
						Utils.AddNode(xmlNode3, "DENOMINATOR", denominatorValue);
						bool flag = text.StartsWith("20");
						Utils.AddNode(xmlNode3, "IS_INTERNAL", flag ? 1L : 0L);
						Utils.AddNode(xmlNode3, "IS_KIZ", isKiz ? 1L : 0L);
						Utils.AddNode(xmlNode3, "TEXT_CHECK_IMPORT", check_IMPORT_DATA.TEXT);
						Utils.AddNode(xmlNode3, "ERROR_TYPE_CHECK_IMPORT", check_IMPORT_DATA.ERROR_TYPE);
					}
					return list;
				}
			}
			return null;
		}
	}
}
