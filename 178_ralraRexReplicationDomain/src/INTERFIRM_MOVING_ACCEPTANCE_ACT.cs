/*
 * Holds the header of an acceptance act, tied to a movement by ID_INTERFIRM_MOVING_GLOBAL, as a
 * [Serializable] replication record.
 */
namespace ralraRex.Replication.Domain
{
    using System;

    [Serializable]
    public class INTERFIRM_MOVING_ACCEPTANCE_ACT : IBaseRepl2Entity
    {
        public Guid ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL { get; set; }
        public string MNEMOCODE { get; set; }
        public Guid ID_STORE_FROM_MAIN_GLOBAL { get; set; }
        public Guid ID_STORE_FROM_TRANSIT_GLOBAL { get; set; }
        /// <summary>
        /// Unlike in the movement header, both destination store ids here are non-nullable Guids,
        /// so they default to Guid.Empty when unset.
        /// </summary>
        public Guid ID_STORE_TO_MAIN_GLOBAL { get; set; }
        public Guid ID_STORE_TO_TRANSIT_GLOBAL { get; set; }
        public DateTime DATE { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public string DOCUMENT_STATE { get; set; }
        public string COMMENT { get; set; }
        public decimal SUM_SUPPLIER { get; set; }
        public decimal SVAT_SUPPLIER { get; set; }
        public decimal SUM_RETAIL { get; set; }
        public decimal SVAT_RETAIL { get; set; }
        public bool NEW_BARCODE { get; set; }
        public Guid ID_INTERFIRM_MOVING_GLOBAL { get; set; }
    }
}
