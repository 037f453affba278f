/*
 * Holds one replicated movement entry, keyed by ID_LOT_MOVEMENT_GLOBAL and carrying ID_LOT_GLOBAL,
 * with operation codes, quantities and sums filled from XML by ObjectXmlSerializer.FromXml.
 */
using ralraRex.Replication.Domain.MetaData;
using System;

namespace ralraRex.Replication.Domain
{
    public class LOT_MOVEMENT: IBaseRepl2Entity
    {
        [XmlProperty(Name = "ID_LOT_GLOBAL")]
        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>
        /// DATE_OP is non-nullable and becomes DateTime.MinValue if its element is missing.
        /// DATE_MODIFIED at the end stays null instead.
        /// </summary>
        [XmlProperty(Name = "DATE_OP")]
        public DateTime DATE_OP { get; set; }

        /// <summary>
        /// CODE_OP and OP are separate elements, each read as raw InnerText.
        /// </summary>
        [XmlProperty(Name = "CODE_OP")]
        public String CODE_OP { get; set; }

        /// <summary>
        /// The three quantities are nullable decimals, so an absent element stays null and stays
        /// distinct from an explicit zero.
        /// </summary>
        [XmlProperty(Name = "QUANTITY_ADD")]
        public Decimal? QUANTITY_ADD { get; set; }

        [XmlProperty(Name = "QUANTITY_SUB")]
        public Decimal? QUANTITY_SUB { get; set; }

        [XmlProperty(Name = "QUANTITY_RES")]
        public Decimal? QUANTITY_RES { get; set; }

        [XmlProperty(Name = "SVAT_SUP")]
        public Double SVAT_SUP { get; set; }

        [XmlProperty(Name = "SUM_SUP")]
        public Double SUM_SUP { get; set; }

        [XmlProperty(Name = "DISCOUNT_ACC")]
        public Double DISCOUNT_ACC { get; set; }

        [XmlProperty(Name = "SVAT_ACC")]
        public Double SVAT_ACC { get; set; }

        [XmlProperty(Name = "SUM_ACC")]
        public Double SUM_ACC { get; set; }

        [XmlProperty(Name = "ID_TABLE")]
        public Int64 ID_TABLE { get; set; }

        [XmlProperty(Name = "ID_DOCUMENT")]
        public Guid ID_DOCUMENT { get; set; }

        [XmlProperty(Name = "ID_DOCUMENT_ITEM")]
        public Guid ID_DOCUMENT_ITEM { get; set; }

        [XmlProperty(Name = "OP")]
        public String OP { get; set; }

        [XmlProperty(Name = "ID_LOT_MOVEMENT_GLOBAL")]
        public Guid ID_LOT_MOVEMENT_GLOBAL { get; set; }

        [XmlProperty(Name = "DATE_MODIFIED")]
        public DateTime? DATE_MODIFIED { get; set; }

    }
}
