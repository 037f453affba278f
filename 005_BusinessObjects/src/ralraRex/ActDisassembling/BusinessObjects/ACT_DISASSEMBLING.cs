/*
 * Holds a disassembly act: header fields kept as table columns, plus item rows with their KIZ
 * boxes, offered through several document interfaces. Each new instance gets a fresh global Guid,
 * and validation events raised by the item list are passed on to the public ValidateItem handler.
 * ToXml writes the header fields, then every item stamped with this act's global Guid, then each
 * box that has a real KIZ id. The store id setter goes through the KIZ scanning controller, which
 * also supplies the KizScanning and TrustedSupplier flags. GetLabel and IsValid report, for each
 * row index, scanned KIZ codes against the expected quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Interfaces;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.CommonEx.Base.Validation;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActDisassembling.BusinessObjects
{
    [Serializable]
    [DisplayNameEx("Акт разукомлектации")]
    public class ACT_DISASSEMBLING : IBusinessObject, IReserveDoc, IGosContractDoc, IKizUnpackDocument, IMonitorChangesState, IKizLabeling
    {
        /// <summary>
        /// Created once in the constructor; it handles every ID_STORE assignment and answers
        /// KizScanning and TrustedSupplier.
        /// </summary>
        readonly KizScanningController _kizScanningController;
        /// <summary>
        /// Built in the constructor with this act as owner and OnValidateItem as callback; the
        /// Items setter stores whatever list it is given as is.
        /// </summary>
        KizBoxList<ACT_DISASSEMBLING_ITEM> items;

        /// <summary>
        /// Optional subscriber; while it is null, validation events coming from the item list are
        /// dropped.
        /// </summary>
        public ValidationHandler ValidateItem;

        public ACT_DISASSEMBLING()
        {
            // Every new act gets its own global key at once; assigning ID_ACT_DISASSEMBLING_GLOBAL
            // later overwrites it.
            idActDisassemblingGlobal = Guid.NewGuid();
            items = new KizBoxList<ACT_DISASSEMBLING_ITEM>(this, OnValidateItem);
            _kizScanningController = new KizScanningController();
        }

        void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null) ValidateItem(sender, e);
        }

        protected long idActDisassembling;
        protected Guid idActDisassemblingGlobal;
        protected DateTime date;
        protected string mnemocode;
        protected long idFolder;
        protected long idStore;
        protected string documentState;
        protected decimal amount;
        protected decimal amountVat;
        protected string comment;
        protected long idUserData;
        protected long idDocumentBase;
        protected long idTableDataBase;
        protected string baseDocumentName;
        Guid base_document_guid;
        protected bool newBarcode;

        protected Guid idGosContract;
        [ralraRex.MetaData.Core.TableField]
        public Guid ID_GOS_CONTRACT
        {
            get { return this.idGosContract; }
            set { this.idGosContract = value; }
        }

        public DateTime DocDate
        {
            get { return this.date; }
        }

        /// <summary>
        /// Cast and ToList build a new list on each call, so adding to or removing from the result
        /// leaves the act's items unchanged.
        /// </summary>
        List<IGosContractDocItem> IGosContractDoc.Items
        {
            get { return this.items.Cast<IGosContractDocItem>().ToList(); }
        }

        public long IdSupplier
        {
            // Always 0, so no supplier is tied to this act.
            get { return 0; }
        }

        long IGosContractDoc.IdStore
        {
            get { return this.ID_STORE; }
        }

        public GosContractDocType GosContractDocType
        {
            get { return GosContractDocType.InReports; }
        }
        public KizBoxList<ACT_DISASSEMBLING_ITEM> Items
        {
            get { return this.items; }
            set { this.items = value; }
        }

        public void ToXml(XmlDocument doc, XmlNode root)
        {
            Utils.AddNode(root, "ID_ACT_DISASSEMBLING", ID_ACT_DISASSEMBLING);
            Utils.AddNode(root, "DATE", DATE);
            Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
            Utils.AddNode(root, "ID_FOLDER", ID_FOLDER);
            Utils.AddNode(root, "ID_STORE", ID_STORE);
            Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
            Utils.AddNode(root, "AMOUNT", AMOUNT);
            Utils.AddNode(root, "AMOUNT_VAT", AMOUNT_VAT);
            Utils.AddNode(root, "COMMENT", COMMENT);
            // ID_USER_DATA is read from the security context at the moment of writing, so the XML
            // carries the current user rather than a stored value.
            Utils.AddNode(root, "ID_USER_DATA", ID_USER_DATA);
            Utils.AddNode(root, "ID_DOCUMENT_BASE", ID_DOCUMENT_BASE);
            Utils.AddNode(root, "ID_TABLE_DATA_BASE", ID_TABLE_DATA_BASE);
            Utils.AddNode(root, "BASE_DOCUMENT_NAME", BASE_DOCUMENT_NAME);
            Utils.AddNode(root, "ID_ACT_DISASSEMBLING_GLOBAL", ID_ACT_DISASSEMBLING_GLOBAL);
            Utils.AddNode(root, "NEW_BARCODE", NEW_BARCODE);
            Utils.AddNode(root, "ID_GOS_CONTRACT", ID_GOS_CONTRACT);
            Utils.AddNode(root, "IS_KIZ_UNPACK_RECURSIVE", IS_KIZ_UNPACK_RECURSIVE);
            if (items != null)
            {
                // Walks a KizBoxList built over items in All mode; each item's global id is set to
                // the act's own before it is written, so every ITEM node points at this act even
                // if the act's Guid changed after the item was added.
                foreach (ACT_DISASSEMBLING_ITEM item in new KizBoxList<ACT_DISASSEMBLING_ITEM>(items, EKizBoxListMode.All))
                {
                    item.ID_ACT_DISASSEMBLING_GLOBAL = ID_ACT_DISASSEMBLING_GLOBAL;
                    XmlNode node = ralraRex.Common.DalcUtils.AddNode(doc, root, "ITEM", null);
                    item.ToXml(doc, node);
                }
                foreach (KizBox box in items.AllBoxes())
                {
                    // Boxes whose ID_KIZ_REAL is Guid.Empty produce no KIZ_BOX node.
                    if (box.ID_KIZ_REAL == Guid.Empty) continue;
                    box.ToXml(ralraRex.Common.DalcUtils.AddNode(doc, root, "KIZ_BOX", null));
                }
            }
        }

        public bool KizScanning { get { return _kizScanningController.KizScanning; } }
        public bool TrustedSupplier { get { return _kizScanningController.TrustedSupplier; } }

        [ralraRex.MetaData.Core.TableKeyField]
        public long ID_ACT_DISASSEMBLING
        {
            get { return this.idActDisassembling; }
            set { this.idActDisassembling = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public DateTime DATE
        {
            get { return this.date; }
            set { this.date = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string MNEMOCODE
        {
            get { return this.mnemocode; }
            set { this.mnemocode = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public long ID_FOLDER
        {
            get { return this.idFolder; }
            set { this.idFolder = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public long ID_STORE
        {
            get { return this.idStore; }
            // The backing field goes to the controller by ref, so whatever the controller writes
            // into idStore is what the getter returns.
            set { _kizScanningController.SetStoreId1(value, ref idStore); }
        }
        [ralraRex.MetaData.Core.TableField]
        public string DOCUMENT_STATE
        {
            get { return this.documentState; }
            set { this.documentState = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal AMOUNT
        {
            get { return this.amount; }
            set { this.amount = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public decimal AMOUNT_VAT
        {
            get { return this.amountVat; }
            set { this.amountVat = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string COMMENT
        {
            get { return this.comment; }
            set { this.comment = value; }
        }
        public long ID_USER_DATA
        {
            // Has no setter and ignores any stored field: it always reflects the user in the
            // current security context.
            get { return SecurityContextEx.ID_USER; }
        }
        public long ID_DOCUMENT_BASE
        {
            get { return this.idDocumentBase; }
            set { this.idDocumentBase = value; }
        }
        public Guid BASE_DOCUMENT_GUID
        {
            get { return this.base_document_guid; }
            set { this.base_document_guid = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public bool NEW_BARCODE
        {
            get { return this.newBarcode; }
            set { this.newBarcode = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public long ID_TABLE_DATA_BASE
        {
            get { return this.idTableDataBase; }
            set { this.idTableDataBase = value; }
        }
        [ralraRex.MetaData.Core.TableField]
        public string BASE_DOCUMENT_NAME
        {
            get { return this.baseDocumentName; }
            set { this.baseDocumentName = value; }
        }
        [ralraRex.MetaData.Core.TableKeyField]
        public Guid ID_ACT_DISASSEMBLING_GLOBAL
        {
            get { return this.idActDisassemblingGlobal; }
            set { this.idActDisassemblingGlobal = value; }
        }

        [ralraRex.MetaData.Core.TableField]
        public bool IS_KIZ_UNPACK_RECURSIVE { get; set; }

        bool IKizUnpackDocument.IsRecursive()
        {
            // Shares the flag with the IS_KIZ_UNPACK_RECURSIVE column, so both always agree.
            return IS_KIZ_UNPACK_RECURSIVE;
        }

        #region IBusinessObject Members

        public long ObjectId
        {
            get { return idActDisassembling; }
        }

        public string PrimaryKey
        {
            get { return idActDisassembling.ToString(); }
        }

        public string DocumentType
        {
            get { return "ralraRex.ActDisassembling.Server.ACT_DISASSEMBLING_BL"; }
        }

        [DisplayNameEx("Состояние документа")]
        public EDocumentState EDOCUMENT_STATE
        {
            // The enum and DOCUMENT_STATE share the documentState string: the getter parses the
            // stored mnemocode and the setter stores the mnemocode of the enum value, so setting
            // either one changes both.
            get { return new DocumentState(this.documentState).State; }
            set { this.documentState = new DocumentState(value).Mnemocode; }
        }

        public EDocumentState State
        {
            // Plain alias of EDOCUMENT_STATE; reading or writing it goes through the same
            // mnemocode conversion.
            get { return this.EDOCUMENT_STATE; }
            set { this.EDOCUMENT_STATE = value; }
        }

        public long TableData
        {
            get { return 6; }
        }

        #endregion

        #region IReserveDoc Members

        Guid IReserveDoc.IdDocGlobal
        {
            get { return this.ID_ACT_DISASSEMBLING_GLOBAL; }
        }

        List<IReserveDocItem> IReserveDoc.Items
        {
            // Like the contract list, this is a new list on each call, so changing it leaves items
            // untouched.
            get { return this.items.Cast<IReserveDocItem>().ToList(); }
        }

        #endregion

        #region IBusinessObject Members


        Guid IBusinessObject.RowGuid
        {
            get { return this.ID_ACT_DISASSEMBLING_GLOBAL; }
        }

        long IBusinessObject.RowId
        {
            get { return this.ID_ACT_DISASSEMBLING; }
        }

        string IBusinessObject.RowText
        {
            get { return this.MNEMOCODE; }
        }

        #endregion

        #region IMonitorChangesState Members


        /// <summary>
        /// Plain per-instance storage; nothing in this class reads or sets it.
        /// </summary>
        int? IMonitorChangesState.Confrimation
        {
            get;
            set;
        }

        #endregion

        #region IKizLabeling Members

        public string GetLabel(int i)
        {
            // Box rows are checked before the index bounds and always read "1 из 1".
            if (items.IsBox(i))
                return "1 из 1";

            // An index outside 0..Count-1 gives no item, and then no label.
            ACT_DISASSEMBLING_ITEM item = (i >= 0 && i < items.Count) ? items[i] : null;
            if (item == null) return null;
            if (item.IS_KIZ)
                return item.Kiz.Count.ToString() + " из " + ((int)item.QUANTITY_FROM).ToString();
            else
                return null;
        }

        public bool IsValid(int i)
        {
            // Box rows count as valid whatever their index.
            if (items.IsBox(i))
                return true;

            ACT_DISASSEMBLING_ITEM item = (i >= 0 && i < items.Count) ? items[i] : null;
            // True only when the scanned count equals QUANTITY_FROM exactly; an out-of-range index
            // gives false, and IS_KIZ is not checked here, so non-KIZ rows are judged by the same
            // count.
            return item != null && item.Kiz.Count == item.QUANTITY_FROM;
        }


        #endregion
    }
}
