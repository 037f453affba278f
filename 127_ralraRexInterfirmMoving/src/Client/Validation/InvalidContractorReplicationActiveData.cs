/*
 * Loads, for an interfirm movement, the contractors that own its sending and receiving main
 * stores, together with their replication configs. The replication error and warning classes read
 * this data.
 */
using ralraRex.CommonEx.ReplicationConfig;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidContractorReplicationActiveData
    {
        public REPLICATION_CONFIG ReplConfigFrom { get; set; }
        public REPLICATION_CONFIG ReplConfigTo { get; set; }
        public CONTRACTOR ContractorFrom { get; set; }
        public CONTRACTOR ContractorTo { get; set; }

        /// <summary>
        /// Each lookup runs only if the previous one found something. A missing store leaves its
        /// contractor null, and a missing contractor leaves its config null. After construction, a
        /// non-null config therefore always comes with a non-null contractor.
        /// </summary>
        public InvalidContractorReplicationActiveData(INTERFIRM_MOVING obj)
        {
            CONTRACTOR_BL contractorBl = new CONTRACTOR_BL();
            REPLICATION_CONFIG_BL replicationConfigBl = new REPLICATION_CONFIG_BL();
            STORE_BL storeBl = new STORE_BL();

            STORE Mstore = storeBl.Load(obj.ID_STORE_FROM_MAIN) as STORE;
            if (Mstore != null)
                ContractorFrom = contractorBl.Load(Mstore.ID_CONTRACTOR) as CONTRACTOR;

            Mstore = storeBl.Load(obj.ID_STORE_TO_MAIN) as STORE;
            if (Mstore != null)
                ContractorTo = contractorBl.Load(Mstore.ID_CONTRACTOR) as CONTRACTOR;

            // Configs are looked up by the contractor's global id, not by the local ID_CONTRACTOR.
            if (ContractorFrom != null)
                ReplConfigFrom = replicationConfigBl.GetByContractorIdClobal(ContractorFrom.ID_CONTRACTOR_GLOBAL);
            if (ContractorTo != null)
                ReplConfigTo = replicationConfigBl.GetByContractorIdClobal(ContractorTo.ID_CONTRACTOR_GLOBAL);
        }
    }
}
