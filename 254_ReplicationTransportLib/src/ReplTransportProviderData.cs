/*
 * Works out which replication partners one transport run exchanges files with, and which codes it
 * uses for each. The constructor reads an optional list of partner codes and filters the active
 * partners from ReplicationConfigManager into a local-partner set and a network set. Each set is
 * then split by transport type into classic and Rabbit lists. From those lists the class builds
 * the import mnemocode list and the code lists for import and export. The construction order
 * matters because each step reads lists that the steps before it filled, and the later public
 * methods read those lists without rebuilding them.
 */
using ralraRex.MetaData.Client;
using ralraRex.Replication;
using ReplicationLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ReplicationTransportLib
{
    public class ReplTransportProviderData
    {
        #region private
        /// <summary>
        /// Holds the constructor argument; its GlobalCodes string is the only input read here, and
        /// a null argument is replaced by a default instance.
        /// </summary>
        private ReplTransportProviderDataArg mRtpda;
        #endregion

        #region public
        //Активные соседи, без Сети
        public List<ReplicationConfig> RcActivePartners { get { return ReplicationConfigManager.RcActivePartnerList.Where(c => (c.IS_ACTIVE == true) && (c.IS_REPLICATION_NETWORK == false)).ToList(); } set { } }
        //Активные соседи, только Сеть
        public List<ReplicationConfig> RcActivePartnersNetwork { get { return ReplicationConfigManager.RcListByClientMeInNetwork.Where(c => (c.IS_ACTIVE == true) && (c.IS_REPLICATION_NETWORK == true)).ToList(); } set { } }

        /// <summary>
        /// Takes the distinct GLOBAL_CODE values of the selected network partners, grouped by exact
        /// value, then upper-cased; it is empty until InitRcSelectedNetwork has run.
        /// </summary>
        public List<string> MeNetworkGlobalCodeList { get { return RcSelectedNetwork.GroupBy(c => c.GLOBAL_CODE).Select(g => g.Key.ToUpper()).ToList(); } set { } }

        /// <summary>
        /// These three paths are read from ReplicationConfigManager on every access and are not
        /// cached.
        /// </summary>
        public String LocalStoreRawDataPath { get { return ReplicationConfigManager.LocalStoreRawDataPath; } set { } }
        public String LocalStoreImportPath { get { return ReplicationConfigManager.LocalStoreImportPath; } set { } }
        public String LocalStoreExportPath { get { return ReplicationConfigManager.LocalStoreExportPath; } set { } }
        /// <summary>
        /// Compares codes exactly, without upper-casing, against the Center configuration's
        /// GLOBAL_CODE.
        /// </summary>
        public Boolean IsRcSelectedHasCenter { get { return RcSelected.Any(x => x.GLOBAL_CODE == ReplicationConfigManager.Center.GLOBAL_CODE); } private set { } }
        /// <summary>
        /// Compares only the counts: true whenever the selection kept every non-network active
        /// partner, including when both lists are empty.
        /// </summary>
        public Boolean IsRcSelectedHasAllActivePartners { get { return RcActivePartners.Count == RcSelected.Count; } private set { } }

        /// <summary>
        /// True when a GlobalCodes filter string was supplied, meaning the selection was narrowed
        /// rather than taking every active partner.
        /// </summary>
        public Boolean IsGlobalCodesUsed { get; private set; }

        public Boolean IsNeedCheckFileExistsOnGlobalStoreBeforeUpload { get; private set; }

        /// <summary>
        /// Every list below is replaced once during construction, and the public methods read them
        /// afterwards without recomputing.
        /// </summary>
        public List<ReplicationConfig> RcSelected = new List<ReplicationConfig>();
        public List<ReplicationConfig> RcSelectedNetwork = new List<ReplicationConfig>();

        public List<ReplicationConfig> RcByClassic = new List<ReplicationConfig>();
        /// <summary>
        /// Rabbit pairs are created with an empty mnemocode, so the Rabbit getters return them
        /// without any per-model mnemocode.
        /// </summary>
        public List<ReplPairGlobalCode8ApMnemoCode> RcByRabbit = new List<ReplPairGlobalCode8ApMnemoCode>();

        public List<ReplicationConfig> RcByClassicNetwork = new List<ReplicationConfig>();
        public List<ReplPairGlobalCode8ApMnemoCode> RcByRabbitNetwork = new List<ReplPairGlobalCode8ApMnemoCode>();

        /// <summary>
        /// Holds distinct, non-empty AP mnemocodes from the classic lists, plus Me.AP_REST when any
        /// selected partner imports rest.
        /// </summary>
        public List<String> ImportApMnemoCodeList = new List<string>();
        public List<String> ImportRestFromGlobalCodeList = new List<string>();
        public List<String> ImportFromGlobalCodeList = new List<string>();
        public List<String> ExportToGlobalCodeList = new List<string>();
        #endregion

        #region Конструктор
        /// <summary>
        /// The default argument is used, so the selection depends on whatever GlobalCodes it
        /// carries.
        /// </summary>
        public ReplTransportProviderData()
        {
            ReplLog.Trace(@"ReplTransportProviderData.ReplTransportProviderData()");
            mRtpda = new ReplTransportProviderDataArg();
            IsGlobalCodesUsed = !String.IsNullOrEmpty(mRtpda.GlobalCodes);
            IsNeedCheckFileExistsOnGlobalStoreBeforeUpload = false;
            InitPublicProperties();
        }

        public ReplTransportProviderData(ReplTransportProviderDataArg aRtpda)
        {
            ReplLog.Trace(@"ReplTransportProviderData.ReplTransportProviderData(ReplTransportProviderDataArg)");

            // Replacing null here lets every Init method read mRtpda.GlobalCodes without its own
            // null check.
            mRtpda = aRtpda == null ? new ReplTransportProviderDataArg() : aRtpda;
            IsGlobalCodesUsed = !String.IsNullOrEmpty(mRtpda.GlobalCodes);
            InitPublicProperties();
        }
        #endregion

        #region private methods
        /// <summary>
        /// The order is required: the two selections feed the transport splits, and
        /// InitImportApMnemoCodeList reads RcByClassic and RcByClassicNetwork, so moving it earlier
        /// would read the empty initial lists.
        /// </summary>
        private void InitPublicProperties()
        {
            InitRcSelected();
            InitRcSelectedNetwork();

            InitRcByClassic();
            InitRcByRabbit();

            InitRcByClassicNetwork();
            InitRcByRabbitNetwork();

            InitImportApMnemoCodeList();
            InitImportRestFromGlobalCodeList();
            InitImportFromGlobalCodeList();
            InitExportToGlobalCodeList();
        }

        /// <summary>
        /// Narrows the non-network active partners to the codes named in GlobalCodes, or keeps all
        /// of them when no codes are given.
        /// </summary>
        private void InitRcSelected()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitRcSelected()");
            List<ReplicationConfig> locRcSelected = new List<ReplicationConfig>();
            if (!String.IsNullOrEmpty(mRtpda.GlobalCodes))
            {
                var locGlobalCodeList = mRtpda.GlobalCodes;
                // Commas and semicolons both act as separators, so "ab,CD;" becomes "ab;CD;" and
                // splits into "ab", "CD" and an empty token.
                locGlobalCodeList = locGlobalCodeList.Replace(',', ';');
                String[] locSubStr = locGlobalCodeList.Split(';');
                // Drops the empty tokens left by repeated or trailing separators; the example
                // above keeps "ab" and "CD", which upper-case to "AB" and "CD".
                var locGlobalCodesFiltered = locSubStr.Where(c => !String.IsNullOrEmpty(c) && c.Length > 0);
                String[] locGlobalCodeListFiltered = locGlobalCodesFiltered.Select(c => c.ToUpper()).ToArray();
                // If GlobalCodes held only separators, such as ";;", nothing survives and the
                // selection stays empty rather than falling back to all partners. Matching
                // upper-cases both sides, so a partner coded "Ab" matches the token "ab".
                if (locGlobalCodeListFiltered.Count() > 0)
                    locRcSelected.AddRange(RcActivePartners.Where(c => c.IS_ACTIVE && locGlobalCodeListFiltered.Contains(c.GLOBAL_CODE.ToUpper())));
            }
            else
                locRcSelected.AddRange(RcActivePartners.Where(c => c.IS_ACTIVE));
            // The list is replaced rather than updated in place, so references taken from
            // RcSelected earlier keep the old contents.
            RcSelected = locRcSelected;
            ReplLog.Trace(String.Format(@"RcSelected.Count", RcSelected.Count));
        }

        /// <summary>
        /// Uses the same parsing as InitRcSelected, but draws from the network partner list, so a
        /// single GlobalCodes string filters both sets.
        /// </summary>
        private void InitRcSelectedNetwork()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitRcSelectedNetwork()");
            List<ReplicationConfig> locRcSelectedNetwork = new List<ReplicationConfig>();
            if (!String.IsNullOrEmpty(mRtpda.GlobalCodes))
            {
                var locGlobalCodeList = mRtpda.GlobalCodes;
                locGlobalCodeList = locGlobalCodeList.Replace(',', ';');
                String[] locSubStr = locGlobalCodeList.Split(';');
                var locGlobalCodesFiltered = locSubStr.Where(c => !String.IsNullOrEmpty(c) && c.Length > 0);
                String[] locGlobalCodeListFiltered = locGlobalCodesFiltered.Select(c => c.ToUpper()).ToArray();
                if (locGlobalCodeListFiltered.Count() > 0)
                    locRcSelectedNetwork.AddRange(RcActivePartnersNetwork.Where(c => c.IS_ACTIVE && locGlobalCodeListFiltered.Contains(c.GLOBAL_CODE.ToUpper())));
            }
            else
                locRcSelectedNetwork.AddRange(RcActivePartnersNetwork.Where(c => c.IS_ACTIVE));
            RcSelectedNetwork = locRcSelectedNetwork;
            ReplLog.Trace(String.Format(@"RcSelectedNetwork.Count", RcSelectedNetwork.Count));
        }

        /// <summary>
        /// Keeps the selected local partners that use classic transport.
        /// </summary>
        private void InitRcByClassic()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitRcByClassic()");
            List<ReplicationConfig> locRcByClassic = new List<ReplicationConfig>();
            locRcByClassic.AddRange(RcSelected.Where(c => c.TRANSPORT_TYPE == (int)ETransportType.Classic));
            // Me is appended only when at least one classic partner exists. It then appears in the
            // export pairs from GetGlobalCode8ApExportMnemoCodeByClassic, and its AP_IMPORT joins
            // ImportApMnemoCodeList.
            if (locRcByClassic.Count > 0)
            {
                ReplLog.Trace(@"Дополнение Списка всех активных участников обмена с классическим транспортом конфигурацией [Мы]");
                locRcByClassic.Add(ReplicationConfigManager.Me);
            }
            RcByClassic = locRcByClassic;
            ReplLog.Trace(String.Format(@"RcByClassic.Count", RcByClassic.Count));
        }

        private void InitRcByRabbit()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitRcByRabbit()");
            // Each Rabbit partner becomes a pair of its code and an empty mnemocode.
            var locRcByRabbit = RcSelected.Where(c => c.TRANSPORT_TYPE == (int)ETransportType.Rabbit).Select(c => new ReplPairGlobalCode8ApMnemoCode(c.GLOBAL_CODE, String.Empty)).ToList();
            RcByRabbit = locRcByRabbit;
            ReplLog.Trace(@"RcByRabbit.Count", RcByRabbit.Count);
        }

        //Network
        private void InitRcByClassicNetwork()
        {
            // Unlike the local classic list, this one never gets the Me entry appended.
            ReplLog.Trace(@"ReplTransportProviderData.InitRcByClassicNetwork()");
            List<ReplicationConfig> locRcByClassicNetwork = new List<ReplicationConfig>();
            locRcByClassicNetwork.AddRange(RcSelectedNetwork.Where(c => c.TRANSPORT_TYPE == (int)ETransportType.Classic));
            RcByClassicNetwork = locRcByClassicNetwork;
            ReplLog.Trace(String.Format(@"RcByClassicNetwork.Count", RcByClassicNetwork.Count));
        }

        private void InitRcByRabbitNetwork()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitRcByRabbitNetwork()");
            var locRcByRabbit = RcSelectedNetwork.Where(c => c.TRANSPORT_TYPE == (int)ETransportType.Rabbit).Select(c => new ReplPairGlobalCode8ApMnemoCode(c.GLOBAL_CODE, String.Empty)).ToList();
            RcByRabbitNetwork = locRcByRabbit;
            ReplLog.Trace(@"RcByRabbitNetwork.Count", RcByRabbitNetwork.Count);
        }


        /// <summary>
        /// Gathers the AP mnemocodes that the import side needs from both classic lists; Rabbit
        /// partners add none.
        /// </summary>
        private void InitImportApMnemoCodeList()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitApMnemoCodeList()");
            List<String> locApCodesF = new List<String>();
            locApCodesF.AddRange(RcByClassic.Where(rc => !String.IsNullOrEmpty(rc.AP_IMPORT)).Select(rc => rc.AP_IMPORT));
            locApCodesF.AddRange(RcByClassicNetwork.Where(rc => !String.IsNullOrEmpty(rc.AP_IMPORT)).Select(rc => rc.AP_IMPORT));
            // One IMPORT_REST flag in either selection adds Me.AP_REST once.
            if (RcSelected.Any(rc => rc.IMPORT_REST) || RcSelectedNetwork.Any(rc => rc.IMPORT_REST))
                locApCodesF.Add(ReplicationConfigManager.Me.AP_REST);
            // Removes empty codes and duplicates while keeping first-seen order, with exact
            // comparison. For example, "X", "X", "" plus a rest code "R" gives "X", "R".
            List<String> locReqApMnemoCodeList = locApCodesF.Where(gc => !String.IsNullOrEmpty(gc)).GroupBy(gc => gc).Select(g => g.Key).ToList();
            ImportApMnemoCodeList = locReqApMnemoCodeList;
            ReplLog.Trace(@"ImportApMnemoCodeList.Count", ImportApMnemoCodeList.Count);
        }

        private void InitImportRestFromGlobalCodeList()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitImportRestFromGlobalCodeList()");
            List<String> locFilterGlobalCodesF = new List<String>();
            // Only local selected partners with IMPORT_REST are listed here; network partners are
            // not.
            locFilterGlobalCodesF.AddRange(RcSelected.Where(rc => rc.IMPORT_REST).Select(rc => rc.GLOBAL_CODE.ToUpper()));
            ImportRestFromGlobalCodeList = locFilterGlobalCodesF;
            ReplLog.Trace(String.Format(@"ImportRestFromGlobalCodeList.Count", ImportRestFromGlobalCodeList.Count));
        }

        /// <summary>
        /// Holds the upper-cased codes of every selected local partner; network partners are left
        /// out.
        /// </summary>
        private void InitImportFromGlobalCodeList()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitFromGlobalCodeList()");
            List<String> locFilterGlobalCodesF = new List<String>();
            locFilterGlobalCodesF.AddRange(RcSelected.Select(c => c.GLOBAL_CODE.ToUpper()));
            ImportFromGlobalCodeList = locFilterGlobalCodesF;
            ReplLog.Trace(String.Format(@"FromGlobalCodeList.Count", ImportFromGlobalCodeList.Count));
        }

        /// <summary>
        /// Builds the same contents as ImportFromGlobalCodeList, taken from RcSelected.
        /// </summary>
        private void InitExportToGlobalCodeList()
        {
            ReplLog.Trace(@"ReplTransportProviderData.InitToGlobalCodeList()");
            List<String> locFilterGlobalCodesF = new List<String>();
            locFilterGlobalCodesF.AddRange(RcSelected.Select(c => c.GLOBAL_CODE.ToUpper()));
            ExportToGlobalCodeList = locFilterGlobalCodesF;
            ReplLog.Trace(String.Format(@"ToGlobalCodeList.Count", ExportToGlobalCodeList.Count));
        }

        /// <summary>
        /// Strips any directory from aFileName and looks for it under
        /// &lt;root&gt;/&lt;aGlobalCode&gt;/ in the raw-data store first, then in the import store.
        /// A missing root directory simply skips that store.
        /// </summary>
        public Boolean ExistsFileOnRawDataOrImport(String aGlobalCode, string aFileName)
        {
            String locFileName = Path.GetFileName(aFileName);
            if (Directory.Exists(LocalStoreRawDataPath) && File.Exists(Path.Combine(LocalStoreRawDataPath, aGlobalCode, locFileName)))
                return true;
            if (Directory.Exists(LocalStoreImportPath) && File.Exists(Path.Combine(LocalStoreImportPath, aGlobalCode, locFileName)))
                return true;
            return false;
        }

        #endregion

        #region ApMnemoCode
        /// <summary>
        /// Picks the import mnemocode for one partner. Network partners always use their own
        /// AP_IMPORT, and for other partners the replication model decides.
        /// </summary>
        public String GetApImportMnemocode(EReplicationModel aReplModel, ReplicationConfig aReplConfig)
        {
            String locApCode = aReplConfig.AP_IMPORT;
            if (aReplConfig.IS_REPLICATION_NETWORK == true)
            {
                locApCode = aReplConfig.AP_IMPORT;
            }
            else
                switch (aReplModel)
                {
                    // In the Center model, each partner keeps its own AP_IMPORT.
                    case ralraRex.Replication.EReplicationModel.Center:
                        {
                            locApCode = aReplConfig.AP_IMPORT;
                            break;
                        }
                    // In both autonomous models without rest, every partner is mapped to Me's
                    // AP_IMPORT instead of its own.
                    case ralraRex.Replication.EReplicationModel.AutonomousWithoutRest:
                    case ralraRex.Replication.EReplicationModel.Autonomous:
                        {
                            locApCode = ReplicationConfigManager.Me.AP_IMPORT;
                            break;
                        }
                    // With rest, the rest code of Me replaces the import code.
                    case ralraRex.Replication.EReplicationModel.AutonomousWithRest:
                        {
                            locApCode = ReplicationConfigManager.Me.AP_REST;
                            break;
                        }
                }
            // A model value not matched by any case returns the partner's own AP_IMPORT, set at
            // the start.
            return locApCode;
        }

        /// <summary>
        /// Mirrors GetApImportMnemocode with AP_EXPORT: Center and network partners keep their own
        /// code, the autonomous models use Me.AP_EXPORT, and AutonomousWithRest uses Me.AP_REST.
        /// </summary>
        public String GetApExportMnemocode(EReplicationModel aReplModel, ReplicationConfig aReplConfig)
        {
            String locApCode = aReplConfig.AP_EXPORT;
            if (aReplConfig.IS_REPLICATION_NETWORK == true)
            {
                locApCode = aReplConfig.AP_EXPORT;
            }
            else
                switch (aReplModel)
                {
                    case ralraRex.Replication.EReplicationModel.Center:
                        {
                            locApCode = aReplConfig.AP_EXPORT;
                            break;
                        }
                    case ralraRex.Replication.EReplicationModel.AutonomousWithoutRest:
                    case ralraRex.Replication.EReplicationModel.Autonomous:
                        {
                            locApCode = ReplicationConfigManager.Me.AP_EXPORT;
                            break;
                        }
                    case ralraRex.Replication.EReplicationModel.AutonomousWithRest:
                        {
                            locApCode = ReplicationConfigManager.Me.AP_REST;
                            break;
                        }
                }
            return locApCode;
        }


        /// <summary>
        /// Pairs each classic entry, Me included when it was appended, with the export mnemocode
        /// for the given model; a new list is built on every call.
        /// </summary>
        public List<ReplPairGlobalCode8ApMnemoCode> GetGlobalCode8ApExportMnemoCodeByClassic(EReplicationModel aReplModel)
        {
            List<ReplPairGlobalCode8ApMnemoCode> locRcByClassicResult = RcByClassic.Select(c => new ReplPairGlobalCode8ApMnemoCode(c.GLOBAL_CODE, GetApExportMnemocode(aReplModel, c))).ToList(); //Выделен к отдельному методу из-за Сети
            ReplLog.Trace(@"rcByClassicResult: {0}", locRcByClassicResult.Count);
            return locRcByClassicResult;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes a caller makes show up in
        /// RcByRabbit.
        /// </summary>
        public List<ReplPairGlobalCode8ApMnemoCode> GetGlobalCode8ApMnemoCodeByRabbit(EReplicationModel aReplModel)
        {
            ReplLog.Trace(@"RcByRabbit: {0}", RcByRabbit.Count);
            return RcByRabbit;
        }

        /// <summary>
        /// Works like the classic method but over the network classic list, where
        /// GetApExportMnemocode always returns each partner's own AP_EXPORT.
        /// </summary>
        public List<ReplPairGlobalCode8ApMnemoCode> GetGlobalCode8ApExportMnemoCodeByClassicNetwork(EReplicationModel aReplModel)
        {
            List<ReplPairGlobalCode8ApMnemoCode> locRcByClassicNetworkResult = RcByClassicNetwork.Select(c => new ReplPairGlobalCode8ApMnemoCode(c.GLOBAL_CODE, GetApExportMnemocode(aReplModel, c))).ToList(); //Выделен к отдельному методу из-за Сети
            ReplLog.Trace(@"rcByClassicNetworkResult: {0}", locRcByClassicNetworkResult.Count);
            return locRcByClassicNetworkResult;
        }

        public List<ReplPairGlobalCode8ApMnemoCode> GetGlobalCode8ApMnemoCodeByRabbitNetwork(EReplicationModel aReplModel)
        {
            //Сеть не требует расчета eApMnemoCode из-за отсутсвия замещенного AP_IMPORT как при классике например EReplicationModel.AutonomousWithoutRest
            ReplLog.Trace(@"RcByRabbitNetwork: {0}", RcByRabbitNetwork.Count);
            // The stored list is returned as is, with its empty mnemocodes and without copying.
            return RcByRabbitNetwork;
        }
        #endregion
    }
}
