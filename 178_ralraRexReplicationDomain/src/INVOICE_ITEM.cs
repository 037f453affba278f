/*
 * Holds one replicated invoice line as flat typed properties that ObjectXmlSerializer.FromXml
 * fills by reflection. For each property it finds the child element named in XmlProperty, which
 * here always matches the property name, converts the element's text according to the property
 * type and assigns the result. An absent element leaves the property at its initial value, so
 * nullable fields stay null and non-nullable ones keep their type's default.
 */
using ralraRex.Replication.Domain.MetaData;
using System;

namespace ralraRex.Replication.Domain
{
    public class INVOICE_ITEM: IBaseRepl2Entity
    {
        /// <summary>
        /// The property is not nullable, so it stays Guid.Empty when its element is absent.
        /// </summary>
        [XmlProperty(Name = "ID_INVOICE_ITEM_GLOBAL")]
        public Guid ID_INVOICE_ITEM_GLOBAL { get; set; }

        [XmlProperty(Name = "ID_INVOICE_GLOBAL")]
        public Guid ID_INVOICE_GLOBAL { get; set; }

        [XmlProperty(Name = "ID_GOODS_GLOBAL")]
        public Guid ID_GOODS_GLOBAL { get; set; }

        /// <summary>
        /// Strings take the element's InnerText unchanged. An absent element gives null, an empty
        /// one gives an empty string, and the text of any nested elements is joined in.
        /// </summary>
        [XmlProperty(Name = "BAR_CODE")]
        public String BAR_CODE { get; set; }

        [XmlProperty(Name = "ID_SCALING_RATIO_GLOBAL")]
        public Guid ID_SCALING_RATIO_GLOBAL { get; set; }

        /// <summary>
        /// QUANTITY is a non-nullable decimal, so a missing element reads as 0 and cannot be told
        /// apart from an explicit zero. The nullable quantities below, such as BREAKAGE_QTY, stay
        /// null instead.
        /// </summary>
        [XmlProperty(Name = "QUANTITY")]
        public Decimal QUANTITY { get; set; }

        /// <summary>
        /// Nullable types are unwrapped before conversion, so Guid? is parsed exactly like Guid
        /// when the element exists.
        /// </summary>
        [XmlProperty(Name = "ID_SERIES_GLOBAL")]
        public Guid? ID_SERIES_GLOBAL { get; set; }

        [XmlProperty(Name = "PRODUCER_PRICE")]
        public Decimal? PRODUCER_PRICE { get; set; }

        [XmlProperty(Name = "SUPPLIER_VAT_PER_UNIT")]
        public Decimal? SUPPLIER_VAT_PER_UNIT { get; set; }

        [XmlProperty(Name = "SUPPLIER_VAT")]
        public Decimal? SUPPLIER_VAT { get; set; }

        [XmlProperty(Name = "SUPPLIER_ADPRICE")]
        public Decimal? SUPPLIER_ADPRICE { get; set; }

        /// <summary>
        /// Unlike its nullable neighbours, SUPPLIER_PRICE defaults to 0 when its element is
        /// missing.
        /// </summary>
        [XmlProperty(Name = "SUPPLIER_PRICE")]
        public Decimal SUPPLIER_PRICE { get; set; }

        [XmlProperty(Name = "SUPPLIER_PRICE_VAT")]
        public Decimal? SUPPLIER_PRICE_VAT { get; set; }

        [XmlProperty(Name = "SUPPLIER_VAT_SUM")]
        public Decimal? SUPPLIER_VAT_SUM { get; set; }

        [XmlProperty(Name = "SUPPLIER_SUM")]
        public Decimal? SUPPLIER_SUM { get; set; }

        [XmlProperty(Name = "SUPPLIER_SUM_VAT")]
        public Decimal? SUPPLIER_SUM_VAT { get; set; }

        [XmlProperty(Name = "RETAIL_VAT")]
        public Decimal? RETAIL_VAT { get; set; }

        [XmlProperty(Name = "RETAIL_ADPRICE")]
        public Decimal? RETAIL_ADPRICE { get; set; }

        [XmlProperty(Name = "RETAIL_PRICE")]
        public Decimal? RETAIL_PRICE { get; set; }

        [XmlProperty(Name = "RETAIL_PRICE_VAT")]
        public Decimal? RETAIL_PRICE_VAT { get; set; }

        [XmlProperty(Name = "RETAIL_VAT_SUM")]
        public Decimal? RETAIL_VAT_SUM { get; set; }

        [XmlProperty(Name = "RETAIL_SUM")]
        public Decimal? RETAIL_SUM { get; set; }

        [XmlProperty(Name = "RETAIL_SUM_VAT")]
        public Decimal? RETAIL_SUM_VAT { get; set; }

        [XmlProperty(Name = "GTD_NUMBER")]
        public String GTD_NUMBER { get; set; }

        [XmlProperty(Name = "ID_REG_CERT_GLOBAL")]
        public Guid? ID_REG_CERT_GLOBAL { get; set; }

        [XmlProperty(Name = "RETAIL_ADPRICE_PER_UNIT")]
        public Decimal? RETAIL_ADPRICE_PER_UNIT { get; set; }

        [XmlProperty(Name = "VAT")]
        public Decimal VAT { get; set; }

        [XmlProperty(Name = "INTERNAL_BARCODE")]
        public String INTERNAL_BARCODE { get; set; }

        [XmlProperty(Name = "BOX")]
        public String BOX { get; set; }

        [XmlProperty(Name = "FACT_ADPRICE")]
        public Decimal? FACT_ADPRICE { get; set; }

        [XmlProperty(Name = "BREAKAGE_QTY")]
        public Decimal? BREAKAGE_QTY { get; set; }

        [XmlProperty(Name = "WASTE_QTY")]
        public Decimal? WASTE_QTY { get; set; }

        [XmlProperty(Name = "SHORTFALL_QTY")]
        public Decimal? SHORTFALL_QTY { get; set; }

        [XmlProperty(Name = "ID_CONTRACTS_GOODS_GLOBAL")]
        public Guid? ID_CONTRACTS_GOODS_GLOBAL { get; set; }

        [XmlProperty(Name = "OTHER_QTY")]
        public Decimal? OTHER_QTY { get; set; }

        [XmlProperty(Name = "CODE_SUP")]
        public String CODE_SUP { get; set; }

        [XmlProperty(Name = "REGISTER_PRICE")]
        public Decimal? REGISTER_PRICE { get; set; }

        [XmlProperty(Name = "ORDER_NUMBER")]
        public String ORDER_NUMBER { get; set; }

        [XmlProperty(Name = "COST")]
        public Decimal? COST { get; set; }

        /// <summary>
        /// DATEZ and PRODUCER_RELEASE_DATE are nullable. DATE_MODIFIED is not, and falls back to
        /// DateTime.MinValue when absent.
        /// </summary>
        [XmlProperty(Name = "DATEZ")]
        public DateTime? DATEZ { get; set; }

        /// <summary>
        /// IS_CONTROLLED is a plain bool, so an absent element gives false. IS_KIZ below is
        /// nullable and keeps null for a missing value.
        /// </summary>
        [XmlProperty(Name = "IS_CONTROLLED")]
        public Boolean IS_CONTROLLED { get; set; }

        [XmlProperty(Name = "DATE_MODIFIED")]
        public DateTime DATE_MODIFIED { get; set; }

        [XmlProperty(Name = "IS_KIZ")]
        public Boolean? IS_KIZ { get; set; }

        [XmlProperty(Name = "PRODUCER_RELEASE_DATE")]
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }
    }
}
