/*
 * Order-import setting handled as a business object. The constructor sets the three return options
 * to their description defaults, so a new instance already holds valid values. ToXml writes each
 * field as a child node of the given root in declaration order. Zero ids, an empty supplier Guid
 * and an empty store list are omitted, and the enum options are written as description codes.
 * RowId is the numeric id, RowText is the import key, and RowGuid is always empty.
 */
using System;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceList.Client;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    /// <summary>
    /// Настройка импорта заказов (строка USP_CONFIGURATION_IMPORT_LOAD, сохраняется через
    /// USP_CONFIGURATION_IMPORT_SAVE).
    /// </summary>
    public class CONFIGURATION_IMPORT : IBusinessObject
    {
        public CONFIGURATION_IMPORT()
        {
            RETURN_IMPORT_FORMAT = ImportFormatDescription.Default;
            RETURN_CHOICE_LOT = ChoiceLotDescription.Default;
            RETURN_PRICE_SALE = PriceSaleDescription.Default;
        }

        /// <summary>
        /// ToXml treats zero as "no id" and omits the node.
        /// </summary>
        public long ID_CONFIGURATION_IMPORT { get; set; }
        public string AP_IMPORT { get; set; }
        public string AP_ARCHIVE { get; set; }
        public string AP_UNLOAD_REFUS { get; set; }
        public int QTY_DAYS_RES { get; set; }
        public bool IS_AUTO_BILL { get; set; }
        public string IMPORT_KEY { get; set; }
        public long ID_GROUP_BUYER { get; set; }
        public ImportFormat RETURN_IMPORT_FORMAT { get; set; }
        public ChoiceLot RETURN_CHOICE_LOT { get; set; }
        public PriceSale RETURN_PRICE_SALE { get; set; }
        public Guid ID_CONTRACTOR_SUPPLIER { get; set; }
        /// <summary>Склады: &lt;XML&gt;&lt;ID_STORE&gt;id&lt;/ID_STORE&gt;...&lt;/XML&gt;</summary>
        public string STORE { get; set; }

        public long RowId
        {
            get { return ID_CONFIGURATION_IMPORT; }
        }

        public Guid RowGuid
        {
            // This object has no global identifier, so it always reports Guid.Empty.
            get { return Guid.Empty; }
        }

        public string RowText
        {
            get { return IMPORT_KEY; }
        }

        /// <summary>
        /// Форматы, выбор партий и цена пишутся кодами описаний (EPRIKA, GOODS, RETAIL ...).
        /// </summary>
        public void ToXml(XmlNode root)
        {
            // The id node is written only when the id is non-zero.
            if (ID_CONFIGURATION_IMPORT != 0)
                Utils.AddNode(root, "ID_CONFIGURATION_IMPORT", ID_CONFIGURATION_IMPORT);
            Utils.AddNode(root, "AP_IMPORT", AP_IMPORT);
            Utils.AddNode(root, "AP_ARCHIVE", AP_ARCHIVE);
            Utils.AddNode(root, "AP_UNLOAD_REFUS", AP_UNLOAD_REFUS);
            Utils.AddNode(root, "QTY_DAYS_RES", QTY_DAYS_RES);
            Utils.AddNode(root, "IS_AUTO_BILL", IS_AUTO_BILL);
            Utils.AddNode(root, "IMPORT_KEY", IMPORT_KEY);
            // A zero buyer group is left out rather than sent as 0.
            if (ID_GROUP_BUYER != 0)
                Utils.AddNode(root, "ID_GROUP_BUYER", ID_GROUP_BUYER);
            // Each enum is converted through its description object, so the XML holds the
            // description's Code and not the enum name or number.
            Utils.AddNode(root, "RETURN_IMPORT_FORMAT", new ImportFormatDescription(RETURN_IMPORT_FORMAT).Code);
            Utils.AddNode(root, "RETURN_CHOICE_LOT", new ChoiceLotDescription(RETURN_CHOICE_LOT).Code);
            Utils.AddNode(root, "RETURN_PRICE_SALE", new PriceSaleDescription(RETURN_PRICE_SALE).Code);
            // An empty supplier Guid is omitted.
            if (ID_CONTRACTOR_SUPPLIER != Guid.Empty)
                Utils.AddNode(root, "ID_CONTRACTOR_SUPPLIER", ID_CONTRACTOR_SUPPLIER);
            // The store XML is embedded only when present.
            if (!string.IsNullOrEmpty(STORE))
                Utils.AddNode(root, "STORE", STORE);
        }
    }
}
