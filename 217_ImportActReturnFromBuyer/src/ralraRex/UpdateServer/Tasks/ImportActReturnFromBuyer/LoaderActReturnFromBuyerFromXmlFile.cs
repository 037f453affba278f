/*
 * Loads one XML file of acts of return from a buyer and saves each act through a stored procedure,
 * making one database call per act. It counts the outcomes for a text report.
 * StoreActReturnFromBuyerToDb resets all state, reads the file, and wraps each
 * XML/ACT_RETURN_TO_BUYER node in a new document together with the file name.
 * StoreActReturnFromBuyerFromXmlToDb then maps the procedure's first result row to a result
 * object. Failures in one act are caught and counted, so the remaining acts still run, but a
 * missing or unreadable file throws to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.ImportActReturnFromBuyer
{
	public class LoaderActReturnFromBuyerFromXmlFile
	{
		#region [ Private Fields ]

		/// <summary>
		/// These counters are reset by Init and cover one file: acts read, saved, not saved and
		/// failed, plus how many of the failures were SQL timeouts.
		/// </summary>
		private int _actReturnError;
		private int _actReturnErrorTimeOut;
		private int _actReturnInserted;
		private int _actReturnInXml;
		private int _actReturnMissing;
		private string _fileName;
		private XmlDocument _xml;

		/// <summary>
		/// Each warning and error entry is tagged with the ID_DOCUMENT_BASE_GLOBAL of the act it
		/// came from, and ReportToString prints them.
		/// </summary>
		private readonly List<XmlLoadError> _xmlLoadErrorList = new List<XmlLoadError>();
		private readonly List<XmlLoadError> _xmlLoadWarningList = new List<XmlLoadError>();

		#endregion

		#region [ Constructor ]

		public LoaderActReturnFromBuyerFromXmlFile()
		{
			Init();
		}

		#endregion

		#region [ Properties ]

		private string FileName
		{
			get { return _fileName; }
			// Assigning FileName runs Init first, which also wipes all counters and lists.
			set
			{
				Init();
				_fileName = value;
			}
		}

		public bool HasError
		{
			get { return _actReturnError > 0; }
		}

		public bool HasErrorTimeOut
		{
			get { return _actReturnErrorTimeOut > 0; }
		}

		#endregion

		private void Init()
		{
			_xml = null;
			_fileName = null;

			_actReturnInXml = 0;
			_actReturnInserted = 0;
			_actReturnMissing = 0;
			_actReturnError = 0;
			_actReturnErrorTimeOut = 0;

			_xmlLoadWarningList.Clear();
			_xmlLoadErrorList.Clear();
		}

		/// <summary>
		/// A missing file raises a plain Exception, and XmlDocument.Load throws on malformed XML.
		/// Both happen outside the per-act try, so they reach the caller.
		/// </summary>
		private static XmlDocument ReadBodyOfXmlFile(string path)
		{
			if (!File.Exists(path))
			{
				throw new Exception(string.Format("Не найден файл: {0}", path));
			}

			var xmlDocument = new XmlDocument();
			xmlDocument.Load(path);
			return xmlDocument;
		}

		/// <summary>
		/// Загрузить данные Актов возврата
		/// </summary>
		public void StoreActReturnFromBuyerToDb(string fileName, bool needCreateBillNumber, bool exactPositionMatching)
		{
			Init();

			FileName = fileName;
			_xml = ReadBodyOfXmlFile(FileName);
			// This is declared outside the loop so the catch blocks can tag an error with the
			// current act's id. If reading the id throws, the entry gets the previous act's id, or
			// an empty string for the first act.
			var idDocumentBaseGlobal = string.Empty;

			var actReturnNodes = _xml.SelectNodes("XML/ACT_RETURN_TO_BUYER");
			if (actReturnNodes != null)
			{
				foreach (XmlNode xmlNode in actReturnNodes)
				{
					try
					{
						_actReturnInXml++;

						idDocumentBaseGlobal = Utils.GetString(xmlNode, "ID_DOCUMENT_BASE_GLOBAL");

						var xmlDocument = new XmlDocument();
						// The act's inner XML is copied under a new ACT_RETURN_TO_BUYER node next
						// to a FILE_NAME node that holds the file name without extension, for
						// example ACT_RETURN_TO_BUYER_5.
						var nodeDoc = Utils.AddNode(xmlDocument, "XML");

						var node = Utils.AddNode(nodeDoc, "ACT_RETURN_TO_BUYER");
						var fileNameWithoutExt = Path.GetFileNameWithoutExtension(FileName);
						Utils.AddNode(nodeDoc, "FILE_NAME", fileNameWithoutExt);
						node.InnerXml = xmlNode.InnerXml;

						var result = StoreActReturnFromBuyerFromXmlToDb(xmlDocument, needCreateBillNumber, exactPositionMatching);
						// An act counts as saved only when the procedure reports a nonzero
						// inserted count. A zero count or no result row counts it as not saved.
						if (result != null)
						{
							if (result.InsertedCount != 0)
							{
								_actReturnInserted++;
							}
							else
							{
								_actReturnMissing++;
							}
						}
						else
						{
							_actReturnMissing++;
						}

						if (result != null)
						{
							var warningMessage = result.WarningMessage;
							var errorMessage = result.ErrorMessage;

							if (!string.IsNullOrEmpty(warningMessage))
							{
								_xmlLoadWarningList.Add(new XmlLoadError(idDocumentBaseGlobal, warningMessage));
							}

							if (!string.IsNullOrEmpty(errorMessage))
							{
								_xmlLoadErrorList.Add(new XmlLoadError(idDocumentBaseGlobal, errorMessage));
							}
						}
					}
					catch (SqlException ex)
					{
						_actReturnError++;
						// SqlClient reports a command timeout as error number -2. Such an act also
						// sets HasErrorTimeOut, and the task then leaves the file unarchived.
						if (ex.Number == -2)
						{
							_actReturnErrorTimeOut++;
						}

						_xmlLoadErrorList.Add(new XmlLoadError(idDocumentBaseGlobal, ex.Message));
					}
					catch (Exception ex)
					{
						_actReturnError++;
						_xmlLoadErrorList.Add(new XmlLoadError(idDocumentBaseGlobal, ex.Message));
					}
				}
			}
		}

		/// <summary>
		/// Opens a connection through CustomDataService and runs the procedure with a 1800-second
		/// timeout. Returns null when the procedure yields no table or an empty first table.
		/// </summary>
		private static RunStoreActReturnFromBuyerResult StoreActReturnFromBuyerFromXmlToDb(XmlNode xmlNode, bool needCreateBillNumber, bool exactPositionMatching)
		{
			RunStoreActReturnFromBuyerResult result = null;

			using (var service = new CustomDataService())
			{
				using (var cmd = new SqlCommand("USP_ACT_RETURN_FROM_BUYER_SAVE_FROM_XML"))
				{
					cmd.CommandTimeout = 1800;
					cmd.CommandType = CommandType.StoredProcedure;
					var parms = cmd.Parameters;

					// For the document the caller builds, InnerXml is the complete markup of the
					// XML root element.
					parms.Add("@XML_DATA", SqlDbType.Xml).Value = xmlNode.InnerXml;
					parms.Add("@CREATE_BILL_NUMBER", SqlDbType.Bit).Value = needCreateBillNumber;
					// True here means exact position matching is off.
					parms.Add("@TOTAL_COUNT_MODE", SqlDbType.Bit).Value = !exactPositionMatching;

					service.OpenConnection();
					var dataSet = service.ExecuteDataSet(cmd);

					var tables = dataSet.Tables;
					DataTable table = null;
					if (tables.Count != 0)
					{
						table = tables[0];
					}

					DataRowCollection rows = null;
					if (table != null)
					{
						rows = table.Rows;
					}

					DataRow row = null;
					if (rows != null && rows.Count != 0)
					{
						row = rows[0];
					}

					if (row != null)
					{
						result = new RunStoreActReturnFromBuyerResult
						{
							ErrorCode = Utils.GetInt(row["ERROR_CODE"]),
							ErrorNumber = Utils.GetInt(row["ERROR_NUMBER"]),
							ErrorMessage = Utils.GetString(row["ERROR_MESSAGE"]),
							WarningMessage = Utils.GetString(row["WARNING_MESSAGE"]),
							Count = Utils.GetInt(row["ROWCOUNT_FROM_XML"]),
							InsertedCount = Utils.GetInt(row["ROWCOUNT_INSERTED"]),
							ItemsCount = Utils.GetInt(row["ROWCOUNT_FROM_XML_ITEM"]),
							InsertedItemsCount = Utils.GetInt(row["ROWCOUNT_INSERTED_ITEM"]),
							DocumentNumber = Utils.GetString(row["DOC_NUM"]),
							ApCode = Utils.GetLong(row["AP_CODE"]),
							DocumentDate = Utils.GetDate(row["DOC_DATE"]),
							OrderNumber = Utils.GetString(row["ORDER_NUMBER"]),
							DataHash = Utils.GetGuid(row["DATA_HASH"]),
							DataForHashLength = Utils.GetLong(row["DATA_LENGTH"]),
							FileName = Utils.GetString(row["FILE_NAME"]),
							Mnemocode = Utils.GetString(row["MNEMOCODE"]),
							IdActReturnFromBuyerGlobal = Utils.GetGuid(row["ID_GLOBAL"]),
							IdTable = Utils.GetLong(row["ID_TABLE"])
						};
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Starts with a status word padded to eight characters, then a line of counts, then every
		/// warning and every error with its act id, all for the last loaded file.
		/// </summary>
		public string ReportToString()
		{
			var result = new StringBuilder();

			if (_actReturnError > 0)
			{
				result.Append("Error   ");
			}
			else
			{
				// With no errors, every act is either saved or not saved. For example, 3 read, 2
				// saved and 1 not saved gives OK.
				result.Append(_actReturnInXml == _actReturnInserted + _actReturnMissing ? "OK      " : "Warning ");
			}

			result.Append(string.Format("Загружен файл: {0}\nАктов возврата от покупателя: Получено: {1}; Сохранено: {2}; Не сохранено: {3}; Ошибок: {4}, из них по таймауту: {5}.",
										FileName, _actReturnInXml, _actReturnInserted, _actReturnMissing, _actReturnError, _actReturnErrorTimeOut));

			foreach (var xmlLoadError in _xmlLoadWarningList)
			{
				result.Append(string.Format("\nРасходная накладная: {0} - Предупреждение:\n{1}", xmlLoadError.IdDocumentBaseGlobal, xmlLoadError.Text));
			}

			foreach (var xmlLoadError in _xmlLoadErrorList)
			{
				result.Append(string.Format("\nРасходная накладная: {0} - Ошибка:\n{1}", xmlLoadError.IdDocumentBaseGlobal, xmlLoadError.Text));
			}

			return result.ToString();
		}
	}
}
