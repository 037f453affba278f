/*
 * Represents a movement document with store-from and store-to ids, header fields and a
 * ValidatableList of MOVEMENT_ITEM lines. It exposes the same data through IRequestDoc,
 * IReserveDoc, IGosContractDoc, IContractsDoc and IKizLabeling, sometimes with constant or
 * different store values per interface. Store ids are routed through a KizScanningController when
 * assigned, which MOVEMENT_SKLAD bypasses. ToXml writes the header and then one ITEM node per
 * line. UpdateKizStatus, GetLabel and IsValid inspect the lines' Kiz entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.Request.Client;

namespace ralraRex.Movement.BusinessObjects
{
  public class MOVEMENT : IBusinessObject, IRequestDoc, IReserveDoc, IGosContractDoc, IContractsDoc, IKizLabeling
  {
    /// <summary>
    /// Created once in the constructor. It owns the KizScanning flag and handles both store-id
    /// assignments.
    /// </summary>
    private readonly KizScanningController _kizScanningController;

    /// <summary>
    /// Created with OnValidateItem as its callback, so list validation reaches the public
    /// ValidateItem handler.
    /// </summary>
    private readonly ValidatableList<MOVEMENT_ITEM> _items;

    public MOVEMENT() : this(null)
    { }

    /// <summary>
    /// A null sequence gives an empty list. The controller is created after the items, but before
    /// any store id can be set.
    /// </summary>
    public MOVEMENT(IEnumerable<MOVEMENT_ITEM> items)
    {
      _items = new ValidatableList<MOVEMENT_ITEM>(OnValidateItem);
      if (items != null) 
        _items.AddRange(items);

      _kizScanningController = new KizScanningController();
    }
    #region BusinessObject
    public bool KizScanning { get { return _kizScanningController.KizScanning; } }

    [XmlProperty]
    [DataProperty]
    public Int64 ID_MOVEMENT { get; set; }
    [DataProperty]
    [XmlProperty]
    public Guid ID_MOVEMENT_GLOBAL { get; set; }
    [DataProperty]
    [XmlProperty]
    public String MNEMOCODE { get; set; }
    
    long id_store_from;
    [DataProperty]
    [XmlProperty]
    public virtual Int64 ID_STORE_FROM
    {
      get { return id_store_from; }
      // The controller receives the backing field by ref and decides what is stored, so the
      // assigned value may not simply be copied.
      set { _kizScanningController.SetStoreId1(value, ref id_store_from); }
    }
    long id_store_to;
    [DataProperty]
    [XmlProperty]
    public virtual Int64 ID_STORE_TO
    {
      get { return id_store_to; }
      // Same pattern as ID_STORE_FROM, through the controller's second setter.
      set { _kizScanningController.SetStoreId2(value, ref id_store_to); }
    }
    [XmlProperty]
    [DataProperty]
    public DateTime DATE { get; set; }
    [DataProperty]
    [XmlProperty]
    public String COMMENT { get; set; }
    [DataProperty]
    [XmlProperty]
    public String DOCUMENT_STATE { get; set; }
    [DataProperty]
    public Decimal TOTAL_SUPPLIER { get; set; }
    [DataProperty]
    public Decimal TOTAL_SUPPLIER_VAT { get; set; }
    [DataProperty]
    public Decimal TOTAL_SALE { get; set; }
    [XmlProperty]
    [DataProperty]
    public Int64 ID_TABLE_DATA_DOCUMENT_BASE { get; set; }
    [XmlProperty]
    [DataProperty]
    public String BASE_DOCUMENT_NAME { get; set; }
    [XmlProperty]
    [DataProperty]
    public Guid ID_DOC_BASE_GLOBAL { get; set; }
    [XmlProperty]
    [DataProperty]
    public Int64 ID_DOCUMENT_BASE { get; set; }
    [DataProperty]
    [XmlProperty]
    public bool NEW_BARCODE { get; set; }
    [DataProperty]
    [XmlProperty]
    public Int64 ID_PAYER { get; set; }
    [XmlProperty]
    [DataProperty]
    public Guid ID_REQUEST { get; set; }
    [XmlProperty]
    [DataProperty]
    public String PRETENSION_TYPE { get; set; }
    [DataProperty]
    public String STORE_TO_TYPE { get; set; }
    [DataProperty]
    [XmlProperty]
    public String ID_USER { get; set; }   
    [XmlProperty]
    [DataProperty]
    public Guid ID_MOVEMENT_REASON_GLOBAL { get; set; }

    /// <summary>
    /// View of ID_USER as a Guid, where empty or null text means no user.
    /// </summary>
    public Guid? IdUser
    {
      // Guid.Parse throws FormatException if ID_USER holds non-empty text that is not a GUID.
      get { return !String.IsNullOrEmpty(ID_USER) ? (Guid?) Guid.Parse(ID_USER) : null; }
      // Both null and Guid.Empty are stored as null, so reading back gives null rather than
      // Guid.Empty.
      set { ID_USER = value == null || value.Equals(Guid.Empty) ? null : value.ToString(); }
    }
    #endregion BusinessObject

    #region IGosContractDoc
    DateTime IGosContractDoc.DocDate
    {
      get { return DATE; }
    }

    /// <summary>
    /// Exposes the same item objects under the interface type. The list itself is a converted copy,
    /// so adding to it does not change Items.
    /// </summary>
    List<IGosContractDocItem> IGosContractDoc.Items
    {
      get { return Items.ConvertAll<IGosContractDocItem>(x => x); }
    }
    GosContractDocType IGosContractDoc.GosContractDocType
    {
      get { return GosContractDocType.New; }
    }
    #endregion

    #region IGosContractDoc
    /// <summary>
    /// Any caller reading the supplier through this interface gets NotSupportedException.
    /// </summary>
    long IGosContractDoc.IdSupplier
    {
      get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// This interface reports the destination store, while IContractsDoc.IdStore reports the source
    /// store.
    /// </summary>
    long IGosContractDoc.IdStore
    {
      get { return ID_STORE_TO; }
    }

    [XmlProperty("ITEM")]
    public ValidatableList<MOVEMENT_ITEM> Items
    {
      get { return _items; }
    }

    [XmlProperty("ID_GOS_CONTRACT")]
    [TableField("ID_GOS_CONTRACT")]
    [DataProperty("ID_GOS_CONTRACT")]
    public Guid IdGosContract { get; set; }

    [XmlProperty]
    [DataProperty]
    public Guid ID_CLAIM_TYPE_GLOBAL { get; set; }

    #endregion IGosContractDoc

    #region IReserveDoc
    Guid IReserveDoc.IdDocGlobal
    {
      get { return ID_MOVEMENT_GLOBAL; }
    }

    /// <summary>
    /// Like the other interface Items views, it holds the same MOVEMENT_ITEM objects.
    /// </summary>
    List<IReserveDocItem> IReserveDoc.Items
    {
      get { return Items.ConvertAll<IReserveDocItem>(x => x); }
    }

    #endregion IReserveDoc

    #region IRequestDoc

    public Guid RowGuid { get { return ID_MOVEMENT_GLOBAL; } }
    public long RowId { get { return ID_MOVEMENT; } }
    public string RowText { get { return MNEMOCODE; } }
    [XmlProperty("WATCH_REQUEST")]
    [DataProperty("WATCH_REQUEST")]
    public bool WATCH_REQUEST { get; set; }

    [DataProperty("EXTERNAL_STORE_LOCK")]
    public bool EXTERNAL_STORE_LOCK { get; set; }



    /// <summary>
    /// This document has no contractor, so the value is always 0.
    /// </summary>
    long IRequestDoc.IdContractorTo { get { return 0; } }

    long IRequestDoc.IdStoreTo { get { return ID_STORE_TO; } }


    IEnumerable<IRequestDocItem> IRequestDoc.Items
    {
      get { return Items.ConvertAll<IRequestDocItem>(i => i); }
    }

    RequestDocumentType IRequestDoc.RequestDocumentType { get { return RequestDocumentType.Movement; } }

    #endregion

    [XmlProperty]
    [DataProperty]
    public String ORDER_NUMBER { get; set; }

    [DataProperty]
    [XmlProperty]
    public String BUYER_FIO { get; set; }

    [XmlProperty]
    [DataProperty]
    public String BUYER_PHONE { get; set; }

    [DataProperty]
    [XmlProperty]
    public Guid ID_CHEQUE_GLOBAL { get; set; }

    /// <summary>
    /// Optional handler for item validation. While it is null, validation events from Items are
    /// dropped.
    /// </summary>
    public ValidationHandler ValidateItem;

    [XmlProperty]
    [DataProperty]
    public DateTime RESERV_BEFORE { get; set; }
    
    
    [XmlProperty]
    [DataProperty]
    public bool GEN_ACT_REVALUATION { get; set; }
    [DataProperty]
    public bool IS_KIZ { get; set; }
    /// <summary>
    /// Forwards to the current handler at call time, so a handler assigned after construction still
    /// receives events.
    /// </summary>
    private void OnValidateItem(object sender, ValidationArgs e)
    {
      if (ValidateItem != null)
        ValidateItem(sender, e);
    }

    /// <summary>
    /// Writes header nodes in a fixed order, then one ITEM child per line. TOTAL_* fields,
    /// STORE_TO_TYPE, EXTERNAL_STORE_LOCK and IS_KIZ are not written.
    /// </summary>
    public void ToXml(XmlDocument doc, XmlNode root)
    {
      Utils.AddNode(root, "ID_MOVEMENT", ID_MOVEMENT);
      // Optional GUIDs here and below are written only when not Guid.Empty, so an empty GUID
      // produces no element.
      if (ID_MOVEMENT_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_MOVEMENT_GLOBAL", ID_MOVEMENT_GLOBAL);
      Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
      Utils.AddNode(root, "ID_STORE_FROM", ID_STORE_FROM);
      Utils.AddNode(root, "ID_STORE_TO", ID_STORE_TO);
      Utils.AddNode(root, "DATE", DATE);
      Utils.AddNode(root, "COMMENT", COMMENT);
      Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
      Utils.AddNode(root, "ID_TABLE_DATA_DOCUMENT_BASE", ID_TABLE_DATA_DOCUMENT_BASE);
      Utils.AddNode(root, "ID_DOCUMENT_BASE", ID_DOCUMENT_BASE);
      Utils.AddNode(root, "ID_DOC_BASE_GLOBAL", ID_DOC_BASE_GLOBAL);
      Utils.AddNode(root, "BASE_DOCUMENT_NAME", BASE_DOCUMENT_NAME);
      Utils.AddNode(root, "NEW_BARCODE", NEW_BARCODE);
      Utils.AddNode(root, "ID_PAYER", ID_PAYER);
      if (ID_REQUEST != Guid.Empty)
        Utils.AddNode(root, "ID_REQUEST", ID_REQUEST);
      Utils.AddNode(root, "PRETENSION_TYPE", PRETENSION_TYPE);
      Utils.AddNode(root, "WATCH_REQUEST", WATCH_REQUEST);
      if (IdGosContract != Guid.Empty)
        Utils.AddNode(root, "ID_GOS_CONTRACT", IdGosContract);
      if (ID_CLAIM_TYPE_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_CLAIM_TYPE_GLOBAL", ID_CLAIM_TYPE_GLOBAL);
      // A blank user id is omitted, unlike the other strings, which are always passed to AddNode.
      if (!String.IsNullOrWhiteSpace(ID_USER))
        Utils.AddNode(root, "ID_USER", ID_USER);
      if (ID_MOVEMENT_REASON_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_MOVEMENT_REASON_GLOBAL", ID_MOVEMENT_REASON_GLOBAL);
      Utils.AddNode(root, "ORDER_NUMBER", ORDER_NUMBER);
      Utils.AddNode(root, "BUYER_FIO", BUYER_FIO);
      Utils.AddNode(root, "BUYER_PHONE", BUYER_PHONE);
      Utils.AddNode(root, "RESERV_BEFORE", RESERV_BEFORE);
      if (ID_CHEQUE_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL);
      Utils.AddNode(root, "GEN_ACT_REVALUATION", GEN_ACT_REVALUATION);
      if (ID_CONTRACTS_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);

      // AddNode returns the new ITEM node, and each item writes its own fields into that node.
      foreach (var i in Items)
        i.ToXml(doc, Utils.AddNode(root, "ITEM"));
    }


    /// <summary>
    /// Asks each line to refresh its own KIZ status.
    /// </summary>
    public void UpdateKizStatus()
    {
      var items = Items;
      if (items == null) return;
      items.ForEach(i => { i.UpdateKizStatus(); });
    }

    /// <summary>
    /// Label text for line i showing scanned Kiz quantity against line quantity.
    /// </summary>
    public string GetLabel(int i)
    {
      // An index outside the list gives null rather than throwing.
      var item = i >= 0 && i < Items.Count ? Items[i] : null;
      if (item == null || !item.IS_KIZ) return null;
      // Both sums are cast to int, which truncates. For example, Kiz quantities 1 and 2 with
      // QUANTITY 5.7 give "3 из 5".
      return (int)item.Kiz.Sum(x => x.QUANTITY) + " из " + (int)item.QUANTITY;
    }

    /// <summary>
    /// Tells whether line i's Kiz quantities fully cover the line quantity.
    /// </summary>
    public bool IsValid(int i)
    {
      var item = i >= 0 && i < Items.Count ? Items[i] : null;
      // Compares the sums exactly, without truncation, and does not check IS_KIZ. An out-of-range
      // index gives false, while an empty Kiz list with QUANTITY 0 gives true.
      return item != null && item.Kiz.Sum(x => x.QUANTITY) == item.QUANTITY;
    }

    #region IContractsDoc

    public Guid ID_CONTRACTS_GLOBAL
    {
      get;
      set;
    }

    long IContractsDoc.IdSupplier
    {
      get { return 0; }
    }

    /// <summary>
    /// The contracts view uses the source store. Supplier, payer and consignee are reported as 0.
    /// </summary>
    long IContractsDoc.IdStore
    {
      get { return ID_STORE_FROM; }
    }

    long IContractsDoc.IdPayer
    {
      get { return 0; }
    }

    long IContractsDoc.IdConsignee
    {
      get { return 0; }
    }

    ContractsDocumentType IContractsDoc.DocumentType
    {
      get { return ContractsDocumentType.MOVEMENT; }
    }

    DateTime IContractsDoc.DocDate
    {
      get { return DATE; }
    }

    List<IContractsGoodsDocItem> IContractsDoc.Items
    {
      get { return Items.ConvertAll<IContractsGoodsDocItem>(item => item); }
    }

    #endregion
  }

  /// <summary>
  /// Variant whose store ids are plain auto-properties. Assignments skip the KizScanningController
  /// and are stored as given.
  /// </summary>
  public class MOVEMENT_SKLAD : MOVEMENT
  {
    /// <summary>
    /// Overriding replaces the base getter too, so the base id_store_from field stays unused for
    /// this type.
    /// </summary>
    public override Int64 ID_STORE_FROM { get; set; }
    public override Int64 ID_STORE_TO { get; set; }

  }
}
