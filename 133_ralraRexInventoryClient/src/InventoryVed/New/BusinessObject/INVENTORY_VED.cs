/*
 * Holds one inventory document: header fields, a validated list of item lines and totals. It
 * serves that data to table editors, pricing, marking-code labelling and XML output. The
 * constructor builds ITEMS with OnValidateItem as its validation callback, so item validation
 * reaches whoever assigns ValidateItem. ToXml writes the header into a node the caller supplies,
 * skipping identifiers, the comment and a date that carry no value. GetLabel and IsValid read
 * ITEMS by index and compare the scanned marking quantity with the line quantity.
 */
namespace ralraRex.Inventory.Client.InventoryVed.New.BusinessObject
{
    using System;
    using CommonEx.Base.ObjectController;
    using CommonEx.Base.Validation;
    using MetaData.Core;
    using MetaData;
    using MetaData.Server;
    using Pricing.Compilation;
    using MetaData.Core.MetaGe;
    using System.Xml;
    using System.Data.SqlTypes;
    using System.Linq;
    using Kiz.Extensions;
    using Kiz.Extensions.Markings;

    public class INVENTORY_VED : IBusinessObject,
        IPricingEnvironment,
        ITableEditorItem,
        IKizLabeling
    {
        #region Constructor
        public INVENTORY_VED()
            : this(null)
        {
        }

        public INVENTORY_VED(System.Collections.Generic.IEnumerable<INVENTORY_VED_ITEM> items)
        {
            // ITEMS is created before the optional items are added, so AddRange runs against the
            // list that already has the validation callback; a null argument, as from the
            // parameterless constructor, leaves the list empty.
            ITEMS = new ValidatableList<INVENTORY_VED_ITEM>(OnValidateItem);

            if (items != null)
            {
                ITEMS.AddRange(items);
            }

        }

        #endregion

        #region Events (public)

        /// <summary>
        /// This is a plain delegate field, so assigning it with = replaces any earlier handler; it
        /// stays null until set, which OnValidateItem checks before calling it.
        /// </summary>
        public ValidationHandler ValidateItem;

        #endregion

        #region Properties (public)
        /// <summary>
        /// Позиция
        /// </summary>	
        public ValidatableList<INVENTORY_VED_ITEM> ITEMS { get; set; }

        /// <summary>
        /// ID накладной
        /// </summary>	
        public Guid ID_INVENTORY_VED_GLOBAL { get; set; }

        public Guid ID_INVENTORY_SESSION_GLOBAL { get; set; }

        /// <summary>
        /// ID накладной (с сервера)
        /// </summary>	
        public Guid ID_INVENTORY_SVED_GLOBAL { get; set; }

        /// <summary>
        /// Номер накладной
        /// </summary>	
        public string DOC_NUM { get; set; }

        /// <summary>
        /// Дата накладной
        /// </summary>	
        public DateTime DOC_DATE { get; set; }

        /// <summary>
        /// Статус
        /// </summary>	
        public string DOC_STATE { get; set; }

        /// <summary>
        /// ID склада
        /// </summary>	
        public long ID_STORE { get; set; }

        /// <summary>
        /// Комментарий
        /// </summary>	
        public string COMMENT { get; set; }

        /// <summary>
        /// %НДС
        /// </summary>	
        public decimal PCT_VAT { get; set; }

        /// <summary>
        /// % надбавки поставщика
        /// </summary>	
        public decimal PCT_PROD { get; set; }

        /// <summary>
        /// % наценки поставщика
        /// </summary>	
        public decimal PCT_SUP { get; set; }

        /// <summary>
        /// Поставщику (c НДС)
        /// </summary>	
        [EqualityIgnore]
        public decimal SVAT_SUP { get; set; }

        /// <summary>
        /// Поставщику (без НДС)
        /// </summary>	
        [EqualityIgnore]
        public decimal SUM_SUP { get; set; }

        /// <summary>
        /// Коммерческий НДС
        /// </summary>	
        [EqualityIgnore]
        public decimal SVAT_SAL { get; set; }

        /// <summary>
        /// Сумма коммерческая
        /// </summary>	
        [EqualityIgnore]
        public decimal SUM_SAL { get; set; }

        public Guid ID_STORE_PLACE { get; set; }

        public Guid ID_EMPLOYEE { get; set; }

        public string STORE_NAME { get; set; }

        public decimal VAT_SUM_SUP { get; set; }

        public bool REQUIRED_SCAN_KIZ { get; set; }

        #endregion

        #region ITableEditorItem Members

        public Guid RowGuid
        {
            get { return ID_INVENTORY_VED_GLOBAL; }
        }

        public long RowId
        {
            // No numeric id is kept, so every document reports 0 here; the only identity offered
            // is RowGuid.
            get { return 0; }
        }

        public string RowText
        {
            get { return DOC_NUM; }
        }

        #endregion

        #region Methods (public)

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            // The call is forwarded only when a handler is set; without one, item validation
            // reports nothing here.
            if (ValidateItem != null)
            {
                ValidateItem(sender, e);
            }
        }

