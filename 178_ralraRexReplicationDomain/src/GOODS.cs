/*
 * Holds one GOODS row as typed properties with no temp-table script of its own. Nullable
 * properties model columns that may be empty, while the plain Guid, bool and value-type ones
 * always carry a value.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы GOODS
    /// <para/>Доменного уровня
    /// </summary>
    public class GOODS : IBaseRepl2Entity
    {
        public Guid ID_GOODS_GLOBAL { get; set; }
        public string MNEMOCODE { get; set; }
        public string NAME { get; set; }
        /// <summary>
        /// Plain Guid, so an unset producer reads as Guid.Empty rather than null.
        /// </summary>
        public Guid ID_PRODUCER_GLOBAL { get; set; }
        public Guid? ID_SUBSTANCE_GLOBAL { get; set; }
        /// <summary>
        /// Nullable shorts, so each can be unset as well as zero or non-zero.
        /// </summary>
        public short? REQUIRIED { get; set; }
        public short? IMPORTANT { get; set; }
        public short? IN_DRUG { get; set; }
        public Guid? ID_GOODS_KIND_GLOBAL { get; set; }
        public long? COD_CODE { get; set; }
        public Guid? ID_FOLDER_GLOBAL { get; set; }
        /// <summary>
        /// Nullable long; an unset value stays null rather than zero.
        /// </summary>
        public long? FEDERAL_CODE { get; set; }
        public decimal? REGISTER_PRICE { get; set; }
        public DateTime? REGISTRATION_DATE { get; set; }
        public decimal? LGOTA { get; set; }
        public Guid? ID_UNIT_DEFAULT_GLOBAL { get; set; }
        public Guid? ID_TAX_TYPE_GLOBAL { get; set; }
        public int? DRUG_LIST_NUMBER { get; set; }
        public long? CODE_TRN { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public DateTime? DATE_INCLUDED { get; set; }
        public DateTime? DATE_EXCLUDED { get; set; }
        public string DESCRIPTION { get; set; }
        public Guid? ID_TRADE_NAME_GLOBAL { get; set; }
        public Guid? ID_CURE_FORM_GLOBAL { get; set; }
        public string DOSAGE { get; set; }
        public string CODE { get; set; }
        public decimal? QUANTITY_MIN { get; set; }
        public Guid? ID_NEW_GLOBAL { get; set; }
        public string MARGIN { get; set; }
        public int? N_FV { get; set; }
        public decimal? MAX_PRICE_SAL { get; set; }
        public int? PACK_QUANTITY { get; set; }
        public decimal? PACK_VOLUME { get; set; }
        public decimal? PACK_WEIGHT { get; set; }
        public bool? CALCULATE_ABC_VOLUME { get; set; }
        public bool? PLACEMENT_IN_SERIES { get; set; }
        public int? BONUS { get; set; }
        public bool? IMMUNOBIOLOGICAL { get; set; }
        /// <summary>
        /// The lower-case name is kept as written, and reflection-based code sees it exactly that
        /// way.
        /// </summary>
        public bool? is_weight { get; set; }
        public string BOX_PACKING_NUMBER { get; set; }
        public decimal? WEIGHT { get; set; }
        public decimal? HEIGHT { get; set; }
        public decimal? WIDTH { get; set; }
        public decimal? DEPTH { get; set; }
        public bool? IS_PRESCRIPTION { get; set; }
        public string NAME_SHORT { get; set; }
        public bool? IS_DIETARY_SUPPLEMENT { get; set; }
        public bool? IS_KIZ { get; set; }
        public string CONSUMER_CATEGORY { get; set; }
        public bool? IS_ALCOHOL_CONTENT { get; set; }
        /// <summary>
        /// Unlike most flags here, these two are plain bool, so a new object starts with both set
        /// to false.
        /// </summary>
        public bool IS_MOVEMENT_PROHIBIT { get; set; }
        public bool IS_REALIZATION_PROHIBIT { get; set; }
        public DateTime? MOVEMENT_PROHIBIT_DATE { get; set; }
        /// <summary>
        /// Plain string, so null stands for a missing GTIN.
        /// </summary>
        public string GTIN { get; set; } 
    }
}
