/*
 * Imports a store's distribution matrix from a semicolon-separated CSV file in two server round
 * trips. Execute asks for a store GUID and a file. LoadFile then parses the lines into one
 * ImportPart per barcode, taking QP and dose from the article name through CorrectArticleNum,
 * ExtractArticleNum and ExtractDose. The barcode rows go as XML to the prepare procedure.
 * GroupPrepared merges its first result table with the same barcode dictionary into one row per
 * GUID, which is sent to the save procedure. Each procedure result is appended to a text log in
 * the temp directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Dictionary.Client.DistributionMatrix;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
	public class GoodsDistributionMatrixImportConsis : IPluginGridAction
	{
		private DataSet DistrMatrixConsisPrepare(string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
				throw new ArgumentNullException("Не передаются данные в DistrMatrixConsisPrepare");
			}
			SqlParameter param = CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xml);
			return CustomDataService.ExecStoredProc("USP_GOODS_DISTRIBUTION_MATRIX_CONSIS_PREPARE_SAVE", new SqlParameter[]
			{
				param
			}).AsDataSet();
		}

		private DataSet DistrMatrixConsisSave(string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
				throw new ArgumentNullException("Не передаются данные в DistrMatrixConsisSave");
			}
			SqlParameter param = CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, xml);
			return CustomDataService.ExecStoredProc("USP_GOODS_DISTRIBUTION_MATRIX_CONSIS_SAVE", new SqlParameter[]
			{
				param
			}).AsDataSet();
		}

		/// <summary>
		/// Appends to fileName under Utils.TempDir() in the system default encoding and never
		/// overwrites it. Each table starts with a dashed line, and each row is written as its
		/// values joined by spaces. A null or table-less data set writes nothing, not even the
		/// completion time.
		/// </summary>
		private void WriteDataSetLog(DataSet ds, string fileName)
		{
			if (ds == null || ds.Tables == null || ds.Tables.Count <= 0)
			{
				return;
			}
			string path = Path.Combine(Utils.TempDir(), fileName);
			using (StreamWriter streamWriter = new StreamWriter(path, true, Encoding.Default))
			{
				foreach (DataTable dataTable in ds.Tables)
				{
					streamWriter.WriteLine("--------------------------------------------------------------");
					foreach (DataRow dataRow in dataTable.Rows)
					{
						string line = string.Empty;
						foreach (object obj in dataTable.Columns)
						{
							DataColumn column = (DataColumn)obj;
							line = line + dataRow[column] + " ";
						}
						streamWriter.WriteLine(line);
					}
				}
				streamWriter.WriteLine("Загрузка закончена в {0}", DateTime.Now);
				streamWriter.Close();
			}
		}

		/// <summary>
		/// Runs the whole import on the UI thread. An exception from LoadFile propagates out, so
		/// the grid is then not refreshed.
		/// </summary>
		public void Execute(IGridController gridController, DataRow row)
		{
			DistributionMatrixStoreIdForm distributionMatrixStoreIdForm = new DistributionMatrixStoreIdForm();
			distributionMatrixStoreIdForm.ShowDialog();
			if (distributionMatrixStoreIdForm.DialogResult != DialogResult.OK)
			{
				MessageBox.Show("Импорт не выполнен", "Сообщение", MessageBoxButtons.OK);
				return;
			}
			Guid storeGuid = distributionMatrixStoreIdForm.StoreGuid;
			// A dialog closed with OK can still carry Guid.Empty, so that value is rejected before
			// any file is read.
			if (storeGuid == Guid.Empty)
			{
				MessageBox.Show("ID склада не должен быть пустым", "Сообщение", MessageBoxButtons.OK);
				return;
			}
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = "c:\\";
			openFileDialog.Filter = "csv files (*.csv)|*.csv";
			openFileDialog.FilterIndex = 2;
			openFileDialog.RestoreDirectory = true;
			// The extension test is case-sensitive. A file named DATA.CSV yields ".CSV" and is
			// skipped without any message.
			if (openFileDialog.ShowDialog() == DialogResult.OK && openFileDialog.FileName != null && Path.GetExtension(openFileDialog.FileName) == ".csv")
			{
				this.LoadFile(openFileDialog.FileName, storeGuid.ToString());
				gridController.RefreshData();
			}
		}

		/// <summary>
		/// Returns the index just past the first ordinal match, or -1. Example: " tab " in "aspirin
		/// tab 0.5" is found at 7, so 12 is returned, which is the index of '0'.
		/// </summary>
		private int FindOneDose(string search, string where)
		{
			if (string.IsNullOrEmpty(search) || string.IsNullOrEmpty(where))
			{
				return -1;
			}
			int index = where.IndexOf(search, StringComparison.Ordinal);
			if (index != -1)
			{
				return index + search.Length;
			}
			return -1;
		}

		/// <summary>
		/// Returns the end of the first marker in list order that occurs anywhere in the text, not
		/// of the marker that occurs earliest. Longer variants such as " tab p/o " come before "
		/// tab " so the whole marker is skipped. The final single space is the fallback for any
		/// text that contains a space.
		/// </summary>
		private int FindDoseEnd(string from)
		{
			if (string.IsNullOrEmpty(from))
			{
				return -1;
			}
			List<string> doseMarkers = new List<string>
			{
				"Test-poloski ",
				" gran d/susp ",
				" gran ",
				" por d/ing ",
				" kaps/vag ",
				" kaps ",
				" supp/vag ",
				" tab/kishechnorast. ",
				" tab p/pl/ob ",
				" tab. p.pl.o ",
				" tab/ship ",
				" tab/vag ",
				" tab p/o ",
				" tab/zhev ",
				" (tabl+kaps)",
				" tab. ",
				" tab ",
				" таб п/пл об ",
				" таб. ",
				" r-r ",
				"gel ",
				" sashe ",
				" drzh ",
				" supp ",
				" sprej/naz ",
				"sprej/naz.",
				" aer ",
				" maz tuba ",
				" maz ",
				" krem tuba ",
				" krem/vag ",
				" krem ",
				" pasta tuba ",
				" суп.",
				" TDTS ",
				" por fl ",
				" "
			};
			using (List<string>.Enumerator enumerator = doseMarkers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string search = enumerator.Current;
					int doseStart = this.FindOneDose(search, from);
					if (doseStart != -1)
					{
						return doseStart;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Reads digits and at most one dot from the FindDoseEnd position. It stops at any other
		/// character, at a second dot or at '¹'. It returns null when no marker matches or nothing
		/// readable follows. Example: "aspirin tab 0.5 ¹20" starts at 12 and gives "0.5". The text
		/// "x tab 1.2.3" gives "1.2".
		/// </summary>
		private string ExtractDose(string from)
		{
			string dose = null;
			int doseStart = this.FindDoseEnd(from);
			if (doseStart == -1)
			{
				return null;
			}
			bool dotFound = false;
			for (int i = doseStart; i < from.Length; i++)
			{
				char c = from[i];
				if (c == '¹')
				{
					break;
				}
				if (c == '.')
				{
					if (dotFound)
					{
						break;
					}
					dotFound = true;
					if (string.IsNullOrEmpty(dose))
					{
						dose = "";
					}
					dose += c;
				}
				else
				{
					if (!char.IsNumber(c))
					{
						break;
					}
					if (string.IsNullOrEmpty(dose))
					{
						dose = "";
					}
					dose += c;
				}
			}
			return dose;
		}

		/// <summary>
		/// Lowercases the name and rewrites the listed count spellings, such as " n20" or " n 20",
		/// and also " №", to the '¹' marker that ExtractArticleNum looks for. Unlisted counts such
		/// as " n 25" stay as they are and later yield QP 0.
		/// </summary>
		private string CorrectArticleNum(string a)
		{
			if (!string.IsNullOrEmpty(a))
			{
				a = a.ToLower().Replace(" n14", " ¹14");
				a = a.ToLower().Replace(" n 14", " ¹14");
				a = a.ToLower().Replace(" n15", " ¹15");
				a = a.ToLower().Replace(" n 15", " ¹15");
				a = a.ToLower().Replace(" n20", " ¹20");
				a = a.ToLower().Replace(" n 20", " ¹20");
				a = a.ToLower().Replace(" n28", " ¹28");
				a = a.ToLower().Replace(" n 28", " ¹28");
				a = a.ToLower().Replace(" n30", " ¹30");
				a = a.ToLower().Replace("n30", " ¹30");
				a = a.ToLower().Replace(" n 30", " ¹30");
				a = a.ToLower().Replace(" n50", " ¹50");
				a = a.ToLower().Replace(" n 50", " ¹50");
				a = a.ToLower().Replace(" n60", " ¹60");
				a = a.ToLower().Replace(" n 60", " ¹60");
				a = a.ToLower().Replace(" n100", " ¹100");
				a = a.ToLower().Replace(" n.100", " ¹100");
				a = a.ToLower().Replace(" n 100", " ¹100");
				a = a.ToLower().Replace(" n180", " ¹180");
				a = a.ToLower().Replace(" n 180", " ¹180");
				a = a.Replace(" №", " ¹");
			}
			return a;
		}

		/// <summary>
		/// Reads the digits right after the first '¹'. The "0" seed keeps Convert.ToInt32 from
		/// getting an empty string, so a missing marker or digit gives 0. Example: "¹20" becomes
		/// "020", which is 20. A run of digits too long for int throws OverflowException.
		/// </summary>
		private int ExtractArticleNum(string articleName)
		{
			if (string.IsNullOrEmpty(articleName))
			{
				return 0;
			}
			int markIndex = articleName.IndexOf("¹", StringComparison.Ordinal);
			if (markIndex != -1)
			{
				string digits = "0";
				for (int i = markIndex + 1; i < articleName.Length; i++)
				{
					char value = articleName[i];
					if (!char.IsNumber(value))
					{
						break;
					}
					digits += value;
				}
				return Convert.ToInt32(digits);
			}
			return 0;
		}

		/// <summary>
		/// Lines are split on ';' without quote handling. A ';' inside a quoted value therefore
		/// changes the field count, and only lines with exactly 14 fields are used. The header
		/// line, whose first field is package_position, is skipped.
		/// </summary>
		private void LoadFile(string file, string storeGuid)
		{
			if (!File.Exists(file))
			{
				throw new Exception(string.Format("Не найден файл [{0}]", file));
			}
			Dictionary<string, ImportPart> dictionary = new Dictionary<string, ImportPart>();
			XmlDocument xmlDocument = new XmlDocument();
			XmlNode parentNode = Utils.AddNode(xmlDocument, "XML", null);
			using (StreamReader streamReader = new StreamReader(file, new UTF8Encoding(false)))
			{
				while (!streamReader.EndOfStream)
				{
					string line = streamReader.ReadLine();
					if (!string.IsNullOrEmpty(line))
					{
						string[] fields = line.Split(new char[]
						{
							';'
						});
						if (fields.Length == 14 && !(fields[0] == "package_position"))
						{
							// Fields used: 1 is the article name, 6 the stock, 7 the barcode, 9
							// the addresses and 12 the max. Each field is trimmed of spaces and
							// then of double quotes, and rows with an empty barcode are dropped.
							string barcode = fields[7].Trim().Trim(new char[]
							{
								'"'
							});
							if (!string.IsNullOrEmpty(barcode))
							{
								int qp = 0;
								string dose = null;
								string articleName = fields[1].Trim().Trim(new char[]
								{
									'"'
								});
								if (!string.IsNullOrEmpty(articleName))
								{
									articleName = this.CorrectArticleNum(articleName);
									qp = this.ExtractArticleNum(articleName);
									dose = this.ExtractDose(articleName);
								}
								string addresses = fields[9].Trim().Trim(new char[]
								{
									'"'
								});
								// An empty or non-numeric max or stock throws FormatException.
								// That aborts the import before anything is sent to the server.
								int max = Convert.ToInt32(fields[12].Trim().Trim(new char[]
								{
									'"'
								}));
								int stock = Convert.ToInt32(fields[6].Trim().Trim(new char[]
								{
									'"'
								}));
								if (!dictionary.ContainsKey(barcode))
								{
									dictionary.Add(barcode, new ImportPart
									{
										Addresses = addresses,
										Max = max,
										Stock = stock,
										Qp = qp,
										Dose = dose
									});
								}
								else
								{
									// A repeated barcode is merged into the existing entry.
									// Addresses are joined with ';', max and stock are summed, and
									// the first nonzero QP and first non-empty dose are kept.
									// Example: max 4 and 6 give Max 10.
									ImportPart value = dictionary[barcode];
									value.Addresses = value.Addresses + ";" + addresses;
									value.Max += max;
									value.Stock += stock;
									if (value.Qp == 0)
									{
										value.Qp = qp;
									}
									if (string.IsNullOrEmpty(value.Dose))
									{
										value.Dose = dose;
									}
									dictionary[barcode] = value;
								}
							}
						}
					}
				}
			}
			foreach (KeyValuePair<string, ImportPart> keyValuePair in dictionary)
			{
				XmlNode xmlNode = Utils.AddNode(parentNode, "ROW", null);
				Utils.AddNode(xmlNode, "ID_STORE_GLOBAL", storeGuid);
				Utils.AddNode(xmlNode, "BARCODE", keyValuePair.Key);
				Utils.AddNode(xmlNode, "MIN", "0");
				Utils.AddNode(xmlNode, "MAX", keyValuePair.Value.Max.ToString());
				Utils.AddNode(xmlNode, "STORE_ADDRESS", keyValuePair.Value.Addresses);
				Utils.AddNode(xmlNode, "STATUS", "Active");
				Utils.AddNode(xmlNode, "QP", keyValuePair.Value.Qp.ToString());
				// The dose is sent twice, once with commas turned into dots and once with dots
				// turned into commas, so "0.5" gives 0.5 and 0,5.
				Utils.AddNode(xmlNode, "DOSE_DOTS1", (keyValuePair.Value.Dose != null) ? keyValuePair.Value.Dose.Replace(',', '.') : null);
				Utils.AddNode(xmlNode, "DOSE_COMMAS1", (keyValuePair.Value.Dose != null) ? keyValuePair.Value.Dose.Replace('.', ',') : null);
			}
			// The order of these calls is fixed: the grouped XML is built from the prepare result
			// and from this same barcode dictionary.
			DataSet ds = this.DistrMatrixConsisPrepare(xmlDocument.InnerXml);
			this.WriteDataSetLog(ds, "Матрица распределения подготовка.txt");
			string xml = this.GroupPrepared(ds, storeGuid, dictionary);
			DataSet ds2 = this.DistrMatrixConsisSave(xml);
			this.WriteDataSetLog(ds2, "Матрица распределения сохранение.txt");
			MessageBox.Show("Загрузка завершена", "Сообщение", MessageBoxButtons.OK);
		}

		/// <summary>
		/// Each BC value must be a key of dict, otherwise KeyNotFoundException is thrown. GUID text
		/// that does not parse throws FormatException. A data set with no tables gives an XML root
		/// with no rows.
		/// </summary>
		public string GroupPrepared(DataSet ds0, string storeGuid, Dictionary<string, ImportPart> dict)
		{
			if (ds0 == null)
			{
				throw new ArgumentNullException("Нет подготовленных данных для сохранения");
			}
			if (string.IsNullOrEmpty(storeGuid))
			{
				throw new ArgumentNullException("Пустой ID склада");
			}
			if (dict == null)
			{
				throw new ArgumentNullException("Пустой словарь подготовленных данных");
			}
			XmlDocument xmlDocument = new XmlDocument();
			XmlNode parentNode = Utils.AddNode(xmlDocument, "XML", null);
			List<ImportPartPrepare> list = new List<ImportPartPrepare>();
			if (ds0 != null && ds0.Tables != null && ds0.Tables.Count > 0)
			{
				foreach (object obj in ds0.Tables[0].Rows)
				{
					DataRow dataRow = (DataRow)obj;
					list.Add(new ImportPartPrepare
					{
						Addresses = dataRow["A"].ToString(),
						Guid = new Guid(dataRow["GUID"].ToString()),
						Barcode = dataRow["BC"].ToString()
					});
				}
			}
			IEnumerable<IGrouping<Guid, ImportPartPrepare>> enumerable = from v in list
			group v by v.Guid;
			using (IEnumerator<IGrouping<Guid, ImportPartPrepare>> enumerator2 = enumerable.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					IGrouping<Guid, ImportPartPrepare> grouping = enumerator2.Current;
					int maxSum = 0;
					int stockSum = 0;
					string addresses = "";
					string barcodes = "";
					int qp = 0;
					string dose = null;
					// Max and stock are summed from dict. Addresses come from column A and are
					// joined with ';', and barcodes are joined with ','. QP and dose come from the
					// first barcode that has them. Example: B1 (max 5, stock 2) and B2 (max 3,
					// stock 1) give MAX 8, CUR 5 and BARCODES "B1,B2".
					foreach (ImportPartPrepare importPartPrepare in grouping)
					{
						maxSum += dict[importPartPrepare.Barcode].Max;
						stockSum += dict[importPartPrepare.Barcode].Stock;
						if (string.IsNullOrEmpty(addresses))
						{
							addresses = importPartPrepare.Addresses;
						}
						else
						{
							addresses = addresses + ";" + importPartPrepare.Addresses;
						}
						if (string.IsNullOrEmpty(barcodes))
						{
							barcodes = importPartPrepare.Barcode;
						}
						else
						{
							barcodes = barcodes + "," + importPartPrepare.Barcode;
						}
						if (qp == 0)
						{
							qp = dict[importPartPrepare.Barcode].Qp;
						}
						if (string.IsNullOrEmpty(dose))
						{
							dose = dict[importPartPrepare.Barcode].Dose;
						}
					}
					XmlNode xmlNode = Utils.AddNode(parentNode, "ROW", null);
					Utils.AddNode(xmlNode, "ID_STORE_GLOBAL", storeGuid);
					Utils.AddNode(xmlNode, "GCODE", grouping.Key);
					Utils.AddNode(xmlNode, "MIN", "0");
					Utils.AddNode(xmlNode, "MAX", maxSum.ToString());
					Utils.AddNode(xmlNode, "CUR", stockSum.ToString());
					Utils.AddNode(xmlNode, "STORE_ADDRESS", addresses);
					Utils.AddNode(xmlNode, "BARCODES", barcodes);
					Utils.AddNode(xmlNode, "STATUS", "Active");
					Utils.AddNode(xmlNode, "QP", qp.ToString());
					Utils.AddNode(xmlNode, "DOSE_DOTS1", (dose != null) ? dose.Replace(',', '.') : null);
					Utils.AddNode(xmlNode, "DOSE_COMMAS1", (dose != null) ? dose.Replace('.', ',') : null);
				}
				return xmlDocument.InnerXml;
			}
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
}
