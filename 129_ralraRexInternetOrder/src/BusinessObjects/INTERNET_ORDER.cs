/*
 * Holds an internet order document: header fields, a validatable list of order lines and a list of
 * discount program entries, exposed through the reserve, business-object, validation and
 * IKizLabeling interfaces. The constructor wires the lines list to OnValidateItem, which re-raises
 * each line's validation event through the public ValidateItem delegate with the order as sender.
 * ToXml writes the header, skipping unset values, then nests every line and discount entry under
 * ITEMS and DP_ITEMS by calling their own ToXml. Equals compares header fields, both lists in
 * order and the set of Kiz entries across all lines, while Clone copies both lists and gives the
 * copy its own validator. GetLabel and IsValid compare, per line index, the summed Kiz quantity
 * with the line's ordered quantity.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using System.Xml;
using System.Collections.Generic;
using ralraRex.MetaData.Core.MetaGe;
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.InternetOrder.BusinessObjects
{
  /// <summary>
  /// Класс INTERNET_ORDER
  /// </summary>
  public class INTERNET_ORDER : IReserveDoc, System.ComponentModel.IDataErrorInfo, IValidatableItem, IBusinessObject, IKizLabeling
  {

    #region Поля

    /// <summary>
    /// Starts empty, so ToXml, Equals and Clone can iterate it without a null check unless null is
    /// assigned through DpItems.
    /// </summary>
    private List<INTERNET_ORDER_DP_ITEM> dpItems = new List<INTERNET_ORDER_DP_ITEM>();

    private Guid id_internet_order_global;
    private Guid id_internet_order_parent_global;
    private string number_doc;
    /// <summary>
    /// default(DateTime) equals DateTime.MinValue, which ToXml treats as unset and skips; the same
    /// holds for delivery_date and date_wait_to.
    /// </summary>
    private DateTime date_create = default(DateTime);
    private string document_state;
    /// <summary>
    /// Null means no modifier; ToXml writes the node only when a value is present.
    /// </summary>
    private Guid? document_state_modifier = null;
    private string state_hub;
    private ValidatableList<INTERNET_ORDER_ITEM> items;
    private string customer_name;
    private string customer_email;
    private string customer_phone;
    private int delivery;
    private DateTime delivery_date = default(DateTime);
    private string delivery_address;
    private Guid id_internet_order_delivery_time_global;
    private Guid id_internet_order_metro_global;
    private string comment;
    private Guid id_internet_order_source_global;
    private Guid id_courier_service_global;
    private DateTime date_wait_to = default(DateTime);
    private string reason_for_change_document_state;
    private bool internet_order_prepayment;
    private long id_contractor;
    private Guid recipeGuid;
    #endregion

    #region Конструкторы

    /// <summary>
    /// Конструктор класса INTERNET_ORDER
    /// </summary>
    public INTERNET_ORDER()
    {
      // Binds the lines list to this order's OnValidateItem; Clone repeats this binding for the
      // copy so a cloned order does not report through the original's list.
      items = new ValidatableList<INTERNET_ORDER_ITEM>(OnValidateItem);
      // The validator is built over this instance, and both IDataErrorInfo members read their
      // messages from it.
      _validator = new ItemValidator(this);
    }
    #endregion

    #region Свойства

    private ValidationHandler _validationHandler;
    ValidationHandler IValidatableItem.ValidationHandler
    {
      get { return _validationHandler; }
      set { _validationHandler = value; }
    }

    /// <summary>
    /// Validation messages identify the order by its document number, which may still be null
    /// before a number is assigned.
    /// </summary>
    string IValidatableItem.ItemText
    {
      get { return number_doc; }
    }

    private ItemValidator _validator;
    ItemValidator IValidatableItem.Validator
    {
      get { return _validator; }
    }

    /// <summary>
    /// Public delegate field rather than an event, so any holder can assign or invoke it; Clone
    /// copies its current value, so the copy notifies the same subscribers.
    /// </summary>
    public ValidationHandler ValidateItem;
    /// <summary>
    /// Re-raises a line's validation event with the order, not the list, as sender, and does
    /// nothing when no handler is assigned to ValidateItem.
    /// </summary>
    private void OnValidateItem(object sender, ValidationArgs e)
    {
      if (ValidateItem != null)
        ValidateItem(this, e);
    }

    string IDataErrorInfo.this[string columnName]
    {
      // Falls back to an empty string, meaning no error, when no validator is set.
      get { return _validator != null ? _validator[columnName] : string.Empty; }
    }

    string IDataErrorInfo.Error
    {
      get { return _validator != null ? _validator.Error : string.Empty; }
    }

    /// <summary>
    /// Преобразование объекта к типу XmlNode
    /// </summary>
    /// <param name="root">node, являющийся родительским для добавляемого узла</param>
    public void ToXml(XmlNode root)
    {
      // DELIVERY, IS_RECIPE and the order id are always written; each later header field is
      // written only when set, so an empty string, DateTime.MinValue, Guid.Empty, a zero
      // contractor id or null leaves no node at all.
      Utils.AddNode(root, "DELIVERY", DELIVERY);
      Utils.AddNode(root, "IS_RECIPE", IS_RECIPE);
      Utils.AddNode(root, "ID_INTERNET_ORDER_GLOBAL", ID_INTERNET_ORDER_GLOBAL);
      if (!string.IsNullOrEmpty(NUMBER_DOC))
        Utils.AddNode(root, "NUMBER_DOC", NUMBER_DOC);
      if (DATE_CREATE > DateTime.MinValue)
        Utils.AddNode(root, "DATE_CREATE", DATE_CREATE);
      if (!string.IsNullOrEmpty(CUSTOMER_NAME))
        Utils.AddNode(root, "CUSTOMER_NAME", CUSTOMER_NAME);
      if (!string.IsNullOrEmpty(CUSTOMER_EMAIL))
        Utils.AddNode(root, "CUSTOMER_EMAIL", CUSTOMER_EMAIL);
      if (!string.IsNullOrEmpty(CUSTOMER_PHONE))
        Utils.AddNode(root, "CUSTOMER_PHONE", CUSTOMER_PHONE);
      if (DELIVERY_DATE > DateTime.MinValue)
        Utils.AddNode(root, "DELIVERY_DATE", DELIVERY_DATE);
      if (!string.IsNullOrEmpty(DELIVERY_ADDRESS))
        Utils.AddNode(root, "DELIVERY_ADDRESS", DELIVERY_ADDRESS);
      if (ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL", ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL);
      if (ID_INTERNET_ORDER_METRO_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_INTERNET_ORDER_METRO_GLOBAL", ID_INTERNET_ORDER_METRO_GLOBAL);
      if (!string.IsNullOrEmpty(COMMENTS))
        Utils.AddNode(root, "COMMENTS", COMMENTS);
      if (ID_INTERNET_ORDER_SOURCE_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_INTERNET_ORDER_SOURCE_GLOBAL", ID_INTERNET_ORDER_SOURCE_GLOBAL);
      if (ID_COURIER_SERVICE_GLOBAL != Guid.Empty)
        Utils.AddNode(root, "ID_COURIER_SERVICE_GLOBAL", ID_COURIER_SERVICE_GLOBAL);
      if (!string.IsNullOrEmpty(DOCUMENT_STATE))
        Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
      // Writes the underlying Guid instead of the nullable wrapper, which is safe only after the
      // null check above.
      if (DOCUMENT_STATE_MODIFIER != null)
        Utils.AddNode(root, "DOCUMENT_STATE_MODIFIER", DOCUMENT_STATE_MODIFIER.Value);
      if (!string.IsNullOrEmpty(REASON_FOR_CHANGE_DOCUMENT_STATE))
        Utils.AddNode(root, "REASON_FOR_CHANGE_DOCUMENT_STATE", REASON_FOR_CHANGE_DOCUMENT_STATE);
      if (DATE_WAIT_TO > DateTime.MinValue)
        Utils.AddNode(root, "DATE_WAIT_TO", DATE_WAIT_TO);
      if (!string.IsNullOrEmpty(BARCODE))
        Utils.AddNode(root, "BARCODE", BARCODE);
      if (ID_CONTRACTOR != 0)
        Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
      if (!string.IsNullOrEmpty(IS_HUB_ITEM_EXISTS))
        Utils.AddNode(root, "IS_HUB_ITEM_EXISTS", IS_HUB_ITEM_EXISTS);
      if (!string.IsNullOrEmpty(HUB_INVOICE_STATE))
        Utils.AddNode(root, "HUB_INVOICE_STATE", HUB_INVOICE_STATE);
      if (RECIPE_ORDER_ID != null)
        Utils.AddNode(root, "RECIPE_ORDER_ID", RECIPE_ORDER_ID.Value);

      // The ITEMS and DP_ITEMS containers are always added, even with no children, and the node
      // returned by each AddNode call becomes the parent the child serializes into.
      var nodeItems = Utils.AddNode(root, "ITEMS");
      foreach (INTERNET_ORDER_ITEM item in Items)
      {
        var node = Utils.AddNode(nodeItems, "ITEM");
        item.ToXml(node);
      }

      var listDpItemsNode = Utils.AddNode(root, "DP_ITEMS");
      foreach (INTERNET_ORDER_DP_ITEM item in dpItems)
      {
        var node = Utils.AddNode(listDpItemsNode, "DP_ITEM");
        item.ToXml(node);
      }
    }
    #endregion

    #region Properties

    public Guid ID_INTERNET_ORDER_GLOBAL
    {
      get { return id_internet_order_global; }
      set { id_internet_order_global = value; }
    }
    public Guid ID_INTERNET_ORDER_PARENT_GLOBAL
    {
      get { return id_internet_order_parent_global; }
      set { id_internet_order_parent_global = value; }
    }
    public string DOCUMENT_STATE
    {
      get { return document_state; }
      set { document_state = value; }
    }
    public Guid? DOCUMENT_STATE_MODIFIER
    {
      get { return document_state_modifier; }
      set { document_state_modifier = value; }
    }
    public string NUMBER_DOC
    {
      get { return number_doc; }
      set { number_doc = value; }
    }
    public DateTime DATE_CREATE
    {
      get { return date_create; }
      set { date_create = value; }
    }
    /// <summary>
    /// A list assigned here keeps whatever validation callback it was built with; in this class
    /// only the constructor and Clone wire a list to OnValidateItem.
    /// </summary>
    public ValidatableList<INTERNET_ORDER_ITEM> Items
    {
      get { return items; }
      set { items = value; }
    }
    public List<INTERNET_ORDER_DP_ITEM> DpItems
    {
      get { return dpItems; }
      set { dpItems = value; }
    }
    public string CUSTOMER_NAME
    {
      get { return customer_name; }
      set { customer_name = value; }
    }
    public string CUSTOMER_EMAIL
    {
      get { return customer_email; }
      set { customer_email = value; }
    }
    public string CUSTOMER_PHONE
    {
      get { return customer_phone; }
      set { customer_phone = value; }
    }
    public int DELIVERY
    {
      get { return delivery; }
      set { delivery = value; }
    }
    public DateTime DELIVERY_DATE
    {
      get { return delivery_date; }
      set { delivery_date = value; }
    }
    public string DELIVERY_ADDRESS
    {
      get { return delivery_address; }
      set { delivery_address = value; }
    }
    public Guid ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL
    {
      get { return id_internet_order_delivery_time_global; }
      set { id_internet_order_delivery_time_global = value; }
    }
    public Guid ID_INTERNET_ORDER_METRO_GLOBAL
    {
      get { return id_internet_order_metro_global; }
      set { id_internet_order_metro_global = value; }
    }
    public string COMMENTS
    {
      get { return comment; }
      set { comment = value; }
    }
    public Guid ID_INTERNET_ORDER_SOURCE_GLOBAL
    {
      get { return id_internet_order_source_global; }
      set { id_internet_order_source_global = value; }
    }
    public Guid ID_COURIER_SERVICE_GLOBAL
    {
      get { return id_courier_service_global; }
      set { id_courier_service_global = value; }
    }
    public DateTime DATE_WAIT_TO
    {
      get { return date_wait_to; }
      set { date_wait_to = value; }
    }
    public string REASON_FOR_CHANGE_DOCUMENT_STATE
    {
      get { return reason_for_change_document_state; }
      set { reason_for_change_document_state = value; }
    }
    public bool INTERNET_ORDER_PREPAYMENT
    {
      get { return internet_order_prepayment; }
      set { internet_order_prepayment = value; }
    }
    public long ID_CONTRACTOR
    {
      get { return id_contractor; }
      set { id_contractor = value; }
    }
    public Guid RECIPE_GUID
    {
      get { return recipeGuid; }
      set { recipeGuid = value; }
    }
    /// <summary>
    /// Of the auto-properties below, ToXml writes only BARCODE, IS_HUB_ITEM_EXISTS,
    /// HUB_INVOICE_STATE, IS_RECIPE and RECIPE_ORDER_ID, and Equals compares none of them.
    /// </summary>
    public Guid ID_CHEQUE_GLOBAL { get; set; }
    public DateTime DATE_CHEQUE { get; set; }
    public string REPL_STATUS { get; set; }
    public string CHEQUE_EXISTS { get; set; }
    public int CHEQUE_EXISTS_ID { get; set; }
    public string ID_CHEQUE { get; set; }
    public string KKM_CHEQUE_NUMBER { get; set; }
    public decimal CHEQUE_SUMM { get; set; }
    public string CONTACTOR_OWNER_NAME { get; set; }
    public string INTERNET_ORDER_SOURCE_NAME { get; set; }
    public string BARCODE { get; set; }
    public string DOCUMENT_STATE_NAME { get; set; }
    public decimal SUMM_PREPAYMENT { get; set; }
    public string IS_HUB_ITEM_EXISTS { get; set; }
    public string HUB_INVOICE_STATE { get; set; }
    public string DELIVERY_TYPE { get; set; }
    public string DELIVERY_TYPE_DISPLAY { get; set; }

    public bool IS_RECIPE { get; set; }
    public long? RECIPE_ORDER_ID { get; set; }

    public bool IsParent
    {
      get
      {
        // A root order either has no parent id or points at itself: a parent of Guid.Empty gives
        // true, a parent equal to ID_INTERNET_ORDER_GLOBAL gives true, and any other parent id
        // gives false.
        return (ID_INTERNET_ORDER_PARENT_GLOBAL == Guid.Empty || ID_INTERNET_ORDER_PARENT_GLOBAL == ID_INTERNET_ORDER_GLOBAL);
      }
    }
    public string STATE_HUB
    {
      get { return state_hub; }
      set { state_hub = value; }
    }
    #endregion

    #region Методы и функции

    /// <summary> 
    /// Переопределение функции получения HashCode.
    /// </summary> 
    /// <returns>HashCode объекта</returns> 
    public override int GetHashCode()
    {
      // Hashes only the order id; Equals requires equal ids, so orders that compare equal always
      // hash alike.
      return ID_INTERNET_ORDER_GLOBAL.GetHashCode();
    }

    /// <summary> 
    /// Переопределение функции сравнения объектов
    /// </summary> 
    /// <param name="obj">Объект, с которым сравнивается текущий.</param> 
    /// <returns>Результат сравнения объектов</returns> 
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      if (ReferenceEquals(this, obj)) return true;

      INTERNET_ORDER item = obj as INTERNET_ORDER;
      if (item == null) return false;

      // Collects the Kiz entries of every line in both orders and takes the difference both ways;
      // Except works on distinct values, so duplicates and ordering do not affect this check,
      // unlike the SequenceEqual checks below.
      var tk0 = Items.SelectMany(i => i.Kiz);
      var tk1 = item.Items.SelectMany(i => i.Kiz);
      var k0 = tk0.Except(tk1);
      var k1 = tk1.Except(tk0);
      var k = k0.Any() || k1.Any();

      // Both lists must match element by element in the same order, using each element's Equals;
      // fields such as the cheque data, BARCODE, IS_RECIPE, INTERNET_ORDER_PREPAYMENT, STATE_HUB
      // and ID_INTERNET_ORDER_PARENT_GLOBAL are not compared.
      return
        this.ID_INTERNET_ORDER_GLOBAL == item.ID_INTERNET_ORDER_GLOBAL &&
        this.DOCUMENT_STATE == item.DOCUMENT_STATE && this.DOCUMENT_STATE_MODIFIER == item.DOCUMENT_STATE_MODIFIER &&
        this.NUMBER_DOC == item.NUMBER_DOC && this.DATE_CREATE == item.DATE_CREATE && this.items.SequenceEqual(item.items) &&
        this.dpItems.SequenceEqual(item.dpItems) && this.CUSTOMER_NAME == item.CUSTOMER_NAME &&
        this.CUSTOMER_EMAIL == item.CUSTOMER_EMAIL && this.CUSTOMER_PHONE == item.CUSTOMER_PHONE &&
        DELIVERY == item.DELIVERY && this.DELIVERY_DATE == item.DELIVERY_DATE && DELIVERY_ADDRESS == item.DELIVERY_ADDRESS &&
        this.ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL == item.ID_INTERNET_ORDER_DELIVERY_TIME_GLOBAL &&
        this.ID_INTERNET_ORDER_METRO_GLOBAL == item.ID_INTERNET_ORDER_METRO_GLOBAL && this.COMMENTS == item.COMMENTS &&
        this.ID_INTERNET_ORDER_SOURCE_GLOBAL == item.ID_INTERNET_ORDER_SOURCE_GLOBAL &&
        this.ID_COURIER_SERVICE_GLOBAL == item.ID_COURIER_SERVICE_GLOBAL &&
        this.DATE_WAIT_TO == item.DATE_WAIT_TO &&
        this.REASON_FOR_CHANGE_DOCUMENT_STATE == item.REASON_FOR_CHANGE_DOCUMENT_STATE &&
        ID_CONTRACTOR == item.ID_CONTRACTOR && !k
        ;
    }
    /// <summary>
    /// Клонирование объекта
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
      // MemberwiseClone copies every field shallowly, including ValidateItem and the validation
      // handler; the validator and both lists are then replaced so the copy shares neither with
      // the original.
      INTERNET_ORDER obj = (INTERNET_ORDER)MemberwiseClone();
      obj._validator = new ItemValidator(obj);
      // The new list is wired to the clone's OnValidateItem, so line validation in the clone
      // is raised through the clone's own ValidateItem handler.
      obj.items = new ValidatableList<INTERNET_ORDER_ITEM>(obj.OnValidateItem);
      // Each line is copied through its own Clone, so how deep the per-line copy goes depends on
      // that method.
      foreach (var p in items)
      {
        obj.items.Add((INTERNET_ORDER_ITEM)p.Clone());
      }

      // Discount entries hold only Guids and a string, so their MemberwiseClone yields independent
      // copies.
      obj.dpItems = new List<INTERNET_ORDER_DP_ITEM>();
      foreach (var dp in dpItems)
      {
        obj.dpItems.Add((INTERNET_ORDER_DP_ITEM)dp.Clone());
      }

      return obj;
    }
    #endregion

    #region Явная реализация

    /// <summary>
    /// The reserve document id and the business-object RowGuid both resolve to
    /// ID_INTERNET_ORDER_GLOBAL.
    /// </summary>
    Guid IReserveDoc.IdDocGlobal
    {
      get { return ID_INTERNET_ORDER_GLOBAL; }
    }

    List<IReserveDocItem> IReserveDoc.Items
    {
      // Exposes the lines as IReserveDocItem by casting each one through ConvertAll.
      get { return Items.ConvertAll(x => (IReserveDocItem)x); }
    }

    Guid IBusinessObject.RowGuid
    {
      get { return ID_INTERNET_ORDER_GLOBAL; }
    }

    long IBusinessObject.RowId
    {
      // Orders carry no numeric row id here; the business-object identity is the Guid returned by
      // RowGuid.
      get { return 0; }
    }

    string IBusinessObject.RowText
    {
      get { return NUMBER_DOC; }
    }
    #endregion

    #region Реализация IKizLabeling
    public string GetLabel(int i)
    {
      // An index outside 0 to Count minus 1 yields null instead of throwing.
      var item = i >= 0 && i < Items.Count ? Items[i] : null;
      // Null items and lines whose IS_KIZ is false or null get no label.
      if (item?.IS_KIZ != true)
      {
        return null;
      }
      // Sums the quantities of the line's Kiz entries and casts both numbers to int, dropping any
      // fraction; for example entries of 1 and 2 on a line with QUANTITY 5 give "3 из 5".
      var scanned = (int)item.Kiz.Sum(x => x.QUANTITY);
      return scanned + " из " + (int)item.QUANTITY;
    }

    public bool IsValid(int i)
    {
      var item = i >= 0 && i < Items.Count ? Items[i] : null;
      if (item == null)
      {
        return false;
      }
      // Valid only when the Kiz total equals the ordered quantity exactly, and IS_KIZ is not
      // checked: a line with no Kiz entries and QUANTITY 0 is valid, while QUANTITY 5 with 3
      // summed is not.
      return item.Kiz.Sum(x => x.QUANTITY) == item.QUANTITY;
    }
    #endregion
  }
}
