/*
 * Keeps a node's local replication store in step with its peers by naming session and response
 * archives, finding them in local folders and moving them through load, archive, error and delete
 * steps. Incoming flow: LoadNewSessions first calls ReceiveResponses, which matches response
 * archives to sessions this node sent and are still SENT_OK, and then loads consecutively numbered
 * session archives and packs a response for each. Outgoing flow: SendSessions and
 * SendSessionsByIdReplicationSession prepare session files and move them into the EXPORT subfolder
 * of Folder. All file names come from the same naming helpers, so the name a receiver gives its
 * response must match the name the sender waits for. Session numbering state comes from the
 * REPLICATION_CONFIG objects and the session business layer, not from fields of this class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Core;
using ReplicationLib.ReplConfig;
using ReplicationLib.ReplicationNetwork;
using System.Xml;
using ralraRex.Replication;
using ReplicationLib.ClassExtension;
using System.Linq;


namespace ReplicationLib.Client
{
    public class LocalRepository
	{
		/// <summary>
		/// Configuration of the local node; its GLOBAL_CODE is the "from" part of outgoing names
		/// and the "to" part of incoming ones, and its ErrorSettings give the store root used by
		/// Folder.
		/// </summary>
		private readonly REPLICATION_CONFIG self;
		/// <summary>
		/// Configuration returned by LoadCenter; its GLOBAL_CODE is the sender code in names of
		/// network sessions.
		/// </summary>
		private readonly REPLICATION_CONFIG center;

        /// <summary>
        /// Session business layer used to list, load, re-export and time out sessions.
        /// </summary>
        private readonly REPLICATION_SESSION_BL bl;
        private readonly Replication_BL repBl;

        /// <summary>
        /// Passed to the access point Receive calls and to Replication_BL, so transfers can show a
        /// window when true.
        /// </summary>
        private readonly bool ShowWinForm;

        /// <summary>
        /// Same as the two-argument constructor with showWinForm set to true; both load the center
        /// configuration at construction time.
        /// </summary>
        public LocalRepository(REPLICATION_CONFIG self)
        {
            this.self = self;
            this.bl = new REPLICATION_SESSION_BL();
            this.ShowWinForm = true;
            repBl = new Replication_BL(ShowWinForm);

            var rcBl = new REPLICATION_CONFIG_BL();
			this.center = rcBl.LoadCenter();
        }

		public LocalRepository(REPLICATION_CONFIG self, bool showWinForm)
		{
			this.self = self;
			this.bl = new REPLICATION_SESSION_BL();
			this.ShowWinForm = showWinForm;
			repBl = new Replication_BL(ShowWinForm);

			var rcBl = new REPLICATION_CONFIG_BL();
			this.center = rcBl.LoadCenter();
		}

		#region Пути и хелперы

		#region Пути

		/// <summary>
		/// Picks the access point mnemocode for import: DOC uses the peer's (or network's) point,
		/// DCT uses self's unless a network is given; for DCT_FOR_ALL and REST a network yields an
		/// empty string.
		/// </summary>
		private string GetImportApMnemocode(EReplicationModel rm, REPLICATION_CONFIG rc, REPLICATION_CONFIG rcNetwork = null)
        {
            switch (rm)
            {
                case EReplicationModel.DOC:
                    return rcNetwork == null ? rc.AP_IMPORT : rcNetwork.AP_IMPORT;
                case EReplicationModel.DCT:
                    return rcNetwork == null ? self.AP_IMPORT : rcNetwork.AP_IMPORT;
                case EReplicationModel.DCT_FOR_ALL:
                    return rcNetwork == null ? self.AP_IMPORT : string.Empty;
                case EReplicationModel.REST:
                    return rcNetwork == null ? self.AP_REST : string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Without a network id (or with rc null) DCT, DCT_FOR_ALL and REST use self's export
        /// points and DOC uses rc's; with a network id only DOC and DCT return rc.AP_EXPORT, all
        /// others return empty.
        /// </summary>
        private string GetExportApMnemocode(EReplicationModel rm, REPLICATION_CONFIG rc)
        {
            if (rc == null || rc.ID_REPLICATION_NETWORK == Guid.Empty)
            {
                switch (rm)
                {
                    case EReplicationModel.DOC:
                        return rc.AP_EXPORT;
                    case EReplicationModel.DCT:
                        return self.AP_EXPORT;
                    case EReplicationModel.DCT_FOR_ALL:
                        return self.AP_EXPORT;
                    case EReplicationModel.REST:
                        return self.AP_REST;
                    default:
                        return string.Empty;
                }
            }

            switch (rm)
            {
                case EReplicationModel.DOC:
                case EReplicationModel.DCT:
                    return rc.AP_EXPORT;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Name prefix per model: both dictionary models share "dct", REST uses "rests", DOC and
        /// any other model use "repl".
        /// </summary>
        private static string SessionPrefix(EReplicationModel model)
		{
			switch (model)
			{
				case EReplicationModel.DCT:
				case EReplicationModel.DCT_FOR_ALL:
					return "dct";
				case EReplicationModel.REST:
					return "rests";
				default:
					return "repl";
			}
		}

		/// <summary>
		/// Same timestamp layout that the REST file sorts parse after the name prefix is removed.
		/// </summary>
		private string RestSessionDateFormat
		{
			get
			{
				return "yyyyMMdd_HHmm";
			}
		}

		/// <summary>
		/// REST names carry no recipient: for sender F the prefix is "rests_F_", followed by a
		/// timestamp.
		/// </summary>
		private static string SessionFileNameRest(string from)
		{
			var prefix = SessionPrefix(EReplicationModel.REST);
			return string.Format("{0}_{1}_", prefix, from);
		}

		/// <summary>
		/// Prefix with a trailing underscore, ready for a number: DOC from A to B gives
		/// "repl_A_B_", DCT_FOR_ALL gives "dct_A_all_" whatever the recipient is.
		/// </summary>
		private static string SessionFileName(string from, string to, EReplicationModel model)
		{
			if (model == EReplicationModel.REST)
			{
				return SessionFileNameRest(from);
			}

			var prefix = SessionPrefix(model);
			return string.Format("{0}_{1}_{2}_", prefix, from, (model == EReplicationModel.DCT_FOR_ALL)?"all":to);
		}

		/// <summary>
		/// Appends the number to the prefix: DOC, A to B, 5 gives "repl_A_B_5"; REST has no
		/// numbered sessions, so it throws.
		/// </summary>
		private static string SessionFileName(string from, string to, EReplicationModel model, long sessionNumber)
		{
			if (model == EReplicationModel.REST)
			{
				throw new ArgumentException("У сессии для модели REST не бывает номера");
			}

			var prefix = SessionFileName(from, to, model);
			return string.Format("{0}{1}", prefix, sessionNumber);
		}

		/// <summary>
		/// Returns the name for the current number of the model and post-increments the dictionary
		/// entry: with 5 stored it returns "..._5" and leaves 6, so repeated calls walk 5, 6, 7 and
		/// so on.
		/// </summary>
		private static string SessionFileNameNext(
			string from, 
			string to, 
			EReplicationModel model, 
			Dictionary<EReplicationModel, long> importSessionNumbers)
		{
			var sessionNumber = importSessionNumbers[model];
			importSessionNumbers[model]++;
			return SessionFileName(from, to, model, sessionNumber);
		}

		/// <summary>
		/// Sender-and-recipient response prefix: DCT or DCT_FOR_ALL from A to B gives
		/// "respdct_A_B_", DOC gives "resp_A_B_".
		/// </summary>
		private static string SessionFileNameResp(string from, string to, EReplicationModel model)
		{
			var prefix = (model == EReplicationModel.DCT || model == EReplicationModel.DCT_FOR_ALL) ? "dct" : string.Empty;
			return string.Format("resp{0}_{1}_{2}_", prefix, from, to);
		}

		private static string SessionFileNameResp(string from, string to, EReplicationModel model, long sessionNumber)
		{
			var prefix = SessionFileNameResp(from, to, model);
			return string.Format("{0}{1}", prefix, sessionNumber);
		}

        /// <summary>
        /// Adds "_" and the number to the prefix below, e.g. "resp_S_F" with 7 becomes
        /// "resp_S_F_7".
        /// </summary>
        public string SessionFileNameResp(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork, long sessionNumber)
        {
            var prefix = SessionFileNameResp(model, rcFrom, rcNetwork);
            return string.Format("{0}_{1}", prefix, sessionNumber);
        }

        /// <summary>
        /// обработка ответов (центр)
        /// </summary>
        public string SessionFileNameResp(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            var prefix = (model == EReplicationModel.DCT || model == EReplicationModel.DCT_FOR_ALL) ? "dct" : string.Empty;
            return rcNetwork == null
                ? 
                string.Format("resp{0}_{1}_{2}", prefix, self.GLOBAL_CODE, rcFrom.GLOBAL_CODE)
                :
                string.Format("resp{0}_{1}({2})_{3}", prefix, self.GLOBAL_CODE, rcNetwork.GLOBAL_CODE, rcFrom.GLOBAL_CODE);
        }

        /// <summary>
        /// обработка ответов (периферия)
        /// </summary>
        private string SessionFileNameRespForRecipient(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork, long sessionNumber)
        {
            // Same as the overload below with "_" and the session number appended.
            var prefix = SessionFileNameRespForRecipient(model, rcFrom, rcNetwork);
            return string.Format("{0}_{1}", prefix, sessionNumber);
        }

        /// <summary>
        /// обработка ответов (периферия)
        /// </summary>
        private string SessionFileNameRespForRecipient(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            var prefix = (model == EReplicationModel.DCT || model == EReplicationModel.DCT_FOR_ALL) ? "dct" : string.Empty;
            return rcNetwork == null
                ? 
                string.Format("resp{0}_{1}_{2}", prefix, self.GLOBAL_CODE, rcFrom.GLOBAL_CODE)
                :
                string.Format("resp{0}_{1}({2})_{3}", prefix, rcFrom.GLOBAL_CODE, rcNetwork.GLOBAL_CODE, self.GLOBAL_CODE);
        }

		#endregion

		#endregion

		#region Приём ответных сессий

		/// <summary>
		/// First number to look for: DCT_FOR_ALL uses self's last imported number plus one (last 41
		/// gives 42), other models use the peer's next number; with a network only DOC and DCT have
		/// a start, others get 0.
		/// </summary>
		private long GetStartingSessionNumber(EReplicationModel model, REPLICATION_CONFIG rc, REPLICATION_CONFIG rcNetwork)
		{
			if (rcNetwork == null)
			{
                switch (model)
				{
					case EReplicationModel.DCT:
						return rc.NEXT_IMPORT_SESSION_DCT;
                    case EReplicationModel.DCT_FOR_ALL:
                        return self.LAST_IMPORT_SESSION_DCT_FOR_ALL + 1;
					default:
						return rc.NEXT_IMPORT_SESSION;
				}
			}

			switch (model)
			{
				case EReplicationModel.DOC:
					return rcNetwork.NEXT_IMPORT_SESSION;
				case EReplicationModel.DCT:
					return rcNetwork.NEXT_IMPORT_SESSION_DCT;
				default:
					return 0;
			}
        }

        /// <summary>
        /// Lists response names expected for one sent session; without a network there is one name,
        /// "resp_F_S_7" for peer F and session 7, and REST yields none.
        /// </summary>
        private List<string> Wait4Files(EReplicationModel model, int session, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            var files = new List<string>();

            if (rcNetwork == null)
            {
                string fileName;
                switch (model)
                {
                    case EReplicationModel.REST:
                        break;
                    case EReplicationModel.DOC:
                    case EReplicationModel.DCT:
                        fileName = SessionFileNameResp(rcFrom.GLOBAL_CODE, self.GLOBAL_CODE, model, session);
                        files.Add(fileName);
                        break;
                    case EReplicationModel.DCT_FOR_ALL:
                        fileName = SessionFileNameResp(rcFrom.GLOBAL_CODE, self.GLOBAL_CODE, model, session);
                        files.Add(fileName);
                        break;
                    default:
                        break;
                }

                return files;
            }

            // In a network one response is expected from every recipient the network lists, so
            // session 7 in network N gives "resp_R1(N)_S_7", "resp_R2(N)_S_7" and so on.
            switch (model)
            {
                case EReplicationModel.DOC:
                case EReplicationModel.DCT:
                    foreach (REPLICATION_CONFIG rcCenter in ReplicationNetwork_BL.GetReplicationConfigListOfRecipientsByNetwork(rcNetwork))
                    {
                        var fileName = SessionFileNameRespForRecipient(model, rcCenter, rcNetwork, session);
                        files.Add(fileName);
                    }

                    break;
                default:
                    break;
            }

            return files;
        }

		/// <summary>
		/// Loads responses to sessions this node sent; REST is skipped and
		/// ModelExportInfo.IsNeedLoadResponce decides whether the pair needs responses at all.
		/// </summary>
		public void ReceiveResponses(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
		{
			if (model == EReplicationModel.REST)
				return;

            if (!ModelExportInfo.IsNeedLoadResponce(model, self, rcFrom, rcNetwork))
                return;

            if (rcNetwork == null)
            {
                ReplicationUtils.WriteLog("Загрузка ответов (на отправленные сессии) от [{0}] по модели [{1}]", rcFrom.CONTRACTOR_NAME, EnumDescriptionLib.Description(model));
            }
            else
            {
                ReplicationUtils.WriteLog("Загрузка ответов (на отправленные сессии) для сети [{0}] по модели [{1}]", rcNetwork.REPLICATION_NETWORK_NAME, EnumDescriptionLib.Description(model));
            }

            // Only sessions still in SENT_OK are matched, from self to the peer or to the network
            // config.
            var sessions = bl.ListByState(model.ToString(), self.ID_REPLICATION_CONFIG, 
                rcNetwork == null ? rcFrom.ID_REPLICATION_CONFIG : rcNetwork.ID_REPLICATION_CONFIG, 
                "SENT_OK");
			var wait4Files = new List<ReplicationSessionResponse>();
			// Responses are looked for in the import folder named after the peer's code, even when
			// a network is given.
			var localStoreImportPathTo = Path.Combine(ReplicationConfigManager.LocalStoreImportPath, rcFrom.GLOBAL_CODE);
			foreach (var session in sessions)
			{
				foreach (string fileName in Wait4Files(model, session.SESSION_NUMBER, rcFrom, rcNetwork))
				{
                    wait4Files.Add(new ReplicationSessionResponse(localStoreImportPathTo, session, fileName));
				}
			}

			// Keeps the expected responses whose archive exists in that folder.
			var responseFiles = CheckResponseFiles(wait4Files, model, rcFrom, rcNetwork);
            // Collects outgoing DCT_FOR_ALL session names to clean up; only the DCT_FOR_ALL branch
            // adds to it.
            var dctForAllToDelete = new List<string>();

			foreach (var response in responseFiles)
			{
                // An application lock on RDWH stops processing further responses; the cleanup
                // after the loop still runs.
                if (ReplicationConnection.CheckAppLock(EReplicationLockResource.RDWH))
                {
                    break;
                }

                ReplicationUtils.WriteLog("\tЗагрузка ответа из файла {0}", Path.GetFileName(response.FilePath));
                // Number of records the peer reported as received with errors; 0 also when the
                // response could not be read.
                var countReceiveWithErrors = LoadResponse(response);
                var filePath = response.FilePath;

                // Name of this node's outgoing session that the response answers, e.g.
                // "repl_S_F_7"; it is the prefix for the files removed below.
                var responseFile = SessionFileName(self.GLOBAL_CODE, rcFrom == null ? string.Empty : rcFrom.GLOBAL_CODE, model, response.Session.SESSION_NUMBER);
                if (countReceiveWithErrors > 0)
				{
                    ReplicationWarning.Write("Файл сессии [{0}] по модели [{1}] загружен участником [{2}] с ошибками",
                        Path.ChangeExtension(responseFile, "rar"),
                        EnumDescriptionLib.Description(model),
                        rcFrom.CONTRACTOR_NAME);
				}

				// Удаляем все файлы
                var searchPattern = string.Format("{0}*", responseFile);
                // Local copies of the outgoing session whose names start with that prefix, taken
                // from the peer's import folder.
                var localResponseFiles = Directory.GetFiles(localStoreImportPathTo, searchPattern, SearchOption.TopDirectoryOnly);

                // For DOC and DCT a CRC file, or any file of a session reported with errors, is
                // deleted; the rest go to the archive.
                if (model == EReplicationModel.DOC || model == EReplicationModel.DCT)
				{
					ReplicationUtils.MoveToArchive(Folder, filePath);

                    foreach (var file in localResponseFiles)
                    {
                        if (Path.GetExtension(file).EndsWith("crc", StringComparison.InvariantCultureIgnoreCase) == false && countReceiveWithErrors == 0)
                        {
                            ReplicationUtils.MoveToArchive(Folder, file);
                        }
                        else
                        {
                            ReplicationUtils.DeleteFile(file);
                        }
                    }
				}
                else if (model == EReplicationModel.DCT_FOR_ALL)
                {
                    // Reloads the session so the state the response load wrote is seen, not the
                    // SENT_OK state listed earlier.
                    var session = bl.Load(response.Session.ID_REPLICATION_SESSION);
                    if (session.SessionStateOut == EReplicationSessionStateOut.RespOk || session.SessionStateOut == EReplicationSessionStateOut.RespErr)
                    {
                        // Response files of DCT_FOR_ALL in the store root: archived on RespOk,
                        // deleted on RespErr.
                        var fileNamePatternResponse = SessionFileNameResp(rcFrom.GLOBAL_CODE, self.GLOBAL_CODE, EReplicationModel.DCT_FOR_ALL, session.SESSION_NUMBER);
                        var localFilesResponseForDelete = Directory.GetFiles(Folder, string.Format("{0}*", fileNamePatternResponse), SearchOption.TopDirectoryOnly);
                        foreach (var fileResp in localFilesResponseForDelete)
                        {
                            if (session.SessionStateOut == EReplicationSessionStateOut.RespOk)
                            {
                                ReplicationUtils.MoveToArchive(Folder, fileResp);
                            }
                            else
                            {
                                ReplicationUtils.DeleteFile(fileResp);
                            }
                        }

                        // The outgoing session is cleaned up on RespOk or when no RespOk response
                        // is on record; only its archive on RespOk is kept in the archive, every
                        // other matching file is deleted.
                        if (session.SessionStateOut == EReplicationSessionStateOut.RespOk || !IsExistsRespOkResponce(session))
                        {
                            dctForAllToDelete.Add(responseFile);
                            foreach (var file in localResponseFiles)
                            {
                                if (Path.GetExtension(file).EndsWith("rar", StringComparison.InvariantCultureIgnoreCase) && session.SessionStateOut == EReplicationSessionStateOut.RespOk)
                                {
                                    ReplicationUtils.MoveToArchive(Folder, file);
                                }
                                else
                                {
                                    ReplicationUtils.DeleteFile(file);
                                }
                            }
                        }
                    }
                }
			}

            // On the center, the collected names are marked for removal from the shared store.
            CreateCommandeForDeleteFileOnGlobalStore(dctForAllToDelete, model, rcFrom, rcNetwork);

            // Закрытие старых сессий
            dctForAllToDelete.Clear();
            // Sessions closed by timeout come back as name prefixes; they are removed from the
            // export point and moved out of the local store.
            dctForAllToDelete.AddRange(bl.CloseByTimeout());
			
            if (dctForAllToDelete.Count > 0)
            {
                ReplicationUtils.WriteLog("Закрытие старых сессий экспорта (сессий: {0})", dctForAllToDelete.Count);
                DeleteDctForAll(model, rcFrom, dctForAllToDelete);
                DeleteFromLocalRepository(dctForAllToDelete);
            }
		}

        /// <summary> Если модель DCT_FOR_ALL или сессии для "сетей" - скреваем на шаре репликации сессии к удалению </summary>
        private void CreateCommandeForDeleteFileOnGlobalStore(List<string> dctForAllToDelete, EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            if (ReplicationConfigManager.IsCenter == false)
            {
                return;
            }

            if (model == EReplicationModel.DCT_FOR_ALL || rcNetwork != null)
            {
                if (!Directory.Exists(ReplicationConfigManager.LocalStoreExportMustDelPath))
                {
                    Directory.CreateDirectory(ReplicationConfigManager.LocalStoreExportMustDelPath);
                }

                var localStoreMustDel = ReplicationConfigManager.LocalStoreExportMustDelPath;
                dctForAllToDelete.ForEach(item =>
                {
                    var fileName = Path.GetFileName(item);
                    var fileNameRar = Path.Combine(localStoreMustDel, fileName) + ".RAR";
                    if (!File.Exists(fileNameRar)) { File.WriteAllText(fileNameRar, "Удалить файл"); }
                    var fileNameCrc = Path.Combine(localStoreMustDel, fileName) + ".CRC";
                    if (!File.Exists(fileNameCrc)) { File.WriteAllText(fileNameCrc, "Удалить файл"); }
                });
            }
        }

       

        /// <summary>
        /// True only when stored response info shows at least one RespOk; no info record counts as
        /// false.
        /// </summary>
        private bool IsExistsRespOkResponce(REPLICATION_SESSION session)
        {
            var respInfo = REPLICATION_SESSION_BL.ReplicationSessionResponceInfoLoad(session.ID_REPLICATION_SESSION);
            if (respInfo == null)
            {
                return false;
            }

            return respInfo.COUNT_RESP_OK > 0;
        }

        /// <summary>
        /// Moves every non-CRC file in the store root whose name starts with a given prefix to the
        /// archive; CRC files are left where they are.
        /// </summary>
        private void DeleteFromLocalRepository(List<string> sessionToDelete)
        {
            foreach (string sessionFilePart in sessionToDelete)
            {
                var files = Directory.GetFiles(Folder, string.Format("{0}*", sessionFilePart), SearchOption.TopDirectoryOnly);
                foreach (var file in files)
                {
                    if (Path.GetExtension(file).EndsWith("crc", StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        ReplicationUtils.MoveToArchive(Folder, file);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the export access point and deletes the remote files whose name without extension
        /// equals a listed name, ignoring case; the session is ended even if a delete throws.
        /// </summary>
        private void DeleteDctForAll(EReplicationModel model, REPLICATION_CONFIG rc, List<string> dctForAllToDelete)
        {
            if (dctForAllToDelete == null)
                return;

            if (dctForAllToDelete.Count == 0)
                return;

            var apMnemocode = GetExportApMnemocode(model, rc);
            var accessPoint = new AccessPointManager(apMnemocode);
            // Remote listing is limited to this node's DCT_FOR_ALL names, e.g. "dct_S_all_*", so
            // other names in the list match nothing.
            var sessionFilePattern = SessionFileName(self.GLOBAL_CODE, string.Empty, EReplicationModel.DCT_FOR_ALL);
            try
            {
                accessPoint.StartSession();
                var remoteFiles = accessPoint.GetFilesValided(string.Format("{0}*", sessionFilePattern));
                
                foreach (var toDelete in dctForAllToDelete)
                {
                    var filesToDelete = remoteFiles.FindAll(s =>
                    {
                        var fileNameWithoutExt = Path.GetFileNameWithoutExtension(s);
                        return toDelete.Equals(fileNameWithoutExt,
                            StringComparison.InvariantCultureIgnoreCase);
                    });

                    foreach (var fileToDelete in filesToDelete)
                    {
                        accessPoint.Delete(Path.GetFileName(fileToDelete));
                    }
                }
            }
            finally
            {
                accessPoint.EndSession();
            }
        }

        /// <summary>
        /// Builds a mask for response archives, e.g. "resp_F_S_*.rar" or, in network N,
        /// "respdct_F(N)_S_*.rar"; other cases keep "resp*.rar".
        /// </summary>
        private string GetFileMaskOfResponse(EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            var pattern = "resp*.rar";

            if (rcNetwork == null)
            {
                switch (model)
                {
                    case EReplicationModel.DOC:
                        pattern = string.Format("resp_{0}_{1}_*.rar", rcFrom.GLOBAL_CODE, self.GLOBAL_CODE);
                        break;
                    case EReplicationModel.DCT:
                    case EReplicationModel.DCT_FOR_ALL:
                        pattern = string.Format("respdct_{0}_{1}_*.rar", rcFrom.GLOBAL_CODE, self.GLOBAL_CODE);
                        break;
                }

                return pattern;
            }

            switch (model)
            {
                case EReplicationModel.DOC:
                    pattern = string.Format("resp_{0}({1})_{2}_*.rar", rcFrom.GLOBAL_CODE, rcNetwork.GLOBAL_CODE, self.GLOBAL_CODE);
                    break;
                case EReplicationModel.DCT:
                    pattern = string.Format("respdct_{0}({1})_{2}_*.rar", rcFrom.GLOBAL_CODE, rcNetwork.GLOBAL_CODE, self.GLOBAL_CODE);
                    break;
            }

            return pattern;
        }

        /// <summary>
        /// Keeps the expected responses whose archive is on disk; the model and configs are not
        /// used in the filtering.
        /// </summary>
        private List<ReplicationSessionResponse> CheckResponseFiles(List<ReplicationSessionResponse> wait4Files, EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
        {
            var localResp = wait4Files.Where(r => File.Exists(r.FilePath));
            return localResp.ToList();
        }

        /// <summary>
        /// Unpacks one response archive into a folder named after it under the store root, reads
        /// the XML of the same name, records transfer ownership and the load log, and returns the
        /// error count the log reports.
        /// </summary>
        private int LoadResponse(ReplicationSessionResponse response)
        {
            var filePath = response.FilePath;
            // For "resp_F_S_7" the work folder is Folder\resp_F_S_7 and the XML expected inside is
            // resp_F_S_7.xml.
            var extractPath = Path.Combine(Folder, response.FileName);

            if (!Directory.Exists(extractPath))
            {
                Directory.CreateDirectory(extractPath); 
            }

            try
            {
                var slBl = new REPLICATION_SESSION_LOG_BL();

                ReplicationUtils.UnPackFolder(filePath, extractPath);
                var xmlFile = Path.Combine(extractPath, Path.ChangeExtension(response.FileName, ".xml"));

                var rsFileInfo = new ReplicationFileInfo(xmlFile);

                string xml;
                using (var stream = new StreamReader(xmlFile))
                {
                    xml = stream.ReadToEnd();
                }

                slBl.ParseOwnerTransfer(xml);
                Guid localSessionId;
                int countReceiveWithErrors;
                slBl.SaveLog(rsFileInfo.ContractorFrom, rsFileInfo.ContractorNetwork, rsFileInfo.SessionNum, response.Session.REPLICATION_MODEL_RM, xml, out localSessionId, out countReceiveWithErrors);

                return countReceiveWithErrors;
            }
            catch (Exception ex)
            {
                ReplicationWarning.Write("Файл ответной сессии [{0}] загружен с ошибками\r\n{1}", Path.ChangeExtension(response.FileName, ".rar"), ex.Message);
                return 0;
            }
            finally
            {
                Utils.ClearFolder(extractPath);
                Directory.Delete(extractPath, true);
                ReplicationUtils.MoveToArchive(filePath);
            }
        }

		#endregion

		#region Загрузка новых сессий

		/// <summary>
		/// Responses are processed before new sessions from the same peer; some model and role
		/// pairs then return without loading new sessions.
		/// </summary>
		public void LoadNewSessions(Replication_BL replBl, EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork = null)
		{
			ReceiveResponses(model, rcFrom, rcNetwork);
            // A periphery sender's DCT_FOR_ALL sessions and a center's direct DCT sessions get
            // responses only here, no new-session load.
            if (rcFrom.EXPORT_MODEL == "PERIFERIA" && model == EReplicationModel.DCT_FOR_ALL)
			{
				return;
			}

			if (rcFrom.EXPORT_MODEL == "CENTER" && model == EReplicationModel.DCT && rcNetwork == null)
			{
				return;
			}

            // A center that is given a network loads only responses, never network sessions.
            if (Replication_BL.ReplConfigSelfIsCenter() && rcNetwork != null)
			{
				return;
			}
            
            ReplicationUtils.WriteLog("Загрузка новых сессий от [{0}] {1}по модели [{2}]", rcFrom.CONTRACTOR_NAME, rcNetwork == null ? "" : string.Format("для сети [{0}] ", rcNetwork.REPLICATION_NETWORK_NAME), EnumDescriptionLib.Description(model));

			// Files are returned in session-number order, starting at the next expected number.
			var filesToLoad = GetNewSessionsFromLocalStore(replBl, model, rcFrom, rcNetwork);

			foreach (var fileFrom in filesToLoad)
			{
                // Throws to abort the whole replication when an RDWH lock exists, before any file
                // is loaded.
                ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
                ReplicationUtils.WriteLog("\tЗагрузка сессии из файла {0}", Path.GetFileName(fileFrom));
				var aState = LoadNewSession(replBl, fileFrom, model, rcFrom, rcNetwork);

				// Проверяем состояние, если не в этом состоянии, то в архив не переносим
				if (aState == EReplicationSessionStateIn.ImportedOk)
				{
					ReplicationUtils.MoveToArchive(Folder, fileFrom);
				}
				else
				{
                    ReplicationWarning.Write("Загрузка новой сессии из файла [{0}] по модели [{1}] от участника [{2}] {3}произошла с ошибкой", Path.GetFileName(fileFrom), EnumDescriptionLib.Description(model), rcFrom.CONTRACTOR_NAME, rcNetwork == null ? "" : string.Format("для сети [{0}] ", rcNetwork.REPLICATION_NETWORK_NAME));
					// Переносим в каталог ошибок приёма
					ReplicationUtils.MoveToImportError(fileFrom);
					// Stops at the first failure, so later files in the sequence stay in the
					// import folder and are not loaded in this run.
					break;
				}
			}
		}

		#endregion

		#region Формирование и передача ответных сессий

		/// <summary>
		/// Rebuilds and repacks the response for an already loaded session from its last load log;
		/// throws when no log exists.
		/// </summary>
		public void SendResponse(Guid id_session)
		{
            var slBl = new REPLICATION_SESSION_LOG_BL();
			var rcBl = new REPLICATION_CONFIG_BL();

			var logItems = slBl.LoadLastLog(id_session);
			if (logItems.Count == 0)
			{
				throw new Exception(@"Не найден журнал загрузки для этой сессии");
			}

			var from = rcBl.Load(logItems[0].ID_REPLICATION_CONFIG_FROM, false);
			
			var doc = new XmlDocument();
			var root = doc.AddNode("XML");
			foreach (ReplicationSessionLogItem item in logItems)
			{
				item.ToXml(root);
			}

			// Sender code comes from the first log item's config, so for self S and sender F
			// session 7 the name is "resp_S_F_7".
			var fileNameResp = SessionFileNameResp(self.GLOBAL_CODE, from.GLOBAL_CODE, logItems[0].Model, logItems[0].SESSION_NUMBER);
			PackResponse(fileNameResp, doc);
		}


		/// <summary>
		/// Downloads new sessions straight from the import access point into the store root, using
		/// the same numbering walk as the local-store variant.
		/// </summary>
		private List<string> ReceiveNewSessions(Replication_BL replBl, EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork = null)
		{
            var files = new List<string>();
			var importSessionNumbers = new Dictionary<EReplicationModel, long>();

            string apMnemocode = GetImportApMnemocode(model, rcFrom, rcNetwork);
           
            var accessPoint = new AccessPointManager(apMnemocode);

			if (!importSessionNumbers.ContainsKey(model))
			{
				importSessionNumbers.Add(model, GetStartingSessionNumber(model, rcFrom, rcNetwork));
			}

			try
			{
				accessPoint.StartSession();
				while (model != EReplicationModel.REST)
				{
					// Network sessions are named with the center as sender and the network as
					// recipient, e.g. "repl_C_N_5".
					var sessionFileNameFrom = rcNetwork == null ? SessionFileNameNext(rcFrom.GLOBAL_CODE, self.GLOBAL_CODE, model, importSessionNumbers) :
						SessionFileNameNext(center.GLOBAL_CODE, rcNetwork.GLOBAL_CODE, model, importSessionNumbers);
					var fileNamePartFrom = Path.ChangeExtension(sessionFileNameFrom, "rar");
					// The walk stops at the first missing number; a gap ends the batch.
					if (!accessPoint.Exists(fileNamePartFrom))
						break;

					var fileFrom = Path.Combine(Folder, fileNamePartFrom);
					accessPoint.Receive(fileNamePartFrom, fileFrom, ShowWinForm);
					
					files.Add(fileFrom);
				}

				// For REST only the newest timestamped archive is taken, and only if
				// Replication_BL has not loaded it before.
				if (model == EReplicationModel.REST)
				{
					var fileNamePart = SessionFileNameRest(rcFrom.GLOBAL_CODE);
					var searchPattern = Path.ChangeExtension(string.Format("{0}*", fileNamePart), "rar");

					var restFiles = accessPoint.GetFilesValided(searchPattern);

					if (restFiles.Count > 0)
					{
						// Sorts newest first: the prefix is removed and the remainder parsed as
						// "yyyyMMdd_HHmm"; names that do not parse become DateTime.MinValue and
						// end up last.
						restFiles.Sort((a, b) =>
							{
								var fileNameWithoutExtA = Path.GetFileNameWithoutExtension(a);
								var fileNameWithoutExtB = Path.GetFileNameWithoutExtension(b);
								fileNameWithoutExtA = fileNameWithoutExtA.Replace(fileNamePart, string.Empty);
								fileNameWithoutExtB = fileNameWithoutExtB.Replace(fileNamePart, string.Empty);

								var format = "yyyyMMdd_HHmm";
								DateTime dateA;
								if (!DateTime.TryParseExact(fileNameWithoutExtA, format, null, System.Globalization.DateTimeStyles.None, out dateA))
								{
									dateA = DateTime.MinValue;
								}

								DateTime dateB;
								if (!DateTime.TryParseExact(fileNameWithoutExtB, format, null, System.Globalization.DateTimeStyles.None, out dateB))
								{
									dateB = DateTime.MinValue;
								}

								return dateB.CompareTo(dateA);
							}
						);

						if (!replBl.IsRestFileLoaded(restFiles[0]))
						{
							var fileNamePartFrom = Path.GetFileName(restFiles[0]);
							var fileFrom = Path.Combine(Folder, fileNamePartFrom);
						
							accessPoint.Receive(fileNamePartFrom, fileFrom, ShowWinForm);
							
							files.Add(fileFrom);
						}
					}
				}
			}
			finally
			{
				accessPoint.EndSession();
			}

			return files;
		}

        /// <summary>
        /// Finds new session archives in the local import folder, named after the network when one
        /// is given and after the sender otherwise.
        /// </summary>
        private List<string> GetNewSessionsFromLocalStore(Replication_BL replBl, EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork = null)
        {
            var files = new List<string>();
            var importSessionNumbers = new Dictionary<EReplicationModel, long>();

            if (!importSessionNumbers.ContainsKey(model))
            {
                importSessionNumbers.Add(model, GetStartingSessionNumber(model, rcFrom, rcNetwork));
            }

            var localStoreImportPathTo = Path.Combine(ReplicationConfigManager.LocalStoreImportPath, rcNetwork == null ? rcFrom.GLOBAL_CODE : rcNetwork.GLOBAL_CODE);
            
            // Checks names "repl_F_S_5.rar", "repl_F_S_6.rar" and so on, stopping at the first one
            // that does not exist.
            while (model != EReplicationModel.REST)
            {
                var sessionFileNameFrom = rcNetwork == null ? SessionFileNameNext(rcFrom.GLOBAL_CODE, self.GLOBAL_CODE, model, importSessionNumbers) :
                    SessionFileNameNext(center.GLOBAL_CODE, rcNetwork.GLOBAL_CODE, model, importSessionNumbers);
                var fileNamePartFrom = Path.ChangeExtension(sessionFileNameFrom, "rar");
                var fileName = Path.Combine(localStoreImportPathTo, fileNamePartFrom);

                if (!File.Exists(fileName))
                {
                    break;
                }

                files.Add(fileName);
            }

            // REST: searches "rests_F_*.rar" in the import folder and keeps at most one file.
            if (model == EReplicationModel.REST)
            {
                var fileNamePart = SessionFileNameRest(rcFrom.GLOBAL_CODE);
                var searchPattern = Path.ChangeExtension(string.Format("{0}*", fileNamePart), "rar");

                var restFilesName = new DirectoryInfo(localStoreImportPathTo).GetFiles(searchPattern, SearchOption.TopDirectoryOnly);
                var restFiles = restFilesName.Select(r => r.FullName).ToList();
                if (restFiles.Count > 0)
                {
                    // Newest first by the timestamp after the prefix; a name such as "rests_F_x"
                    // that does not parse sorts as oldest.
                    restFiles.Sort((a, b) =>
                    {
                        var fileNameWithoutExtA = Path.GetFileNameWithoutExtension(a);
                        var fileNameWithoutExtB = Path.GetFileNameWithoutExtension(b);
                        fileNameWithoutExtA = fileNameWithoutExtA.Replace(fileNamePart, string.Empty);
                        fileNameWithoutExtB = fileNameWithoutExtB.Replace(fileNamePart, string.Empty);

                        var format = "yyyyMMdd_HHmm";
                        DateTime dateA;
                        if (!DateTime.TryParseExact(fileNameWithoutExtA, format, null, System.Globalization.DateTimeStyles.None, out dateA))
                        {
                            dateA = DateTime.MinValue;
                        }

                        DateTime dateB;
                        if (!DateTime.TryParseExact(fileNameWithoutExtB, format, null, System.Globalization.DateTimeStyles.None, out dateB))
                        {
                            dateB = DateTime.MinValue;
                        }

                        return dateB.CompareTo(dateA);
                    }
                    );

                    // The newest file is skipped when Replication_BL reports it already loaded;
                    // older ones are never returned.
                    if (!replBl.IsRestFileLoaded(restFiles[0]))
                    {
                        files.Add(restFiles[0]);
                    }
                }
            }

            return files;
        }

		/// <summary>
		/// Writes the document with indentation into workDir under the name given, with its
		/// extension replaced by "xml".
		/// </summary>
		private void SaveXml(XmlDocument doc, string workDir, string fileName)
		{
			fileName = Path.Combine(workDir, Path.ChangeExtension(fileName, "xml"));
			using (var xmlTextWriter = new XmlTextWriter(fileName, null))
			{
				xmlTextWriter.Formatting = Formatting.Indented;
				doc.Save(xmlTextWriter);
			}
		}

        /// <summary>
        /// Saves the XML into a work folder under EXPORT named after the response, packs that
        /// folder into EXPORT\&lt;name&gt;.rar and returns that path; the work folder is removed
        /// even if packing fails.
        /// </summary>
        public string PackResponse(string fileNameResp, XmlDocument resp)
		{
			var xmlFileResp = Path.ChangeExtension(fileNameResp, "xml");
			var folderResp = Path.Combine(LocalStoreExportFolder, fileNameResp);

			try
			{
				ReplicationUtils.CreateDirectory(folderResp);
				// The work folder is cleared first, so files left by an earlier attempt with the
				// same name do not end up in the archive.
				ReplicationUtils.ClearDirectory(folderResp);
				SaveXml(resp, folderResp, xmlFileResp);

				var fileFrom = Path.Combine(LocalStoreExportFolder, Path.ChangeExtension(fileNameResp, "rar"));
				ReplicationUtils.PackFolder(folderResp, fileFrom);

				return fileFrom;
			}
			finally
			{
				ReplicationUtils.DeleteDirectory(folderResp);
			}
		}

		#endregion

		#region Отправка сессий

		/// <summary>
		/// Prefers the stored session's number when an id is given; otherwise parses the file name;
		/// 0 when neither yields a value, or when the id is not found.
		/// </summary>
		public long GetSessionNumber(string aFileName, Guid aSessionId)
		{
			var result = (long)0;

			if (aSessionId != Guid.Empty)
			{
				var session = bl.Load(aSessionId);
				if (session != null)
				{
					result = session.SESSION_NUMBER;
				}
			}
			else if (!String.IsNullOrEmpty(aFileName))
			{
				result = GetSessionNumberFromSessionFileName(aFileName);
			}
			return result;
		}

		/// <summary>
		/// Takes the text after the last "_": "repl_F_S_12.rar" gives 12; no underscore or a
		/// non-numeric tail gives 0.
		/// </summary>
		private static long GetSessionNumberFromSessionFileName(string aFileName)
		{
			if (String.IsNullOrEmpty(aFileName))
				return 0;

			long result;
			
			var fileName = Path.GetFileNameWithoutExtension(aFileName);

			try
			{
				var separatorIndex = fileName.LastIndexOf('_');
				if (separatorIndex == -1)
					return 0;

				var startValue = separatorIndex + 1;
				var valueString = fileName.Substring(startValue, fileName.Length - startValue);
				result = Int64.Parse(valueString);
			}
			catch (Exception)
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Loads one incoming session file through Replication_BL, which fills the response XML,
		/// and for non-REST models packs that response into the export folder.
		/// </summary>
		private EReplicationSessionStateIn LoadNewSession(Replication_BL replBl, string aFromFile, EReplicationModel model, REPLICATION_CONFIG rcFrom, REPLICATION_CONFIG rcNetwork)
		{
			var resp = new XmlDocument();
			var root = Utils.AddNode(resp, "XML", (string)null);
			Guid sessionId;
			var state = replBl.LoadSessionAuto(aFromFile, model, rcFrom, rcNetwork, root, out sessionId, true);

			if (model != EReplicationModel.REST)
			{
				// The number from the file name is used unless the loaded session record provides
				// one.
				var sessionNumber = GetSessionNumberFromSessionFileName(aFromFile);
				if (sessionId != Guid.Empty)
				{
					var session = bl.Load(sessionId);
					if (session != null)
					{
						sessionNumber = session.SESSION_NUMBER;
					}
				}

				// Name matches what the sender waits for, e.g. "resp_S_F_7" or, in network N,
				// "resp_S(N)_F_7".
				var fileNameResp = SessionFileNameResp(model, rcFrom, rcNetwork, sessionNumber);
				AddInfoToResponse(root, model, rcFrom, sessionNumber);
				PackResponse(fileNameResp, resp);
			}

			return state;
		}

		/// <summary>
		/// Adds a SESSION_INFO node with the model name, the sender's global contractor id, the
		/// session number and the current time formatted by Utils.SqlDate.
		/// </summary>
		public void AddInfoToResponse(XmlNode aRoot, EReplicationModel aModel, REPLICATION_CONFIG aSessionSenderReplicationConfig, long aSessionNumber)
		{
			var sessionInfo = Utils.AddNode(aRoot, "SESSION_INFO", (string)null);
			Utils.AddNode(sessionInfo, "REPLICATION_MODEL", Enum.GetName(typeof(EReplicationModel), aModel));
			Utils.AddNode(sessionInfo, "ID_CONTRACTOR_FROM_GLOBAL", aSessionSenderReplicationConfig.ID_CONTRACTOR_GLOBAL);
			Utils.AddNode(sessionInfo, "SESSION_NUMBER", aSessionNumber);
			Utils.AddNode(sessionInfo, "DATE_OP", Utils.SqlDate(DateTime.Now));
		}

		/// <summary>
		/// Exports every session the business layer returns for re-export to rc (or to all when rc
		/// is null) and marks each SentOk.
		/// </summary>
		public void SendSessions(Replication_BL replBl, EReplicationModel model, REPLICATION_CONFIG rc)
		{
			ReplicationUtils.WriteLog("Отправка сессий для {0} по модели [{1}]", rc == null ? "всех" : string.Format("[{0}]", rc.CONTRACTOR_NAME), EnumDescriptionLib.Description(model));

			var traceId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:Sessions2Export()", "INFO", "BEGIN", "");
			var sessions = Sessions2Export(model, self, rc);
			ReplLog.ToDb.ReplTrace(traceId, Guid.Empty, "c#:Sessions2Export()", "INFO", "END", string.Format("list.Count={0}", sessions.Count));

			foreach (var session in sessions)
			{
				try
				{
					// The lock check runs before each session, so a lock taken mid-batch stops the
					// remaining sessions.
					ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
					traceId = ReplLog.ToDb.ReplTrace(0, session.ID_REPLICATION_SESSION, "c#:ExportLocal(replBl, session)", "INFO", "BEGIN", "");
					var fileName = ExportLocal(replBl, session);
					replBl.SetState(session, EReplicationSessionStateOut.SentOk, string.Empty);
					ReplLog.ToDb.ReplTrace(traceId, session.ID_REPLICATION_SESSION, "c#:ExportLocal(replBl, session)", "INFO", "END", fileName);
				}
				catch (AbortReplicationException)
				{
					throw;
				}
				catch (Exception ex)
				{
					ReplicationUtils.WriteLog("{0}", ex);
					replBl.SetState(session, EReplicationSessionStateOut.SentErr, ex.Message);
					ReplLog.ToDb.ReplError(traceId, Guid.Empty, "c#:ExportLocal(replBl, session)", "ERROR", "CATCH", ex.Message);
					break;
				}
			}
		}

		/// <summary>
		/// Exports one session by id; an unknown id does nothing and DCT_FOR_ALL sessions have no
		/// recipient config.
		/// </summary>
		public void SendSessionsByIdReplicationSession(Replication_BL replBl, Guid aIdReplicationSession)
		{
			var traceId = ReplLog.ToDb.ReplTrace(0, Guid.Empty, "c#:SendSessionsByIdReplicationSession()", "INFO", "BEGIN", "");
			var sessionBl = new REPLICATION_SESSION_BL();
			var session = sessionBl.Load(aIdReplicationSession);
			if (session == null)
			{
				return;
			}

			var model = session.REPLICATION_MODEL_RM;
			REPLICATION_CONFIG rc = model == EReplicationModel.DCT_FOR_ALL ? null : replBl.GetReplicationRcByIdReplicationSession(aIdReplicationSession);

			ReplicationUtils.WriteLog("Отправка сессии для {0} по модели [{1}]", rc == null ? "всех" : string.Format("[{0}]", rc.CONTRACTOR_NAME), EnumDescriptionLib.Description(model));

			try
			{
				ReplicationConnection.ThrowAbortReplicationIfExistsRDwhAppLock();
				traceId = ReplLog.ToDb.ReplTrace(0, session.ID_REPLICATION_SESSION, "c#:ExportLocal(replBl, session)", "INFO", "BEGIN", "");
				var fileName = ExportLocal(replBl, session);
				// A session that already has RespOk keeps that state instead of going back to
				// SentOk.
				if (session.SessionStateOut != EReplicationSessionStateOut.RespOk)
				{
					replBl.SetState(session, EReplicationSessionStateOut.SentOk, string.Empty);
				}
				ReplLog.ToDb.ReplTrace(traceId, session.ID_REPLICATION_SESSION, "c#:ExportLocal(replBl, session)", "INFO", "END", fileName);
			}
			catch (AbortReplicationException)
			{
				throw;
			}
			catch (Exception ex)
			{
				ReplicationUtils.WriteLog("{0}", ex);
				replBl.SetState(session, EReplicationSessionStateOut.SentErr, ex.Message);
				ReplLog.ToDb.ReplError(traceId, Guid.Empty, "c#:ExportLocal(replBl, session)", "ERROR", "CATCH", ex.Message);
			}
		}

		/// <summary>
		/// For each local file, a remote CRC is downloaded and compared with the local file's CRC;
		/// on a mismatch or a missing remote CRC the remote pair is queued for deletion and the
		/// file plus a new checksum file are queued for sending.
		/// </summary>
		private List<RemoteFile> SyncWithRemote(List<ReplicationSessionFile> localFiles, AccessPointManager apm, string pattern)
		{
			var result = new List<RemoteFile>();
			var remoteFiles = apm.GetFilesValided(pattern);

			foreach (var localFile in localFiles)
			{
				var remoteCrcFile = Path.ChangeExtension(localFile.FileName, "crc");
				var hasRemote = remoteFiles.Exists(rf => localFile.FileName.Equals(Path.GetFileName(rf)));
				var hasRemoteCrc = remoteFiles.Exists(rcf => remoteCrcFile.Equals(Path.GetFileName(rcf)));
				var crcEquals = false;

				if (hasRemoteCrc)
				{
					var localCrcFile = Path.Combine(Folder, remoteCrcFile);
					apm.Receive(remoteCrcFile, localCrcFile, ShowWinForm);

					string remoteCrc;
					using (var reader = new StreamReader(localCrcFile))
					{
						remoteCrc = reader.ReadToEnd();
					}

					var crcFile = CRCFile.Create(Path.Combine(Folder, localFile.FileName));
					crcEquals = crcFile.Crc == remoteCrc;
				}

				if (!crcEquals)
				{
					if (hasRemoteCrc)
					{
						result.Add(new RemoteFile(remoteCrcFile, FileAction.Delete));
					}

					if (hasRemote)
					{
						result.Add(new RemoteFile(localFile.FileName, FileAction.Delete));
					}

					result.Add(new RemoteFile(localFile.FileName));
					var checkSumFile = CRCFile.GenerateCheckSumFile(Path.Combine(Folder, localFile.FileName));
					// The checksum file is queued with logging turned off.
					result.Add(new RemoteFile(Path.GetFileName(checkSumFile), false));
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps only the last local REST file: every other one is deleted from the store root and
		/// the last is queued to send.
		/// </summary>
		private List<RemoteFile> SendRests(List<ReplicationSessionFile> files, AccessPointManager apm, string pattern)
		{
			var result = new List<RemoteFile>();
			var remoteFiles = apm.GetFilesValided(pattern);
			remoteFiles.Sort();

			if (files.Count > 0)
			{
				var lastFile = files[files.Count - 1];
				foreach (var file in files)
				{
					if (file != lastFile)
					{
						var filePath = Path.Combine(Folder, file.FileName);
						if (File.Exists(filePath))
						{
							File.SetAttributes(filePath, FileAttributes.Normal);
							File.Delete(filePath);
						}
					}
				}

				result.Add(new RemoteFile(lastFile.FileName));
			}

			// Remote files are sorted by name and all but the last are queued for deletion, e.g.
			// three remote files give two deletions.
			for (var i = 0; i < remoteFiles.Count - 1; i++)
			{
				result.Add(new RemoteFile(Path.GetFileName(remoteFiles[i]), FileAction.Delete));
			}

			return result;
		}

		/// <summary>
		/// Joins the items into text, one per line, each followed by a line break.
		/// </summary>
		public string GetStringFromList(string[] aList)
		{
			var sb = new StringBuilder();
			foreach (var item in aList)
			{
				sb.AppendLine(item);
			}
			return sb.ToString();
		}

		private string GetStringFromList(List<ReplicationSessionFile> aList)
		{
			var sb = new StringBuilder();
			foreach (var item in aList)
			{
				sb.AppendLine(item.FileName);
			}
			return sb.ToString();
		}

		private string GetStringFromList(List<RemoteFile> aList)
		{
			var sb = new StringBuilder();
			foreach (var item in aList)
			{
				sb.AppendLine(item.FileName);
			}
			return sb.ToString();
		}

		private void Send(EReplicationModel model, REPLICATION_CONFIG rc, List<REPLICATION_SESSION> toSend, Files2SendDelegate files2SendDelegate)
		{
		}

		/// <summary>
		/// REST files can always be sent; otherwise the file name without extension must equal an
		/// outgoing session name, ignoring case, and that session is returned.
		/// </summary>
		private bool CanSendFile(EReplicationModel model, REPLICATION_CONFIG rc, List<REPLICATION_SESSION> toSend, string file, out REPLICATION_SESSION sessionForSend)
		{
			sessionForSend = null;
			if (model == EReplicationModel.REST)
			{
				return true;
			}

			foreach (var session in toSend)
			{
				var sessionFileName = SessionFileName(self.GLOBAL_CODE, rc == null ? string.Empty : rc.GLOBAL_CODE, model, session.SESSION_NUMBER);
				var fileName = Path.GetFileNameWithoutExtension(file);
				if (fileName.Equals(sessionFileName, StringComparison.InvariantCultureIgnoreCase))
				{
					sessionForSend = session;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Queues every local file for sending, with no remote comparison.
		/// </summary>
		private List<RemoteFile> DefaultList(List<ReplicationSessionFile> files, AccessPointManager apm, string pattern)
		{
			var result = new List<RemoteFile>();
			foreach (var file in files)
			{
				result.Add(new RemoteFile(file.FileName));
			}
			return result;
		}

		/// <summary>
		/// Orders sessions by ascending session number.
		/// </summary>
		private int SortByNumber(REPLICATION_SESSION a, REPLICATION_SESSION b)
		{
			return a.SESSION_NUMBER.CompareTo(b.SESSION_NUMBER);
		}

		/// <summary> Получение сессий из хранилища </summary>
		private List<REPLICATION_SESSION> Sessions2Export(EReplicationModel model, REPLICATION_CONFIG from, REPLICATION_CONFIG to)
		{
			var idFrom = from.ID_REPLICATION_CONFIG;
			var idTo = (to == null) ? Guid.Empty : to.ID_REPLICATION_CONFIG;
            return bl.ReExport(model.ToString(), idFrom, idTo);
        }

        private void ReNewSentOkWithOutFile(EReplicationModel model, REPLICATION_CONFIG from, REPLICATION_CONFIG to)
        {
        }

        /// <summary>
        /// Shape shared by SyncWithRemote, SendRests and DefaultList: local files, an access point
        /// and a name pattern in, a list of remote actions out.
        /// </summary>
        private delegate List<RemoteFile> Files2SendDelegate(List<ReplicationSessionFile> localFiles, AccessPointManager apm, string pattern);
       

		/// <summary>
		/// Prepares the session file through Replication_BL, moves it into the EXPORT folder and
		/// returns its bare file name.
		/// </summary>
		private string ExportLocal(Replication_BL replBl, REPLICATION_SESSION session)
		{
			var fileName = replBl.PrepareSession(session, false);
			ReplicationUtils.SafeMoveToPath(fileName, LocalStoreExportFolder);
			return Path.GetFileName(fileName);
		}

        /// <summary>
        /// Root of the local store, checked on every read: throws DirectoryNotFoundException when
        /// settings are missing, the path is empty or the directory does not exist.
        /// </summary>
        public string Folder
        {
            get
            {
                if (self == null || self.ErrorSettings == null)
                {
                    throw new DirectoryNotFoundException(@"Не задана настройка папки локального хранилища");
                }

                if (string.IsNullOrEmpty(self.ErrorSettings.LOCAL_REPOSITORY_FOLDER))
                {
                    throw new DirectoryNotFoundException(@"Не задана папка локального хранилища");
                }

                if (!Directory.Exists(self.ErrorSettings.LOCAL_REPOSITORY_FOLDER))
                {
                    throw new DirectoryNotFoundException(@"Не найдена папка локального хранилища");
                }

                return self.ErrorSettings.LOCAL_REPOSITORY_FOLDER;
            }
        }

        /// <summary>
        /// Goes through Folder, so it fails the same way when the store root is not set up.
        /// </summary>
        public string LocalStoreExportFolder
		{
			get
			{
				return Path.Combine(Folder, "EXPORT");
			}
		}
		#endregion
		
        /// <summary>
        /// Pairs a sent session with the response archive expected for it in one folder.
        /// </summary>
        internal class ReplicationSessionResponse
		{
			private readonly REPLICATION_SESSION session;
			public REPLICATION_SESSION Session
			{
				get { return session; }
			}

			/// <summary>Без расширения
			/// </summary>
			private readonly string fileName;
			public string FileName
			{
				get { return fileName; }
			}

			/// <summary>
			/// For folder D and name "resp_F_S_7" this gives D\resp_F_S_7.rar.
			/// </summary>
			public string FilePath
			{
				get { return Path.Combine(folder, Path.ChangeExtension(fileName, "rar")); }
			}

		    private readonly string folder;

            public ReplicationSessionResponse(string folder, REPLICATION_SESSION session, string fileName)
			{
                this.folder = folder;
				this.session = session;
				// Any extension on the given name is dropped, so FileName never has one.
				this.fileName = Path.GetFileNameWithoutExtension(fileName);
			}
		}

		/// <summary>
		/// A file name with a flag the caller can set once the file has been sent.
		/// </summary>
		internal class File2Send
		{
			public bool Sent { get; set; }

			public string FileName { get;  private set; }

			public File2Send( string fileName)
			{
				FileName = fileName;
			}
		}

		/// <summary>
		/// Adds the session the file belongs to.
		/// </summary>
		internal class SessionFile2Send : File2Send
        {
            private REPLICATION_SESSION session;
            public REPLICATION_SESSION Session { get { return session; } }

            public SessionFile2Send(REPLICATION_SESSION session, string filePath) : base(filePath)
			{
				this.session = session;
			}
		}

		/// <summary>
		/// Whether a remote file is to be uploaded or removed.
		/// </summary>
		internal enum FileAction
		{
			Send,
			Delete
		}

		/// <summary>
		/// One queued remote operation; the one-argument and bool constructors mean Send, and
		/// logging is on unless turned off.
		/// </summary>
		internal class RemoteFile
		{
			private readonly string fileName;
			private FileAction fileAction = FileAction.Send;

			public string FileName { get { return fileName; } }

			public FileAction FileAction { get { return fileAction; } }

			public RemoteFile(string fileName) : this(fileName, FileAction.Send, true)
			{
			}

			public RemoteFile(string fileName, FileAction action) : this(fileName, action, true)
			{
			}

			public RemoteFile(string fileName, bool writeLog) :
				this(fileName, FileAction.Send, writeLog)
			{
			}

			private bool writeLog = true;

			public RemoteFile(string fileName, FileAction action, bool writeLog ) 
			{
				this.fileAction = action;
				this.fileName = fileName;
				this.writeLog = writeLog;
			}

			public bool WriteLog
			{
				get { return writeLog; }
				set { writeLog = value; }
			}
		}

		/// <summary>
		/// A session file with its number parsed from the name, ordered by that number.
		/// </summary>
		internal class ReplicationSessionFile : IComparable<ReplicationSessionFile>
		{
            private EReplicationModel model;
            public EReplicationModel Model { get { return model; } }

		    private string @from;
			public string From { get { return from; } }

            private string to;
            public string To { get { return to; } }

            private int number;
            public int Number { get { return number; } }

            private string fileName;
            public string FileName { get { return fileName; } }

		    private bool hasRemote = false;

		    public bool HasRemote
		    {
		        get { return hasRemote; }
		        set { hasRemote = value; }
		    }

		    private bool crcEquals = false;
		    public bool CrcEquals
		    {
		        get { return crcEquals; }
		        set { crcEquals = value; }
		    }

            public ReplicationSessionFile(EReplicationModel model, string from, string to, string fileName)
			{
				this.model = model;
				this.from = from;
				this.to = to;
				this.fileName = fileName;
				// With prefix "repl_A_B_", "repl_A_B_12.rar" gives 12; a name that does not reduce
				// to digits leaves the number at 0.
				var prefix = LocalRepository.SessionFileName(from, to, model);
				string numberStr = Path.GetFileNameWithoutExtension(fileName).Replace(prefix, string.Empty);

				int.TryParse(numberStr, out number);
			}

			/// <summary>
			/// Orders by number and falls back to comparing file names when numbers are equal, e.g.
			/// two unparsed names both numbered 0.
			/// </summary>
			public int CompareTo(ReplicationSessionFile other)
			{
				int compare = number.CompareTo(other.number);
				if (compare == 0)
				{
					return fileName.CompareTo(other.FileName);
				}
				else
				{
					return compare;
				}
			}
		}
	}
}
