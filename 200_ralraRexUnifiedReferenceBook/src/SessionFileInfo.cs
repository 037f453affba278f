/*
 * Describes one exchange session file. It holds the session id and the local and remote names, and
 * derives a response file name from the local one. It tracks import state and the replicated
 * record count, and writes these into an XML summary node. FileState and SessionState mirror each
 * other, so setting either one also updates the other.
 */
using System;
using System.IO;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.BusinessLogics;

namespace ralraRex.UnifiedReferenceBook
{
    public enum FileState
    {
        Resp = 0,
        Err = 1
    }

    public enum SessionState
    {
        ImpErr = 1,
        ImpOk = 0
    }

    public class SessionFileInfo
    {
        public SessionFileInfo(Guid sessionId, string sessionFileName, string remoteFileName)
        {
            // An empty Guid is replaced with a new one, so SessionId is never Guid.Empty.
            _sessionId = sessionId != Guid.Empty ? sessionId : Guid.NewGuid();
            this._sessionFileName = sessionFileName;
            this._remoteFileName = remoteFileName;
            // Keeps only the lowercased file name, without its directory.
            _responseFileName = Path.GetFileName(sessionFileName).ToLower();
            // Swaps the second and third underscore tokens and drops any after the fourth. For
            // example "a_b_c_d.xml" gives "resp_a_c_b_d.xml", and "a_b_c_d_e.xml" gives
            // "resp_a_c_b_d". Names with three or fewer tokens just get the "resp_" prefix.
            var tokens = _responseFileName.Split('_');
            _responseFileName = string.Format("resp_{0}", 
                tokens.Length > 3 
                ? string.Join("_", new[]{tokens[0], tokens[2], tokens[1], tokens[3]}) 
                : _responseFileName);
        }

        private long _countBinds;

        readonly Guid _sessionId = Guid.Empty;
        public Guid SessionId{get { return _sessionId; }}
        
        private readonly string _remoteFileName;
        public string SessionFileName { get { return _sessionFileName; } }
        public string RemoteFileName { get { return _remoteFileName; } }
        public string ResponseFileName { get { return _responseFileName; } }

        public FileState FileState
        {
            get { return _fileState; }
            set
            {
                _fileState = value;
                // Err maps to ImpErr, and every other value maps to ImpOk.
                _sessionState = value == FileState.Err ? SessionState.ImpErr : SessionState.ImpOk;
            }
        }

        public SessionState SessionState
        {
            get { return _sessionState; }
            set
            {
                _sessionState = value;
                _fileState = value == SessionState.ImpErr ? FileState.Err: FileState.Resp;
            }
        }

        /// <summary>
        /// Возвращает или задает признак последнего импорта (DIFF\FULL)
        /// </summary>
        public string ModelChange
        {
            get { return _modelChange; }
            // Any value other than exactly "DIFF" or "FULL" is stored as "DIFF", including null
            // and lowercase "full".
            set { _modelChange = value != "DIFF" && value != "FULL" ? "DIFF" : value; }
        }

        /// <summary>
        /// Возвращает или задает количество реплицированных записей с учетом макс. размера пакета
        /// </summary>
        public long CountBinds
        {
            get { return this._countBinds; }
            set
            {
                _countBinds = value;
                // Negative counts are clamped to 0, so the stored value is never negative.
                if (this._countBinds < 0) this._countBinds = 0;
            }
        }

        private readonly string _sessionFileName;
        private readonly string _responseFileName;
        private FileState _fileState = FileState.Resp;
        private SessionState _sessionState = SessionState.ImpOk;
        private string _modelChange = "DIFF";

        /// <summary>
        /// Appends four child nodes. DATE_OP uses the server date from ES_BL formatted yyyy-MM-dd,
        /// and MSG_TYPE is the enum name, "Resp" or "Err".
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "GUID_SESSION_DS", this.SessionId);
            Utils.AddNode(root, "DATE_OP", BusinessLogics.ES_BL.Instance.GetServerDate().ToString("yyyy-MM-dd"));
            Utils.AddNode(root, "MSG_TYPE", this.FileState.ToString());
            Utils.AddNode(root, "BINDS",this.CountBinds);
        }
    }
}
