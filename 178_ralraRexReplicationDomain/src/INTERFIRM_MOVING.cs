/*
 * Carries the header of a stock movement as a [Serializable] replication record. It runs from
 * required main and transit source stores to optional destination stores, with supplier and retail
 * sums.
 */
namespace ralraRex.Replication.Domain
{
    using System;

    [Serializable]
    public class INTERFIRM_MOVING : IBaseRepl2Entity
    {
        public Guid ID_INTERFIRM_MOVING_GLOBAL { get; set; }
        public string MNEMOCODE { get; set; }
        public Guid ID_STORE_FROM_MAIN_GLOBAL { get; set; }
        public Guid ID_STORE_FROM_TRANSIT_GLOBAL { get; set; }
        public Guid? ID_STORE_TO_MAIN_GLOBAL { get; set; }
        public Guid? ID_STORE_TO_TRANSIT_GLOBAL { get; set; }
        public DateTime DATE { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public string DOCUMENT_STATE { get; set; }
        public string COMMENT { get; set; }
        /// <summary>
        /// Supplier and retail totals are held as pairs of sum and SVAT decimals. Nothing here
        /// computes them; they keep whatever values are assigned.
        /// </summary>
        public decimal SUM_SUPPLIER { get; set; }
        public decimal SVAT_SUPPLIER { get; set; }
        public decimal SUM_RETAIL { get; set; }
        public decimal SVAT_RETAIL { get; set; }
        public bool GOODS_SENT { get; set; }

        // Доверенность
        public string BASE_DOC_TEXT { get; set; }
        public long? AUTH_NUM { get; set; }
        public DateTime? AUTH_DATE { get; set; }
        public string AUTH_VALID_PERIOD { get; set; }

        /// <summary>
        /// An optional link. ID_BASE_DOC and BASE_DOC_TYPE below are likewise nullable and may be
        /// left unset.
        /// </summary>
        public Guid? ID_MOVEMENT_REQUEST_GLOBAL { get; set; }

        public Guid? ID_BASE_DOC { get; set; }
        public int? BASE_DOC_TYPE { get; set; }

        public Guid? ID_USER2 { get; set; }

        public Guid ID_CONTRACTOR_TO_GLOBAL { get; set; }
        public string BARCODE{ get; set; }
    }
}
