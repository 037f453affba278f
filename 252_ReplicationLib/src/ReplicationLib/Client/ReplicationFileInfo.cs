/*
 * Parses a replication file name into its parts: the prefix, the sending contractor with an
 * optional network, the receiving contractor and a session number. The constructor splits the
 * extension-less name on underscores and fills readonly fields that the properties expose.
 * ReplModel then maps the parsed prefix onto a replication model.
 */
using System;
using System.IO;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationLib.Client
{
	public class ReplicationFileInfo
	{
	    /// <summary>
	    /// Example: "repl_A(N)_B_5.xml" gives the parts ["repl","A(N)","B","5"], so From is "A",
	    /// Network is "N", To is "B" and the prefix is DataDoc. Missing parts leave their fields
	    /// null or zero.
	    /// </summary>
	    public ReplicationFileInfo(string file_Name)
	    {
	        fileName = file_Name;
	        string[] fileInfo = Path.GetFileNameWithoutExtension(file_Name).Split('_');
	        if (fileInfo.Length > 1) { contractorFrom = fileInfo[1].ToString();}
	        if (fileInfo.Length > 2) { contractorTo = fileInfo[2].ToString(); }
	        // Utils.GetInt does the conversion of the fourth part, so an unusual session token is
	        // handled however that helper handles it.
	        if (fileInfo.Length > 3) { sessionNum = Utils.GetInt(fileInfo[3].ToString()); }

	        // The sender part is split on parentheses. For "A(N)" the split gives ["A","N",""], so
	        // both fields are set. A part with no parentheses gives one element and stays
	        // unchanged.
	        string[] fileFileInfo = Path.GetFileNameWithoutExtension(contractorFrom ?? string.Empty).Split('(', ')');
	        if (fileFileInfo.Length > 1)
	        {
		        contractorFrom = fileFileInfo[0];
		        contractorNetwork = fileFileInfo[1];
	        }

	        if (fileInfo.Length > 0)
	        {
				// Unknown prefixes stay None. The prefix is compared in lower case, so "REPL" and
				// "repl" both match.
				filePrefix = EFilePrefix.None;
				string pre = fileInfo[0].ToLower();
				if (pre.Equals("repl")) filePrefix = EFilePrefix.DataDoc;
				if (pre.Equals("dct")) filePrefix = EFilePrefix.DataDct;
				// This check must come after the plain "dct" check so that it can override it when
				// the receiver is "all", in any letter case.
				if (pre.Equals("dct") && contractorTo != null && contractorTo.ToLower().Equals("all")) filePrefix = EFilePrefix.DataDctForAll;
				if (pre.Equals("resp")) filePrefix = EFilePrefix.ResponseDoc;
				if (pre.Equals("respdct")) filePrefix = EFilePrefix.ResponseDct;
				if (pre.Equals("rests")) filePrefix = EFilePrefix.Rest;
			}
		}

        private readonly EFilePrefix filePrefix;
        private readonly string contractorFrom;
        private readonly string contractorNetwork;
        private readonly string contractorTo;
        private readonly int sessionNum;
		private readonly string fileName;

        public string ContractorFrom
        {
            get { return contractorFrom; }
        }
        public string ContractorTo
        {
            get { return contractorTo; }
        }
        public string ContractorNetwork
        {
            get { return contractorNetwork; }
        }
        public int SessionNum
        {
            get { return sessionNum; }
        }
        public string FileName
        {
            get { return fileName; }
        }
        public EFilePrefix FilePrefix
        {
            get { return filePrefix; }
        }

        /// <summary>
        /// The field is only assigned for the four data prefixes. For ResponseDoc, ResponseDct and
        /// None it keeps its default value, because filePrefix never changes.
        /// </summary>
        private EReplicationModel replModel;
        public EReplicationModel ReplModel
        {
            get
            {
                switch (FilePrefix)
                {
                    case EFilePrefix.DataDoc: replModel = EReplicationModel.DOC; break;
                    case EFilePrefix.DataDct: replModel = EReplicationModel.DCT; break;
                    case EFilePrefix.DataDctForAll: replModel = EReplicationModel.DCT_FOR_ALL; break;
                    case EFilePrefix.Rest: replModel = EReplicationModel.REST; break;
                }
                return replModel;
            }
        }

	}
}