        public void ToXml(XmlNode root)
        {
            // Unset identifiers (Guid.Empty) produce no node at all.
            if (ID_INVENTORY_VED_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_INVENTORY_VED_GLOBAL", ID_INVENTORY_VED_GLOBAL);
            }

            if (ID_INVENTORY_SVED_GLOBAL != Guid.Empty)
            {
                Utils.AddNode(root, "ID_INVENTORY_SVED_GLOBAL", ID_INVENTORY_SVED_GLOBAL);
            }

            if (!string.IsNullOrEmpty(COMMENT))
            {
                Utils.AddNode(root, "COMMENT", COMMENT);
            }

            // Both bounds are exclusive, so a default DateTime, which lies below
            // SqlDateTime.MinValue, is omitted, and so is a date exactly on either limit.
            if (SqlDateTime.MinValue.Value < DOC_DATE && DOC_DATE < SqlDateTime.MaxValue.Value)
            {
                Utils.AddNode(root, "DOC_DATE", DOC_DATE);
            }

            // From here on every node is written unconditionally, so zeros and empty Guids in
            // these fields still appear in the output.
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            Utils.AddNode(root, "ID_STORE_PLACE", ID_STORE_PLACE);
            Utils.AddNode(root, "PCT_VAT", PCT_VAT);
            Utils.AddNode(root, "PCT_PROD", PCT_PROD);
            Utils.AddNode(root, "PCT_SUP", PCT_SUP);
            Utils.AddNode(root, "SVAT_SUP", SVAT_SUP);
            Utils.AddNode(root, "SUM_SUP", SUM_SUP);
            Utils.AddNode(root, "SVAT_SAL", SVAT_SAL);
            Utils.AddNode(root, "SUM_SAL", SUM_SAL);
            Utils.AddNode(root, "ID_EMPLOYEE", ID_EMPLOYEE);
            Utils.AddNode(root, "ID_INVENTORY_SESSION_GLOBAL", ID_INVENTORY_SESSION_GLOBAL);
            Utils.AddNode(root, "REQUIRED_SCAN_KIZ", REQUIRED_SCAN_KIZ);
        }

        #endregion

        PricingSourceType IPricingEnvironment.PricingSource
        {
            get
            {
                // As an explicit interface member this is reachable only through
                // IPricingEnvironment, and it has the same value for every instance.
                return PricingSourceType.InventoryVed;
            }
        }

        public long ID_CONTRACTOR { get; set; }
        public long ID_PRICING_PRICING_MODEL { get; set; }
        public string STORE_PLACE_NAME { get; set; }

        public string GetLabel(int i)
        {
            // An out-of-range index gives null instead of throwing, so the method returns null
            // just as it does for a line that needs no marking codes.
            var item = i >= 0 && i < ITEMS.Count ? ITEMS[i] : null;
            if (item == null || !item.IS_KIZ)
                return null;
            // Both quantities are truncated to int before formatting; Kiz quantities 1 and 1.5
            // against a line of 5 sum to 2.5 and print as "2 из 5".
            return (int)item.Kiz.Sum(x => x.QUANTITY) + " из " + (int)item.QUANTITY;
        }

        /// <summary>
        /// A line is valid only when its scanned marking quantity exactly matches the line
        /// quantity. Lines that need no marking codes are always valid, and a missing Kiz list
        /// counts as nothing scanned.
        /// </summary>
        public bool IsValid(int i)
        {
            var item = i >= 0 && i < ITEMS.Count ? ITEMS[i] : null;
            // The comparison is exact on decimals, so a scanned 3 against QUANTITY 3.0 passes and
            // 2.999 does not; an out-of-range index returns false.
            return item != null && (!item.IS_KIZ || (item.Kiz == null ? 0 : item.Kiz.Sum(x => x.QUANTITY)) == item.QUANTITY);
        }
    }
}
