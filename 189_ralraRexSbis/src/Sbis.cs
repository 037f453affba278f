/*
 * Connects the application database to a DocflowAXLib document-exchange client. Connection
 * settings are read from a stored procedure as XML and applied the first time the Sbis property is
 * read. A session check, with authentication when needed, runs before each remote document read or
 * send. Outgoing documents are built as nested SimpleObject trees from contractor data and local
 * files, then submitted; the identifier and state in the reply are saved back through stored
 * procedures. Other methods load contractor rows, list documents whose state needs refreshing, and
 * read a remote document's state and event history.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using DocflowAXLib;
using ralraRex.Common.ConfigSystem;

namespace ralraRex.Sbis
{
    public class SbisBl
	{
		/// <summary>
		/// Assigned only in InitSbis; all other code reaches it through the Sbis property, so the
		/// client is built on first use.
		/// </summary>
		private DocflowAXLib.DocflowClass _sbis;
		/// <summary>
		/// Timeout in seconds (ten minutes) for the commands that set it; GetSettings does not set
		/// it and keeps the ADO.NET default of 30 seconds.
		/// </summary>
		private const int COMMAND_TIMEOUT = 600;

		/// <summary>
		/// Filled only by InitSbis, so it stays null until the Sbis property has been read once.
		/// </summary>
		private SbisSettings SbisSettings { get; set; }

		protected DocflowAXLib.DocflowClass Sbis
		{
			get
			{
				// Only the first read runs InitSbis; later reads reuse the same client and its
				// connection settings.
				if (_sbis == null)
				{
					InitSbis();
				}
				return _sbis;
			}
		}

		/// <summary>
		/// Settings are loaded before the client is constructed, so a failing settings query leaves
		/// _sbis null and the next access tries again. _sbis is assigned before the Sbis property
		/// is used below, which stops those calls from re-entering InitSbis.
		/// </summary>
		private void InitSbis()
		{
			SbisSettings = GetSettings();
			_sbis = new DocflowAXLib.DocflowClass();
			SimpleObject ConSO = Sbis.CreateSimpleObject();
			ConSO.Write("АдресСервера", SbisSettings.ServerAddress);
			// The auto-detect flag is passed as the strings "Да"/"Нет", and null proxy fields are
			// sent as empty strings.
			ConSO.Write("ОпределятьПроксиАвтоматически", SbisSettings.ProxyAutoDetect ? "Да" : "Нет");
			ConSO.Write("АдресПроксиСервера", SbisSettings.ProxyAddress ?? string.Empty);
			ConSO.Write("ЛогинПроксиСервера", SbisSettings.ProxyLogin ?? string.Empty);
			ConSO.Write("ПарольПроксиСервера", SbisSettings.ProxyPassword ?? string.Empty);

			// Applies the server and proxy values to the client; authentication happens later, in
			// SbisAuthenticate.
			Sbis.WriteConnectionInfo(ConSO);
		}

		/// <summary>
		/// Turns on client logging, with fileName stored under "Папка" and a fixed "Уровень" of
		/// "9". A WriteLogInfo result of 0 counts as failure and is raised with the logger's own
		/// last error.
		/// </summary>
		public void EnableSbisLog(string fileName)
		{
			SimpleObject ConSO = Sbis.CreateSimpleObject();
			ConSO.Write("Папка", fileName);
			ConSO.Write("Уровень", "9");

			DocflowAXLib.LogClass l = new LogClass();

			int iRes = l.WriteLogInfo(ConSO);
			if (iRes == 0)
			{
				throw new SbisException(l.ReadLastError());
			}
		}

		/// <summary>
		/// Called only after CheckSession has reported no session. A result of 1 is success, 0
		/// means the credentials were rejected, and any other value is raised with the client's
		/// last error text. Sbis is evaluated before the arguments, so SbisSettings is already
		/// loaded when its login and password are read.
		/// </summary>
		private void SbisAuthenticate()
		{
			int iRes = Sbis.Authenticate(SbisSettings.ServerLogin, SbisSettings.ServerPassword);
			if (iRes == 0)
			{
				throw new Exception("Не удалось авторизоваться в системе СБИС. Проверьте имя пользователя и пароль.");
			}
			if (iRes != 1 && iRes != 0)
			{
				string sErr = Sbis.ReadLastError();
				throw new Exception(sErr);
			}
		}

		/// <summary>
		/// Reads the XML output parameter of USP_GET_SBIS_SETTINGS. A database NULL returns null
		/// instead of a settings object, and a malformed document throws inside ReadFromXml.
		/// </summary>
		public SbisSettings GetSettings()
		{
			using (var conn = new SqlConnection(Configuration.ConnectionString))
			using (var command = new SqlCommand("USP_GET_SBIS_SETTINGS", conn) { CommandType = System.Data.CommandType.StoredProcedure })
			{
				SqlParameter settingsXmlParam = new SqlParameter("settings", System.Data.SqlDbType.Xml) { Direction = System.Data.ParameterDirection.Output };
				command.Parameters.Add(settingsXmlParam);
				conn.Open();
				command.ExecuteNonQuery();
				return settingsXmlParam.Value != DBNull.Value ? SbisSettings.ReadFromXml((string)settingsXmlParam.Value) : null;
			}
		}

		/// <summary>
		/// Uses only the first row. Returns null when the procedure yields no rows for the invoice.
		/// </summary>
		public ContractorSbisInfo GetContractorInfoByInvoiceOut(Guid idInvoiceOutGlobal)
		{
			using (var conn = new SqlConnection(Configuration.ConnectionString))
			using (var command = new SqlCommand("USP_GET_CONTRACTOR_BY_INVOICE_OUT", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = COMMAND_TIMEOUT })
			{
				command.Parameters.AddWithValue("ID_INVOICE_OUT_GLOBAL", idInvoiceOutGlobal);

				conn.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						// Ordinals are resolved once and passed to ReadContractorInfo, so columns
						// are not looked up by name for each field.
						var o = ContractorOrdinal.FromReader(reader);
						return ReadContractorInfo(reader, o);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Keys the result by ID_CONTRACTOR, so a duplicate id in the result set makes
		/// Dictionary.Add throw ArgumentException. No rows gives an empty dictionary.
		/// </summary>
		public IDictionary<long, ContractorSbisInfo> GetSbisContractors()
		{
			var result = new Dictionary<long, ContractorSbisInfo>();
			using (var conn = new SqlConnection(Configuration.ConnectionString))
			using (var command = new SqlCommand("USP_SBIS_CONTRACTORS", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = COMMAND_TIMEOUT })
			{
				conn.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					// Ordinals come from the result schema, so they can be taken before the first
					// Read.
					var o = ContractorOrdinal.FromReader(reader);
					while (reader.Read())
					{
						var contractor = ReadContractorInfo(reader, o);
						result.Add(contractor.ID_CONTRACTOR, contractor);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only Kpp may be database NULL. A NULL in any other column makes its typed getter throw.
		/// </summary>
		private ContractorSbisInfo ReadContractorInfo(SqlDataReader reader, ContractorOrdinal o)
		{
			return new ContractorSbisInfo
			{
				ID_CONTRACTOR = reader.GetInt64(o.ContractorId),
				SBIS_CODE = reader.GetString(o.SbisCode),
				Inn = reader.GetString(o.Inn),
				Kpp = reader.IsDBNull(o.Kpp) ? null : reader.GetString(o.Kpp),
				Name = reader.GetString(o.Name)
			};
		}

		/// <summary>
		/// Сохранение информации о документе, которую вернул СБИС.
		/// </summary>
		/// <param name="documentId">ID накладной/обмена с аптекой/".."</param>
		/// <param name="sbisDocumentId">ID документа СБИС</param>
		/// <param name="documentType">Тип документа</param>
		/// <param name="documentStateId">ID статуса документа в справочнике "Состояния <СБИС>"</param>
		/// <param name="documentState">Название статуса документа в СБИС</param>
		public void SaveSbisDocumentInfo(Guid documentId, Guid sbisDocumentId, DocumentType documentType, int documentStateId, string documentState)
		{
			using (var conn = new SqlConnection(Configuration.ConnectionString))
			using (var command = new SqlCommand("USP_SBIS_SAVE_DOC_INFO", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = COMMAND_TIMEOUT })
			{
				command.Parameters.AddWithValue("ID_DOC_GLOBAL", documentId);
				command.Parameters.AddWithValue("ID_DOC_SBIS_GLOBAL", sbisDocumentId);
				// The enum is sent as its integer value, so InvoiceOut becomes 1 and both
				// return-act names become 2.
				command.Parameters.AddWithValue("DOC_TYPE", (int)documentType);
				command.Parameters.AddWithValue("ID_SBIS_DOC_STATE", documentStateId);
				command.Parameters.AddWithValue("DOC_STATE_NAME", documentState);

				conn.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Обновление статуса документа, который вернул СБИС.
		/// </summary>
		/// <param name="documentId">ID документа</param>
		/// <param name="sbisStateId">ID статуса документа в справочнике "Состояния <СБИС>"</param>
		/// <param name="sbisState">Название статуса документа в СБИС</param>
		public void UpdateSbisDocumentState(Guid documentId, int sbisStateId, string sbisState)
		{
			using (var conn = new SqlConnection(Configuration.ConnectionString))
			using (var command = new SqlCommand("USP_SBIS_UPDATE_DOC_STATE", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = COMMAND_TIMEOUT })
			{
				// Only the state id and state name are sent, keyed by the local document id.
				command.Parameters.AddWithValue("ID_DOC_GLOBAL", documentId);
				command.Parameters.AddWithValue("ID_SBIS_DOC_STATE", sbisStateId);
				command.Parameters.AddWithValue("DOC_STATE_NAME", sbisState);
				conn.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Copies every row into a list before the connection closes, so callers can enumerate the
		/// result after the method returns. Only the local id, the remote id and the state id are
		/// filled; DocumentStateTitle is not set here.
		/// </summary>
		public IEnumerable<SbisDocumentInfo> GetDocumentListToUpdateSbisState()
		{
			var result = new List<SbisDocumentInfo>();
			using (var conn = new SqlConnection(Configuration.ConnectionString))
			using (var command = new SqlCommand("USP_GET_DOCS_TO_UPDATE_SBIS_STATE", conn) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = COMMAND_TIMEOUT })
			{
				conn.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					int docIdOrdinal = reader.GetOrdinal("ID_DOC_GLOBAL");
					int sbisDocIdOrdinal = reader.GetOrdinal("ID_DOC_SBIS_GLOBAL");
					reader.GetOrdinal("DOC_TYPE");
					int stateIdOrdinal = reader.GetOrdinal("ID_SBIS_DOC_STATE");
					while (reader.Read())
					{
						var doc = new SbisDocumentInfo();
						doc.DocumentId = reader.GetGuid(docIdOrdinal);
						doc.SbisDocumentId = reader.GetGuid(sbisDocIdOrdinal);
						doc.DocumentStateId = reader.GetInt32(stateIdOrdinal);
						result.Add(doc);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Отправка документа (обмена).
		/// </summary>
		/// <param name="fileNames">Список файлов для отправки</param>
		/// <param name="documentId">ID накладной/обмена с аптекой/".."</param>
		/// <param name="documentType">Тип документа</param>
		/// <param name="comment">Сообщение отправителя</param>
		/// <param name="sender">От кого отправляется</param>
		/// <param name="receiver">Кому отправляется</param>
		public virtual void WriteDocToSbis(IEnumerable<string> fileNames, Guid documentId, DocumentType documentType, string comment, ContractorSbisInfo sender, ContractorSbisInfo receiver)
		{
			// Revision identifier built from local time: day, month, four-digit year, hours,
			// minutes and seconds, then a colon and four fractional-second digits, making 19
			// characters in all.
			string docVersion = DateTime.Now.ToString("ddMMyyyyHHmmss:ffff");
			// CreateDocument checks both INNs and makes sure a session exists before the write
			// call below.
			SimpleObject xmlDoc = CreateDocument(fileNames, documentId, comment, sender, receiver, docVersion);
			DocflowAXLib.SimpleObject rDoc = Sbis.WriteDocumentEx(xmlDoc);

			// A null reply or an empty identifier counts as a failed send. The state is saved only
			// after this check passes.
			var responseId = rDoc?.Read("Идентификатор");
			if (string.IsNullOrEmpty(responseId))
			{
				var err = Sbis.ReadLastError();
				throw new SbisException("Не удалось отправить документ: " + err);
			}

			SaveDocumentState(rDoc, documentId, documentType);
		}

		/// <summary>
		/// Makes sure a session exists, reads the remote document whose identifier is the given
		/// Guid, and returns its current state and its events. A null reply throws, with the
		/// client's last error appended.
		/// </summary>
		public SbisDocumentInfo GetSbisDocumentInfo(Guid documentId)
		{
			int iauthRes = Sbis.CheckSession();
			if (iauthRes == 0)
			{
				SbisAuthenticate();
			}
			//Вызываем методы и вносим данные
			DocflowAXLib.SimpleObject xmlDoc = Sbis.CreateSimpleObject();
			xmlDoc.Write("Идентификатор", documentId.ToString());
			DocflowAXLib.SimpleObject rDoc = Sbis.ReadDocument(xmlDoc);
			if (rDoc == null)
			{
				var error = Sbis.ReadLastError();
				throw new Exception("Документ не найден в СБИС" + Environment.NewLine + error);
			}
			
			var result = new SbisDocumentInfo();
			
			//Состояние документа
			var docState = rDoc.ReadObject("Состояние");
			var stateCode = docState.Read("Код");
			var stateTitle = docState.Read("Название");
			result.DocumentStateTitle = stateTitle;
            int stateId;
		    // A non-numeric code leaves stateId at 0, so the id is 0 while the title still holds
		    // the state text.
		    int.TryParse(stateCode, out stateId);
		    result.DocumentStateId = stateId;

		    //События по документу
			var events = rDoc.ReadObjectList("Событие");
			// When the reply has no event list, nothing is added and the method carries on.
			if (events != null)
			{
				for (int i = 0; i < events.count; i++)
				{
					var evt = events.At(i);
					// The timestamp must match "dd.MM.yyyy HH.mm.ss" exactly, with dots in the
					// time part as well; any other form makes ParseExact throw FormatException.
					var eventDatetime = evt.Read("ДатаВремя");
					var eventTitle = evt.Read("Название");
					var ev = new SbisDocumentEvent
					{
						Date = DateTime.ParseExact(eventDatetime, "dd.MM.yyyy HH.mm.ss", null),
						Name = eventTitle
					};
					result.Events.Add(ev);
				}
			}
			// Comparing y to x sorts in descending order, so the first entry in Events is the
			// latest event.
			result.Events.Sort((x, y) => y.Date.CompareTo(x.Date));

		    return result;

		}

		/// <summary>
		/// Saves the remote id and state only when the reply has a "Состояние" object with both a
		/// code and a name, and a non-empty identifier. In any other case nothing is stored and no
		/// error is raised.
		/// </summary>
		protected void SaveDocumentState(DocflowAXLib.SimpleObject sbisAnswer, Guid documentId, DocumentType documentType)
		{
			//Сохраняем id возвращенного документа и его статус
			var state = sbisAnswer.ReadObject("Состояние");
			var sbisDocId = state == null ? null : sbisAnswer.Read("Идентификатор");
			var docState = state?.Read("Код");
			var docStateName = state?.Read("Название");
			if (!string.IsNullOrEmpty(docState) && !string.IsNullOrEmpty(docStateName) && !string.IsNullOrEmpty(sbisDocId))
			{
				int stateId;
				// A non-numeric code is stored as 0.
				int.TryParse(docState, out stateId);

				// Guid.Parse throws FormatException if the returned identifier is not a GUID, and
				// by then the document has already been sent.
				SaveSbisDocumentInfo(documentId, Guid.Parse(sbisDocId), documentType, stateId, docStateName);
			}
		}

		/// <summary>
		/// Временная реализация подготовки документов для отправки через СБИС
		/// </summary>
		/// <param name="fileNames"></param>
		/// <param name="documentId"></param>
		/// <param name="comment"></param>
		/// <param name="sender"></param>
		/// <param name="receiver"></param>
		/// <param name="docVersion"></param>
		/// <returns></returns>
		protected virtual SimpleObject CreateDocument(IEnumerable<string> fileNames, Guid documentId, string comment, ContractorSbisInfo sender, ContractorSbisInfo receiver, string docVersion)
		{
			// Both INNs are checked before any client call, so a missing INN fails without opening
			// a session.
			if (string.IsNullOrEmpty(sender.Inn))
			{
				throw new Exception("Не задан ИНН отправителя");
			}

			if (string.IsNullOrEmpty(receiver.Inn))
			{
				throw new Exception("Не задан ИНН получателя");
			}

			int iauthRes;
			iauthRes = Sbis.CheckSession();
			// CheckSession returning 0 means there is no active session; any other value is taken
			// as a live session.
			if (iauthRes == 0)
			{
				SbisAuthenticate();
			}

			//Создаем объекты ФЛО
			DocflowAXLib.SimpleObject phoDocList = Sbis.CreateSimpleObject();
			phoDocList.Write("Дата", DateTime.Today.ToString("dd.MM.yyyy"));
			phoDocList.Write("Идентификатор", documentId.ToString());
			DocflowAXLib.SimpleObjectList pSOLAttachment = Sbis.CreateSimpleObjectList();


			// Each file is read from disk and embedded as base64 under "ДвоичныеДанные". Only the
			// file name, without its directory, is sent. An empty sequence produces an empty
			// "Вложение" list.
			foreach (string f in fileNames)
			{
				DocflowAXLib.SimpleObject pSOAttDoc = Sbis.CreateSimpleObject();
				DocflowAXLib.StreamHelperClass bi = new DocflowAXLib.StreamHelperClass();
				pSOAttDoc.Write("Имя", Path.GetFileName(f));

				string base64str = bi.FileToBase64(f);
				pSOAttDoc.Write("ДвоичныеДанные", base64str);

				var pSOAttList = Sbis.CreateSimpleObject();
				pSOAttList.WriteObject("Файл", pSOAttDoc);
				pSOLAttachment.Add(pSOAttList);
			}

			phoDocList.WriteObjectList("Вложение", pSOLAttachment);

			DocflowAXLib.SimpleObject pSODepartment2 = Sbis.CreateSimpleObject(); // Отправка
			// When sender and receiver have the same INN, the action is "Принять на склад аптеки";
			// otherwise it is "Отправить". The same comparison chooses the "Регламент" name
			// further down.
			pSODepartment2.Write("Название", sender.Inn == receiver.Inn ? "Принять на склад аптеки" : "Отправить");

			DocflowAXLib.SimpleObject pSOAction = Sbis.CreateSimpleObject();
			pSOAction.Write("Идентификатор", receiver.SBIS_CODE);
			pSODepartment2.WriteObject("Подразделение", pSOAction);

			DocflowAXLib.SimpleObject pSODepartment = Sbis.CreateSimpleObject(); // Отправка
			pSODepartment.Write("Название", "Отправка");
			pSODepartment.WriteObject("Действие", pSODepartment2);

			// The action and its "Отправка" stage both carry the receiver's SBIS_CODE under
			// "Подразделение".
			DocflowAXLib.SimpleObject pSODepartmentStage = Sbis.CreateSimpleObject();
			pSODepartmentStage.Write("Идентификатор", receiver.SBIS_CODE);
			pSODepartment.WriteObject("Подразделение", pSODepartmentStage);

			phoDocList.WriteObject("Этап", pSODepartment);

			DocflowAXLib.SimpleObject pSO2 = Sbis.CreateSimpleObject();
			pSO2.Write("ИНН", receiver.Inn);
			// The receiver's КПП is left out when it is empty, but the sender's КПП below is
			// written even when it is null.
			if (!string.IsNullOrEmpty(receiver.Kpp))
			{
				pSO2.Write("КПП", receiver.Kpp);
			}
			pSO2.Write("Название", receiver.Name);

			DocflowAXLib.SimpleObject pSO = Sbis.CreateSimpleObject();
			// The counterparty's "Подразделение" is added only when SBIS_CODE is set, while the
			// stage and top-level entries write it every time.
			if (!string.IsNullOrEmpty(receiver.SBIS_CODE))
			{
				DocflowAXLib.SimpleObject pSOActivity = Sbis.CreateSimpleObject();
				pSOActivity.Write("Идентификатор", receiver.SBIS_CODE);
				pSO.WriteObject("Подразделение", pSOActivity);
			}
			// The requisites key depends on INN length: a 12-character INN goes under "СвФЛ" and a
			// 10-character one under "СвЮЛ". receiver.Inn cannot be empty here because of the
			// check at the top.
			pSO.WriteObject(receiver.Inn.Length > 10 ? "СвФЛ" : "СвЮЛ", pSO2);
			phoDocList.WriteObject("Контрагент", pSO);

			DocflowAXLib.SimpleObject pSOSub = Sbis.CreateSimpleObject();
			pSOSub.Write("Идентификатор", receiver.SBIS_CODE);
			phoDocList.WriteObject("Подразделение", pSOSub);

			DocflowAXLib.SimpleObject pSOSender = Sbis.CreateSimpleObject();
			DocflowAXLib.SimpleObject pSOSenderOrg = Sbis.CreateSimpleObject();
			pSOSender.Write("ИНН", sender.Inn);
			pSOSender.Write("КПП", sender.Kpp);
			pSOSender.Write("Название", sender.Name);
			// The sender is always written under "СвЮЛ", whatever the length of its INN.
			pSOSenderOrg.WriteObject("СвЮЛ", pSOSender);
			phoDocList.WriteObject("НашаОрганизация", pSOSenderOrg);

			if (!string.IsNullOrEmpty(comment))
			{
				phoDocList.Write("Примечание", comment);
			}

			// docVersion is passed in from WriteDocToSbis, so each send carries a new "Редакция"
			// identifier.
			DocflowAXLib.SimpleObject pSORedaction = Sbis.CreateSimpleObject(); // generated Version
			pSORedaction.Write("Идентификатор", docVersion);
			phoDocList.WriteObject("Редакция", pSORedaction);

			DocflowAXLib.SimpleObject pSOTip = Sbis.CreateSimpleObject(); // внутренний код документа
			pSOTip.Write("Идентификатор", documentId.ToString());

			DocflowAXLib.SimpleObject pSORegul = Sbis.CreateSimpleObject(); // Реализация (перемещение)
			pSORegul.Write("Название", sender.Inn == receiver.Inn ? "Реализация (перемещение)" : "Реализация");
			phoDocList.WriteObject("Регламент", pSORegul);

			return phoDocList;
		}

		/// <summary>
		/// описание Регламента см. https://online.sbis.ru/opendoc.html?guid=13ee024f-5a3c-4d4d-8fff-db0203302bed
		/// </summary>
		/// <param name="documentId"></param>
		/// <param name="sender"></param>
		/// <param name="receiver"></param>
		/// <param name="docVersion"></param>
		/// <returns></returns>
		private DocflowAXLib.SimpleObject PrepareAction(Guid documentId, ContractorSbisInfo sender, ContractorSbisInfo receiver, string docVersion)
		{
			//Создаем объекты ФЛО
			DocflowAXLib.SimpleObject phoDocList = Sbis.CreateSimpleObject();
			phoDocList.Write("Идентификатор", documentId.ToString());
			DocflowAXLib.SimpleObject activity = Sbis.CreateSimpleObject();
			activity.Write("Идентификатор", receiver.SBIS_CODE);
			phoDocList.WriteObject("Подразделение", activity);
			DocflowAXLib.SimpleObject pSORedaction = Sbis.CreateSimpleObject(); // generated Version
			pSORedaction.Write("Идентификатор", docVersion);
			phoDocList.WriteObject("Редакция", pSORedaction);
			DocflowAXLib.SimpleObject stage = Sbis.CreateSimpleObject();
			stage.Write("Название", "Отправка");
			DocflowAXLib.SimpleObject action = Sbis.CreateSimpleObject();
			if (sender.Inn == receiver.Inn)
			{
				action.Write("Название", "Принять на склад аптеки");
			}
			else
			{
				action.Write("Название", "Отправить");
			}
			stage.WriteObject("Действие", action);
			phoDocList.WriteObject("Этап", stage);
			return phoDocList;
		}

		/// <summary>
		/// Builds a document reference with the id and an "Отправка" stage but no "Редакция". The
		/// receiver's SBIS_CODE is written at three levels: the document, the stage and the action.
		/// </summary>
		private DocflowAXLib.SimpleObject ExecuteAction(Guid documentId, ContractorSbisInfo sender, ContractorSbisInfo receiver)
		{
			DocflowAXLib.SimpleObject phoDocList = Sbis.CreateSimpleObject();
			DocflowAXLib.SimpleObject pSOStage = Sbis.CreateSimpleObject();
			DocflowAXLib.SimpleObject pSOAction = Sbis.CreateSimpleObject();
			phoDocList.Write("Идентификатор", documentId.ToString());
			if (sender.Inn == receiver.Inn)
			{
				pSOAction.Write("Название", "Принять на склад аптеки");
			}
			else
			{
				pSOAction.Write("Название", "Отправить");
			}
			DocflowAXLib.SimpleObject pSOAction2 = Sbis.CreateSimpleObject();
			pSOAction2.Write("Идентификатор", receiver.SBIS_CODE);
			pSOAction.WriteObject("Подразделение", pSOAction2);

			DocflowAXLib.SimpleObject pSODepartmentStage = Sbis.CreateSimpleObject();
			pSODepartmentStage.Write("Идентификатор", receiver.SBIS_CODE);
			phoDocList.WriteObject("Подразделение", pSODepartmentStage);

			DocflowAXLib.SimpleObject pSOActivity = Sbis.CreateSimpleObject();
			pSOActivity.Write("Идентификатор", receiver.SBIS_CODE);
			pSOStage.WriteObject("Подразделение", pSOActivity);
			pSOStage.Write("Название", "Отправка");

			pSOStage.WriteObject("Действие", pSOAction);
			phoDocList.WriteObject("Этап", pSOStage);

			return phoDocList;
		}
	}

	/// <summary>
	/// Values reach the database as integers through the DOC_TYPE parameter.
	/// </summary>
	public enum DocumentType
	{
		InvoiceOut = 1,
		/// <summary>
		/// ActReturnToBuyer below has the same value, 2, so both names map to the same stored type.
		/// </summary>
		ActReturnBuyer = 2,

		// Синоним: акт возврата от покупателя.
		ActReturnToBuyer = ActReturnBuyer
	}
}
