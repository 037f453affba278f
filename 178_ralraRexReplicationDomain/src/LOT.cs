/*
 * Holds one replicated lot record as flat typed properties, filled by ObjectXmlSerializer.FromXml
 * from the child elements named by the XmlProperty attributes. Guid keys such as ID_STORE_GLOBAL
 * and ID_GOODS_GLOBAL sit beside integer, string, date and flag fields, and each is converted
 * according to its property type. Missing elements leave properties at their initial values, so a
 * nullable field stays null and a non-nullable one keeps its type's default.
 */
using ralraRex.Replication.Domain.MetaData;
using System;

namespace ralraRex.Replication.Domain
{
    public class LOT: IBaseRepl2Entity
    {
        [XmlProperty(Name = "ID_LOT_GLOBAL")]
        public Guid ID_LOT_GLOBAL { get; set; }

        /// <summary>
        /// ID_PARENT is nullable, so a lot with no such element keeps null rather than Guid.Empty.
        /// ID_STORE_GLOBAL and the other plain Guid keys fall back to Guid.Empty.
        /// </summary>
        [XmlProperty(Name = "ID_PARENT")]
        public Guid? ID_PARENT { get; set; }

        [XmlProperty(Name = "ID_STORE_GLOBAL")]
        public Guid ID_STORE_GLOBAL { get; set; }

        [XmlProperty(Name = "ID_GOODS_GLOBAL")]
        public Guid ID_GOODS_GLOBAL { get; set; }

        [XmlProperty(Name = "ID_SUPPLIER_GLOBAL")]
        public Guid ID_SUPPLIER_GLOBAL { get; set; }

        [XmlProperty(Name = "ID_SERIES_GLOBAL")]
        public Guid? ID_SERIES_GLOBAL { get; set; }

        [XmlProperty(Name = "ID_SCALING_RATIO_GLOBAL")]
        public Guid ID_SCALING_RATIO_GLOBAL { get; set; }

        /// <summary>
        /// VAT_PROD, VAT_SUP and VAT_SAL are Int32 and go through Utils.GetInt, unlike VAT further
        /// down, which is a Double.
        /// </summary>
        [XmlProperty(Name = "VAT_PROD")]
        public Int32 VAT_PROD { get; set; }

        [XmlProperty(Name = "PRICE_PROD")]
        public Double PRICE_PROD { get; set; }

        [XmlProperty(Name = "PVAT_PROD")]
        public Double PVAT_PROD { get; set; }

        [XmlProperty(Name = "VAT_SUP")]
        public Int32 VAT_SUP { get; set; }

        [XmlProperty(Name = "PRICE_SUP")]
        public Double PRICE_SUP { get; set; }

        [XmlProperty(Name = "PVAT_SUP")]
        public Double PVAT_SUP { get; set; }

        [XmlProperty(Name = "VAT_SAL")]
        public Int32 VAT_SAL { get; set; }

        [XmlProperty(Name = "PRICE_SAL")]
        public Double PRICE_SAL { get; set; }

        [XmlProperty(Name = "PVAT_SAL")]
        public Double PVAT_SAL { get; set; }

        [XmlProperty(Name = "INTERNAL_BARCODE")]
        public String INTERNAL_BARCODE { get; set; }

        /// <summary>
        /// LOT_NAME, like every string here, is the raw InnerText of its element, with no trimming
        /// or conversion.
        /// </summary>
        [XmlProperty(Name = "LOT_NAME")]
        public String LOT_NAME { get; set; }

        /// <summary>
        /// ID_TABLE is an Int64 read through Utils.GetLong, as is ROW_TS further down. Either keeps
        /// 0 when its element is missing.
        /// </summary>
        [XmlProperty(Name = "ID_TABLE")]
        public Int64 ID_TABLE { get; set; }

        /// <summary>
        /// ID_DOCUMENT and ID_DOCUMENT_ITEM are non-nullable, so a lot without them carries
        /// Guid.Empty. ID_DOCUMENT_ITEM_ADD near the end is nullable.
        /// </summary>
        [XmlProperty(Name = "ID_DOCUMENT")]
        public Guid ID_DOCUMENT { get; set; }

        [XmlProperty(Name = "ID_DOCUMENT_ITEM")]
        public Guid ID_DOCUMENT_ITEM { get; set; }

        [XmlProperty(Name = "INVOICE_SOURCE")]
        public String INVOICE_SOURCE { get; set; }

        [XmlProperty(Name = "ID_REG_CERT_GLOBAL")]
        public Guid? ID_REG_CERT_GLOBAL { get; set; }

