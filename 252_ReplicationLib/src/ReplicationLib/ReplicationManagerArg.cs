/*
 * Collects the options for one replication run through chainable setters, each returning the same
 * instance, and then resolves them into concrete lists for the caller. Actions, models,
 * storage-clearing kinds, session directions, close-session and transport flags are held in sets,
 * so repeated adds are ignored; partners are held as a list of upper-cased global codes. The
 * Expanded methods replace an All marker with every enum value, while the Total methods ignore the
 * selections and return everything. In the all-partners case the partner list comes from the
 * active, non-network replication configs, and the transport flags decide which transport steps
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ralraRex.Replication;

namespace ReplicationLib
{
    public class ReplicationManagerArg
    {
        /// <summary>
        /// Set by AddPartnersAll and never cleared; while true, ExpandedPartnerList queries the
        /// active configs again instead of using Partners.
        /// </summary>
        private bool IsAllPartners;

        /// <summary>
        /// Raw text last passed to AddPartners, kept as given, before splitting and upper-casing.
        /// </summary>
        public string GlobalCodes { get; set; }
        public HashSet<EReplicationAction> ReplicationActions { get; set; }
        public HashSet<EReplicationModel> ReplicationModels { get; set; }
        public HashSet<EReplicationSessionDirection> ReplicationSessionDirections { get; set; }
        public HashSet<EReplicationClearLocalStorage> ReplicationClearLocalStorages { get; set; }
        public List<string> Partners { get; set; }
        public int IdTable { get; set; }
        public int OlderThenMonth { get; set; }
        public bool IsExecuteTransportAsynchronousWithCore { get; private set; }

        /// <summary>
        /// Initialized here and assigned fresh sets again in the constructor.
        /// </summary>
        public HashSet<EReplicationCloseSession> ReplicationCloseSession = new HashSet<EReplicationCloseSession>();
        public HashSet<EReplicationTransport> ReplicationTransport = new HashSet<EReplicationTransport>();

        /// <summary>
        /// Starts with every selection empty, so nothing is selected until the Add methods are
        /// called; OlderThenMonth defaults to 2 and IdTable to 0. The asynchronous-transport flag
        /// is read from Replication_BL once here and cannot change later because its setter is
        /// private.
        /// </summary>
        public ReplicationManagerArg()
        {
            ReplicationActions = new HashSet<EReplicationAction>();
            ReplicationModels = new HashSet<EReplicationModel>();
            ReplicationSessionDirections = new HashSet<EReplicationSessionDirection>();
            ReplicationClearLocalStorages = new HashSet<EReplicationClearLocalStorage>();
            ReplicationCloseSession = new HashSet<EReplicationCloseSession>();
            ReplicationTransport = new HashSet<EReplicationTransport>();
            Partners = new List<string>();
            IdTable = 0;
            OlderThenMonth = 2;
            IsExecuteTransportAsynchronousWithCore = Replication_BL.IsExecuteTransportAsynchronousWithCore();
        }

        /// <summary>
        /// The pairing is not kept: each set just gains one member, so later code sees the action
        /// and the model only as separate selections.
        /// </summary>
        public ReplicationManagerArg Add(EReplicationAction ra, EReplicationModel rm)
        {
            ReplicationActions.Add(ra);
            ReplicationModels.Add(rm);
            return this;
        }

        public ReplicationManagerArg AddAction(EReplicationAction ra)
        {
            // The enum's zero value acts as a request for the four actions ImportResp, Create,
            // Import and Export, each added through a recursive call.
            if (ra == default(EReplicationAction))
            {
                AddAction(EReplicationAction.ImportResp);
                AddAction(EReplicationAction.Create);
                AddAction(EReplicationAction.Import);
                AddAction(EReplicationAction.Export);
            }
            else
            {
                ReplicationActions.Add(ra);
            }
            return this;
        }

        public ReplicationManagerArg AddModel(EReplicationModel rm)
        {
            // The zero value of the model enum expands to DCT_FOR_ALL, DCT, DOC and REST, the same
            // way AddAction expands actions.
            if (rm == default(EReplicationModel))
            {
                AddModel(EReplicationModel.DCT_FOR_ALL);
                AddModel(EReplicationModel.DCT);
                AddModel(EReplicationModel.DOC);
                AddModel(EReplicationModel.REST);
            }
            else
            {
                ReplicationModels.Add(rm);
            }
            return this;
        }

        /// <summary>
        /// Selects both directions, the same as calling AddSessionDirection for Export and Import.
        /// </summary>
        public ReplicationManagerArg AddSessionDirectionAll()
        {
            ReplicationSessionDirections.Add(EReplicationSessionDirection.Export);
            ReplicationSessionDirections.Add(EReplicationSessionDirection.Import);
            return this;
        }

        public ReplicationManagerArg AddSessionDirection(EReplicationSessionDirection sd)
        {
            ReplicationSessionDirections.Add(sd);
            return this;
        }

        public ReplicationManagerArg AddClearLocalStorage(EReplicationClearLocalStorage rcls)
        {
            ReplicationClearLocalStorages.Add(rcls);
            return this;
        }

        public ReplicationManagerArg AddCloseSession(EReplicationCloseSession rcs)
        {
            ReplicationCloseSession.Add(rcs);
            return this;
        }

        public ReplicationManagerArg AddTransport(EReplicationTransport rt)
        {
            ReplicationTransport.Add(rt);
            return this;
        }

        /// <summary>
        /// Replaces, rather than extends, the partner list from a comma- or semicolon-separated
        /// string; null or empty input leaves Partners empty. IsAllPartners is not reset here, so
        /// after an earlier AddPartnersAll the expanded list still comes from the active configs.
        /// </summary>
        public ReplicationManagerArg AddPartners(string aGlobalCodes)
        {
            GlobalCodes = aGlobalCodes;
            Partners.Clear();

            if (string.IsNullOrEmpty(aGlobalCodes))
                return this;

            // Commas become semicolons so that one Split handles both separators; e.g.
            // "ab,cd;ab;;" gives "ab", "cd", "ab", "", "", and the loop below keeps "AB" and "CD".
            string[] codes = aGlobalCodes.Replace(',', ';').Split(';');

            // Empty pieces from doubled or trailing separators are dropped, and codes are
            // upper-cased before the duplicate check, so "ab" and "AB" count as one code;
            // surrounding spaces are not trimmed.
            foreach (string code in codes.Where(c => !string.IsNullOrEmpty(c)).Select(c => c.ToUpper()))
            {
                if (!Partners.Contains(code))
                    Partners.Add(code);
            }

            return this;
        }

        /// <summary>
        /// Sets the all-partners mode and fills Partners with a snapshot of the active, non-network
        /// global codes taken at this moment.
        /// </summary>
        public ReplicationManagerArg AddPartnersAll()
        {
            IsAllPartners = true;
            IEnumerable<string> codes = GetActivePartnerCodes();
            Partners.Clear();
            Partners.AddRange(codes);
            return this;
        }

        /// <summary>
        /// A null or empty code means every active partner; otherwise the string is parsed as in
        /// AddPartners.
        /// </summary>
        public ReplicationManagerArg AddPartnersAllOrSingle(string aGlobalCode)
        {
            if (string.IsNullOrEmpty(aGlobalCode))
                AddPartnersAll();
            else
                AddPartners(aGlobalCode);
            return this;
        }

        public ReplicationManagerArg AddIdTables(int aIdTable)
        {
            IdTable = aIdTable;
            return this;
        }

        public ReplicationManagerArg SetOlderThenMonth(int aOlderThenMonth)
        {
            OlderThenMonth = aOlderThenMonth;
            return this;
        }

        public List<EReplicationAction> ExpandedReplicationActionList()
        {
            List<EReplicationAction> result = new List<EReplicationAction>();
            // If the set holds All, the selection is widened to the list EnumUtils.EnumToList
            // returns; otherwise the set itself is used. Either way All is filtered out, so {All}
            // yields every other action, and {Import, All} gives the same result.
            IEnumerable<EReplicationAction> source = ReplicationActions.Contains(EReplicationAction.All)
                ? EnumUtils.EnumToList<EReplicationAction>()
                : (IEnumerable<EReplicationAction>)ReplicationActions;
            result.AddRange(source.Where(a => a != EReplicationAction.All));
            return result;
        }

        public List<EReplicationModel> ExpandedReplicationModelList()
        {
            List<EReplicationModel> result = new List<EReplicationModel>();
            // Same rule as for actions, with ALL as the marker.
            IEnumerable<EReplicationModel> source = ReplicationModels.Contains(EReplicationModel.ALL)
                ? EnumUtils.EnumToList<EReplicationModel>()
                : (IEnumerable<EReplicationModel>)ReplicationModels;
            result.AddRange(source.Where(a => a != EReplicationModel.ALL));
            return result;
        }

        public List<EReplicationSessionDirection> ExpandedReplicationSessionDirectionList()
        {
            List<EReplicationSessionDirection> result = new List<EReplicationSessionDirection>();
            // No marker is expanded for directions; the set is copied as is.
            result.AddRange(ReplicationSessionDirections);
            return result;
        }

        public List<EReplicationClearLocalStorage> ExpandedReplicationClearLocalStorageList()
        {
            List<EReplicationClearLocalStorage> result = new List<EReplicationClearLocalStorage>();
            // Same All expansion and filtering as for actions.
            IEnumerable<EReplicationClearLocalStorage> source = ReplicationClearLocalStorages.Contains(EReplicationClearLocalStorage.All)
                ? EnumUtils.EnumToList<EReplicationClearLocalStorage>()
                : (IEnumerable<EReplicationClearLocalStorage>)ReplicationClearLocalStorages;
            result.AddRange(source.Where(a => a != EReplicationClearLocalStorage.All));
            return result;
        }

        public List<string> ExpandedPartnerList()
        {
            List<string> result = new List<string>();
            // In all-partners mode the codes are fetched again, so partners activated after
            // AddPartnersAll are included; otherwise a copy of the parsed Partners list is
            // returned.
            if (IsAllPartners)
                result.AddRange(GetActivePartnerCodes());
            else
                result.AddRange(Partners);
            return result;
        }

        public List<EReplicationAction> TotalReplicationActionList()
        {
            List<EReplicationAction> result = new List<EReplicationAction>();
            // Returns every action except All, whatever was selected.
            result.AddRange(EnumUtils.EnumToList<EReplicationAction>().Where(a => a != EReplicationAction.All));
            return result;
        }

        public List<EReplicationModel> TotalReplicationModelList()
        {
            List<EReplicationModel> result = new List<EReplicationModel>();
            result.AddRange(EnumUtils.EnumToList<EReplicationModel>().Where(a => a != EReplicationModel.ALL));
            return result;
        }

        public List<EReplicationSessionDirection> TotalReplicationSessionDirectionList()
        {
            List<EReplicationSessionDirection> result = new List<EReplicationSessionDirection>();
            // Unlike the other Total methods, nothing is filtered out here.
            result.AddRange(EnumUtils.EnumToList<EReplicationSessionDirection>());
            return result;
        }

        public List<string> TotalPartnerList()
        {
            List<string> result = new List<string>();
            // Ignores both Partners and the all-partners flag.
            result.AddRange(GetActivePartnerCodes());
            return result;
        }

        public bool IsNeedRunImport
        {
            get
            {
                // Import transport runs unless either the global or the import-specific
                // suppression flag was added; an empty transport set means both import and export
                // run.
                return !ReplicationTransport.Contains(EReplicationTransport.NoRunTransportAny)
                    && !ReplicationTransport.Contains(EReplicationTransport.NoRunTransportImport);
            }
        }

        public bool IsNeedRunExport
        {
            get
            {
                return !ReplicationTransport.Contains(EReplicationTransport.NoRunTransportAny)
                    && !ReplicationTransport.Contains(EReplicationTransport.NoRunTransportExport);
            }
        }

        public bool IsNeedRunDelete
        {
            // Delete follows the export switch, so NoRunTransportExport also suppresses delete.
            get { return IsNeedRunExport; }
        }

        private static IEnumerable<string> GetActivePartnerCodes()
        {
            var configs = ReplicationManager.GetReplicationConfig();
            // Keeps configs that are active and are not replication networks, and returns their
            // GLOBAL_CODE values; the query is deferred and runs only when the caller enumerates
            // it.
            return configs.Where(a => a.IS_ACTIVE && !a.IsReplicationNetwork).Select(a => a.GLOBAL_CODE);
        }
    }
}
