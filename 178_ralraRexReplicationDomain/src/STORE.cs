/*
 * Holds one STORE row as typed properties with no temp-table script. Plain Boolean, Int32 and Guid
 * members always have a value, starting at false, 0 or Guid.Empty, while the nullable ones may be
 * left unset.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class STORE : IBaseRepl2Entity
    {
        public string NAME { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public string MNEMOCODE { get; set; }
        /// <summary>
        /// Not nullable, so a new STORE reads as not accountable until it is set.
        /// </summary>
        public Boolean IS_ACCOUNTABLE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public Guid? ID_PRICING_PRICING_MODEL_GLOBAL { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public long? MNEMOCODE_ESFI { get; set; }
        public Guid ID_STORE_GLOBAL { get; set; }
        public Guid? ID_STORE_TYPE_GLOBAL { get; set; }
        public Guid? INVENTORY_CUSTODIAN { get; set; }
        public Boolean? IS_DEFAULT { get; set; }
        public Boolean ACCOUNTING_INTERNAL_BARCODE { get; set; }
        public Boolean IS_INTERNAL_BARCODE { get; set; }
        public Int32 PRIORITY_DISTRIBUTION { get; set; }
        public Guid? ID_PRICING_MODEL_OPT_PRICE_GLOBAL { get; set; }
        public Guid? ID_PRICING_MODEL_ISG_GLOBAL { get; set; }
        public Boolean IS_WHOLESALE_ACCOUNTING { get; set; }
        public Boolean IS_REFERENCE_PRICES { get; set; }
        public Guid? ID_REPLICATION_NETWORK { get; set; }
        /// <summary>
        /// A plain int, so an unset value reads as 0.
        /// </summary>
        public Int32 SNO { get; set; }
        public Guid? ID_EXTERNAL_CONTRACTOR_GLOBAL { get; set; }
        public Int32 EDM_SENDING_TYPE { get; set; }
        public Boolean IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS { get; set; }
    }
}