        [XmlProperty(Name = "ADPRICE_SAL")]
        public Double? ADPRICE_SAL { get; set; }

        [XmlProperty(Name = "ADPRICE_SUP")]
        public Double? ADPRICE_SUP { get; set; }

        [XmlProperty(Name = "ID_CONTRACTS_GLOBAL")]
        public Guid? ID_CONTRACTS_GLOBAL { get; set; }

        [XmlProperty(Name = "DOC_NUM")]
        public String DOC_NUM { get; set; }

        [XmlProperty(Name = "DOC_DATE")]
        public DateTime? DOC_DATE { get; set; }

        [XmlProperty(Name = "INCOMING_NUM")]
        public String INCOMING_NUM { get; set; }

        [XmlProperty(Name = "INCOMING_DATE")]
        public DateTime? INCOMING_DATE { get; set; }

        [XmlProperty(Name = "INCOMING_BILL_NUM")]
        public String INCOMING_BILL_NUM { get; set; }

        [XmlProperty(Name = "INCOMING_BILL_DATE")]
        public DateTime? INCOMING_BILL_DATE { get; set; }

        [XmlProperty(Name = "INVOICE_NUM")]
        public String INVOICE_NUM { get; set; }

        [XmlProperty(Name = "INVOICE_DATE")]
        public DateTime? INVOICE_DATE { get; set; }

        [XmlProperty(Name = "VAT")]
        public Double VAT { get; set; }

        [XmlProperty(Name = "GTD_NUMBER")]
        public String GTD_NUMBER { get; set; }

        [XmlProperty(Name = "BOX")]
        public String BOX { get; set; }

        [XmlProperty(Name = "ID_STORE_TRANSIT_GLOBAL")]
        public Guid? ID_STORE_TRANSIT_GLOBAL { get; set; }

        [XmlProperty(Name = "REGISTER_PRICE")]
        public Double? REGISTER_PRICE { get; set; }

        [XmlProperty(Name = "ID_GOS_CONTRACT_GOODS")]
        public Guid? ID_GOS_CONTRACT_GOODS { get; set; }

        /// <summary>
        /// OFF_BALANCE is a nullable bool with three states: true, false, or null when the element
        /// is absent.
        /// </summary>
        [XmlProperty(Name = "OFF_BALANCE")]
        public Boolean? OFF_BALANCE { get; set; }

        [XmlProperty(Name = "ROBOT_BATCHNUMBER")]
        public String ROBOT_BATCHNUMBER { get; set; }

        [XmlProperty(Name = "ORDER_NUMBER")]
        public String ORDER_NUMBER { get; set; }

        /// <summary>
        /// The element names isg and prev_isg are lowercase, and XPath name matching is
        /// case-sensitive, so an element spelled ISG is not picked up.
        /// </summary>
        [XmlProperty(Name = "isg")]
        public Double? isg { get; set; }

        [XmlProperty(Name = "prev_isg")]
        public Double? prev_isg { get; set; }

        [XmlProperty(Name = "COST")]
        public Double? COST { get; set; }

        [XmlProperty(Name = "SERIES_MODIFIED")]
        public DateTime? SERIES_MODIFIED { get; set; }

        [XmlProperty(Name = "PROTECT_CODE")]
        public String PROTECT_CODE { get; set; }

        /// <summary>
        /// IS_PERSONAL_ORDER is a plain bool, so an absent element reads as false.
        /// </summary>
        [XmlProperty(Name = "IS_PERSONAL_ORDER")]
        public Boolean IS_PERSONAL_ORDER { get; set; }

        [XmlProperty(Name = "DATEZ")]
        public DateTime? DATEZ { get; set; }

        /// <summary>
        /// DATE_MODIFIED is nullable here, so its absence stays null. The non-nullable
        /// DATE_MODIFIED on INVOICE_ITEM falls back to DateTime.MinValue instead.
        /// </summary>
        [XmlProperty(Name = "DATE_MODIFIED")]
        public DateTime? DATE_MODIFIED { get; set; }

        [XmlProperty(Name = "ROW_TS")]
        public Int64 ROW_TS { get; set; }

        [XmlProperty(Name = "PRODUCER_RELEASE_DATE")]
        public DateTime? PRODUCER_RELEASE_DATE { get; set; }

        [XmlProperty(Name = "ID_DOCUMENT_ITEM_ADD")]
        public Guid? ID_DOCUMENT_ITEM_ADD { get; set; }

        [XmlProperty(Name = "GTIN_OSU")]
        public String GTIN_OSU { get; set; }
    }
}
