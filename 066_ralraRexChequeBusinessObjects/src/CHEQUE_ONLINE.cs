/*
 * Models one cash register cheque with its line items, payments, prepayment links and
 * preferential-recipe credit, and writes it all to XML. Items live in a ValidatableList: its
 * ListChanged handler links each added item back to this cheque, and its validation callback is
 * forwarded to the public ValidateItem handler. Payments are kept at one entry per separate type.
 * AddChequePayment merges amounts into an existing entry of the same type, and adding or removing
 * an entry recomputes the cheque-level payment type on every payment. CalculateFields should run
 * before saving: it recalculates items, rebuilds totals through SUMM, reserves registered
 * prepayments and rebuilds the credit payment. ToXml then writes the header, items and payments
 * under a caller-supplied node.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Common;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Discount2.Client.TrustLetter.New.BusinessObjects;
using DISCOUNT2_PROGRAM = ralraRex.ARMBusinessLogic.DISCOUNT2_PROGRAM;
using EnumConverters = ralraRex.Common.EnumConverters;
using Logger = ralraRex.Common.Logger;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Enums;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.NortaVel.UI;
using ralraRex.CommonEx;
using System.Linq;
using System.ComponentModel;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Описание чека
    /// </summary>
    public class CHEQUE_ONLINE : ITableEditorItem, ICloneable, INotifyPropertyChanged
    {
        #region Кэшированные таблицы
        /// <summary>
        /// Является ли чек распечатанным по нажатию кнопки F9 (то есть повторной печатью эталонного чека)
        /// </summary>
        public bool PrintAsCopy { get; set; }
        /// <summary>
        /// Полное описание чека в текстовом виде
        /// </summary>
        public string FullDescription { get; set; }


        /// <summary>
        /// Exposes the SNO_TYPE field as an int. The setter casts the incoming number and stores it
        /// only if EnumDescriptionAttribute.ValidateEnum accepts it; otherwise the previous value
        /// silently stays.
        /// </summary>
        public int SNO
        {
            get { return (int)sno; }
            set
            {
                if (EnumDescriptionAttribute.ValidateEnum((SNO_TYPE)value))
                    sno = (SNO_TYPE)value;
            }
        }

        /// <summary>
        /// Returns an empty string when the backing field is null and the base table id is anything
        /// other than 45. When the id is 45, the field is returned as it is, even if it is null.
        /// </summary>
        public string InternetOrderNumber
        {
            get
            {
                if (internetOrderNumber == null && ID_TABLE_DATA_DOCUMENT_BASE != 45L)
                    return String.Empty;
                return internetOrderNumber;
            }
        }

        protected string mnemocode;
        protected DateTime date_cheque;
        protected DateTime date_modified;
        protected DateTime date_modified_state;
        protected DateTime? date_cheque_kkm;
        protected string document_state;
        protected string cheque_type;
        protected long id_user_data;
        protected long id_table_data_document_base;
        protected long id_document_base;
        protected Guid id_document_base_global;
        protected decimal summ;
        protected decimal summView;
        protected decimal sum_discount;
        protected long kkm_cheque_number;
        protected Guid id_cheque_global;
        protected long id_cheque;
        protected Guid id_cash_session_global;
        protected string barcode;
        private long id_PRISMA;

        /// <summary>
        /// Created empty for every instance. The DiscountProgramList setter can replace the whole
        /// list, including with null.
        /// </summary>
        protected List<DISCOUNT2_PROGRAM>
            _discountProgramList = new List<DISCOUNT2_PROGRAM>();
        private string _lgotaRecipeSeriaNumber;
        protected List<CHEQUE_ONLINE_PAYMENT> payments;
        protected string customer_name;
        protected DateTime endReserveDate;
        protected string number_doc;
        protected decimal _recive; // полученное количество денег от клиента
        protected int _positionCount;
        protected int _unitCount;
        protected string _discountProgramName;
        protected string _discountCardNumber;
        protected decimal _changeSum;
        protected decimal _sumWithoutDiscount;
        protected decimal _sumSK;
        /// <summary>
        /// Filled through AddPrepaymentInfo, at most one entry per source cheque item id. It is
        /// read by CalculateFields, which reserves amounts from these entries for matching items.
        /// </summary>
        private List<PrepaymentInfo> listPrepaymentInfo = new List<PrepaymentInfo>();
        protected string _fiscalSign;
        protected long _fiscalDocument;
        private UnloadState _unloadState;
        /// <summary>
        /// Read by RecalcDiscount to work out the deferred (credit) part of the cheque sum.
        /// </summary>
        protected TrustLetter _trustLetter;
        /// <summary>
        /// Re-created in the constructor and again in Clone, so that the list's validation and
        /// ListChanged handlers point at the cheque that owns it.
        /// </summary>
        private ValidatableList<CHEQUE_ONLINE_ITEM> items;
        private CHEQUE_BUYER_INFO buyerInfo;
        private SNO_TYPE sno;
        private string internetOrderNumber;
        /// <summary>
        /// External subscriber for item validation. OnValidateItem raises it with this cheque as
        /// the sender, and nothing happens when it is null.
        /// </summary>
        public ValidationHandler ValidateItem;

        #endregion

        #region Конструктор

        /// <summary>
        /// A new cheque starts in the Save state, is marked NotExported and has no items or
        /// payments. ListChanged is wired before any item can be added, so every item added through
        /// the list gets its Cheque back-reference.
        /// </summary>
        public CHEQUE_ONLINE()
        {
            DOCUMENT_STATE_ENUM = DocumentState.Save;
            _unloadState = UnloadState.NotExported;
            items = new ValidatableList<CHEQUE_ONLINE_ITEM>(OnValidateItem);
            items.ListChanged += OnItemsChanged;
            payments = new List<CHEQUE_ONLINE_PAYMENT>();
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Данные покупателя
        /// </summary>
        public CHEQUE_BUYER_INFO BuyerInfo
        {
            get { return buyerInfo; }
        }

        /// <summary>
        /// Установка данных о покупателе, чек будет сгенерирован на основе имеющихся
        /// </summary>
        public void SetByuerInfo(CHEQUE_BUYER_INFO.BuyerSex sex, CHEQUE_BUYER_INFO.BuyerAge age)
        {
            Logger.Debug(String.Format("Портрет покупателя [GUID чека={0}, Sex={1}, Age={2}]", id_cheque_global, sex, age));
            // The buyer record captures the current id_cheque_global value. Set ID_CHEQUE_GLOBAL
            // before calling this method; a later change of the id is not carried into an already
            // created buyer record.
            buyerInfo = new CHEQUE_BUYER_INFO(id_cheque_global, sex, age);
        }

        /// <summary>
        /// Handles only ItemAdded events, where NewIndex points at the inserted element. Other list
        /// changes, such as replacing an element, do not set the back-reference.
        /// </summary>
        private void OnItemsChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                items[e.NewIndex].Cheque = this;
            }
        }

        private void OnValidateItem(object sender, ValidationArgs e)
        {
            if (ValidateItem != null)
                ValidateItem(this, e);
        }
        /// <summary>
        /// 9 элемент списка
        /// Штриход
        /// </summary>
        [TableField]
        public string BARCODE
        {
            get { return barcode; }
            set { barcode = value; }
        }

        public DateTime END_RESERVE_DATE
        {
            get { return endReserveDate; }
            set { endReserveDate = value; }
        }
        public string CUSTOMER_NAME
        {
            get { return customer_name; }
            set { customer_name = value; }
        }

        private CustomerInfo customerInfo;
        /// <summary>
        /// Created lazily on first read, so callers never get null. The setter is private, so
        /// outside code can only change the existing instance.
        /// </summary>
        public CustomerInfo CustomerInfo
        {
            get
            {
                if (customerInfo == null)
                    customerInfo = new CustomerInfo();
                return customerInfo;
            }
            private set { customerInfo = value; }
        }

        public TrustLetter TrustLetter
        {
            get { return _trustLetter; }
            set
            {
                _trustLetter = value;
            }

        }

        /// <summary>
        /// 11 элемент списка
        /// Рейтинги
        /// Это расчетное поле, вычисляемое по фромуле исходя из атрибута препарата
        /// </summary>
        public decimal RATING
        {
            // Sums the RATING of every item and returns 0 when there is no item list.
            get
            {
                if (CHEQUE_ITEMS == null) return 0;
                var summa = 0.0M;
                foreach (var ch in CHEQUE_ITEMS)
                {
                    summa += ch.RATING;
                }
                return summa;
            }
        }

        public decimal SUM_SK
        {
            get
            {
                return this._sumSK;
            }
            set
            {
                _sumSK = value;
            }
        }

        /// <summary>
        /// Доступ к полному описанию чека
        /// </summary>
        /// <returns></returns>
        public string GetXmlString()
        {
            // Builds a fresh document with an "XML" root node, lets ToXml fill it, and returns the
            // markup of the whole document as a string.
            XmlDocument __xmlDocumentIssuing = new XmlDocument();
            XmlNode nodeIssuing = __xmlDocumentIssuing.AddNode("XML", null);
            ToXml(__xmlDocumentIssuing, nodeIssuing);
            return __xmlDocumentIssuing.InnerXml;
        }



        #region Поля таблицы CHEQUE и ITEM_CHEQUE
        /// <summary>
        /// 1 элемент таблицы
        /// </summary>
        [TableField]
        public string MNEMOCODE
        {
            get { return mnemocode; }
            set { mnemocode = value; }
        }

        /// <summary>
        /// 2 элемент таблицы
        /// </summary>
        [TableField]
        public DateTime DATE_CHEQUE
        {
            // The getter prefers the preferential-recipe sale date whenever it has been set (is
            // not MinValue); otherwise it returns date_cheque. The setter writes only date_cheque,
            // so a value set here can read back differently. DATE_CHEQUE_STR formats date_cheque
            // directly.
            get { return _lgotaRecipeSaleDate != DateTime.MinValue ? _lgotaRecipeSaleDate : date_cheque; }
            set { date_cheque = value; }
        }

        /// <summary>
        /// 6 элемент таблицы
        /// </summary>
        [TableField]
        public DateTime? DATE_CHEQUE_KKM
        {
            get { return date_cheque_kkm; }
            set { date_cheque_kkm = value; }
        }

        // Дата сохранения
        public DateTime DATE_OF_SALE_CHEQUE { get; set; }

        public DocumentState DOCUMENT_STATE_ENUM
        {
            // DOCUMENT_STATE_ENUM and DOCUMENT_STATE share the document_state string. This
            // property converts to and from the database store value through EnumConverters, while
            // DOCUMENT_STATE exposes the raw string.
            get { return (DocumentState)EnumConverters.EnumDescription.GetEnumFromDbStoreValue<int>(typeof(DocumentState), document_state); }
            set { document_state = EnumConverters.EnumDescription.GetEnumDbStoreValue<int>(typeof(DocumentState), (int)value); }
        }

        /// <summary>
        /// 7 элемент таблицы
        /// </summary>
        [TableField]
        public string DOCUMENT_STATE
        {
            get { return document_state; }
            set { document_state = value; }
        }

        public string DOCUMENT_STATE_NAME
        {
            get { return EnumConverters.EnumDescription.EnumToString(typeof(DocumentState), this.DOCUMENT_STATE_ENUM); }
        }

        /// <summary>
        /// 8 элемент таблицы
        /// </summary>
        [TableField]
        public DateTime DATE_MODIFIED_STATE
        {
            get { return date_modified_state; }
            set { date_modified_state = value; }
        }

        public ChequeType CHEQUE_TYPE_ENUM
        {
            // Same pattern as the document state: the typed enum view over the cheque_type string,
            // which CHEQUE_TYPE exposes raw.
            get { return (ChequeType)EnumConverters.EnumDescription.GetEnumFromDbStoreValue<int>(typeof(ChequeType), cheque_type); }
            set { cheque_type = EnumConverters.EnumDescription.GetEnumDbStoreValue<int>(typeof(ChequeType), (int)value); }
        }

        /// <summary>
        /// 9 элемент таблицы
        /// </summary>
        [TableField]
        public string CHEQUE_TYPE
        {
            get { return cheque_type; }
            set { cheque_type = value; }
        }

        public string CHEQUE_TYPE_NAME
        {
            get { return EnumConverters.EnumDescription.EnumToString(typeof(ChequeType), this.CHEQUE_TYPE_ENUM); }
        }

        /// <summary>
        /// 10 элемент таблицы
        /// </summary>
        [TableField]
        public long ID_USER_DATA
        {
            get { return id_user_data; }
            set { id_user_data = value; }
        }

        /// <summary>
        /// 12 элемент таблицы
        /// </summary>
        [TableField]
        public long ID_TABLE_DATA_DOCUMENT_BASE
        {
            get { return id_table_data_document_base; }
            set { id_table_data_document_base = value; }
        }

        /// <summary>
        /// 13 элемент таблицы
        /// </summary>
        [TableField]
        public long ID_DOCUMENT_BASE
        {
            get { return id_document_base; }
            set { id_document_base = value; }
        }

        /// <summary>
        /// 14 элемент таблицы
        /// </summary>
        [TableField]
        public Guid ID_DOCUMENT_BASE_GLOBAL
        {
            get { return id_document_base_global; }
            set { id_document_base_global = value; }
        }

        /// <summary>
        /// 15 элемент таблицы
        /// </summary>
        [TableField]
        public decimal SUMM
        {
            // The getter rounds to 2 decimals, but the field keeps full precision, and ChangeSum
            // and the credit calculation read the unrounded field. The setter raises SUMM only
            // when the value actually changes, then offers the value to SetSummView.
            get { return Utils.RoundSqlDecimal2(summ); }
            set
            {
                SetSumm(value);
                SetSummView(value);
            }
        }

        /// <summary>
        /// Сумма для отображения в интерфейсе.
        /// Используется только для отображения в интерфейсе, во всех остальных случаях использовать поле SUMM
        /// </summary>
        public decimal SUMM_VIEW
        {
            // The setter goes through SetSummView, which accepts a value only while summView is
            // still 0. Example: SUMM = 100 then SUMM = 80 leaves SUMM_VIEW at 100.
            get { return Utils.RoundSqlDecimal2(summView); }
            set { SetSummView(value); }
        }

        /// <summary>
        /// Уникальный идентификатор чека
        /// </summary>
        [TableField]
        public Guid ID_CHEQUE_GLOBAL
        {
            get { return id_cheque_global; }
            set { id_cheque_global = value; }
        }

        /// <summary>
        /// Идентификатор кассовой сессии
        /// </summary>
        [TableField]
        public Guid ID_CASH_SESSION_GLOBAL
        {
            get { return id_cash_session_global; }
            set { id_cash_session_global = value; }
        }

        /// <summary>
        /// 16 элемент таблицы
        /// </summary>
        [TableField]
        public decimal SUM_DISCOUNT
        {
            // Rounded to 2 decimals on read. The setter stores the raw value and raises no change
            // event.
            get { return Utils.RoundSqlDecimal2(sum_discount); }
            set { sum_discount = value; }
        }

        /// <summary>
        /// 17 элемент таблицы
        /// </summary>
        public long KKM_CHEQUE_NUMBER
        {
            get { return kkm_cheque_number; }
            set { kkm_cheque_number = value; }
        }

        [TableField]
        public string FISCAL_SIGN
        {
            get { return this._fiscalSign; }
            set { this._fiscalSign = value; }
        }

        [TableField]
        public long FISCAL_DOCUMENT
        {
            get { return this._fiscalDocument; }
            set { this._fiscalDocument = value; }
        }

        /// <summary>
        /// Returns the live list. Adding through it directly skips the lot merge done by
        /// AddChequeItem, but the ListChanged handler still sets the item's Cheque.
        /// </summary>
        public ValidatableList<CHEQUE_ONLINE_ITEM> CHEQUE_ITEMS
        {
            get { return items; }
        }

        /// <summary>
        /// Does nothing when there are no payments or when they already total SUMM. Otherwise it
        /// drops every cash payment and adds one cash payment that covers the gap between the
        /// target and the non-cash total left after the removal. Example: SUMM 100, card 30, cash
        /// 50, Recive 0: the sum 80 differs from 100; after removing cash, 30 is left; the new cash
        /// payment is 100 − 30 = 70.
        /// </summary>
        public void CheckPayments()
        {
            if (CHEQUE_ONLINE_PAYMENTS_SUM > 0 && (CHEQUE_ONLINE_PAYMENTS_SUM != SUMM))
            {
                RemoveAllChequePayments(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Cash);
                // Without a received amount the target is SUMM. With one, the target is the
                // received amount capped at SUMM: Recive 120 and SUMM 100 give 100, while Recive
                // 60 gives 60.
                decimal payment = Recive > 0 ? Math.Min(Recive, SUMM) : SUMM;
                AddChequePayment(new CHEQUE_ONLINE_PAYMENT(payment - CHEQUE_ONLINE_PAYMENTS_SUM, PaymentType.Cash));
            }
        }

        public IEnumerable<CHEQUE_ONLINE_PAYMENT> CHEQUE_ONLINE_PAYMENTS
        {
            get { return payments; }
        }

        /// <summary>
        /// Replaces the list object instead of clearing it. An enumerable taken earlier from
        /// CHEQUE_ONLINE_PAYMENTS keeps the old contents, and UpdateChequePaymentType is not
        /// called.
        /// </summary>
        public void ClearChequePayments()
        {
            payments = new List<CHEQUE_ONLINE_PAYMENT>();
        }

        /// <summary>
        /// Null is ignored. If a payment of the same separate type exists, only its amount grows
        /// and the incoming object is discarded, without being stamped with the cheque id or
        /// triggering a payment type update. A new type is stamped with this cheque's id, appended,
        /// and then every payment's overall type is recomputed.
        /// </summary>
        public void AddChequePayment(CHEQUE_ONLINE_PAYMENT chequePayment)
        {
            if (chequePayment == null) return;
            var findedPayment = payments.FirstOrDefault(cp => cp.SEPARATE_TYPE_ENUM == chequePayment.SEPARATE_TYPE_ENUM);
            if (findedPayment != null)
            {
                findedPayment.SUMM += chequePayment.SUMM;
                return;
            }
            chequePayment.ID_CHEQUE_GLOBAL = ID_CHEQUE_GLOBAL;
            payments.Add(chequePayment);
            UpdateChequePaymentType();
        }


        /// <summary>
        /// Null is ignored. The item is stamped with the cheque id first, then merged by lot id.
        /// Example: lot A qty 2 followed by lot A qty 1 gives a single line of qty 3, and the
        /// second object is discarded.
        /// </summary>
        public void AddChequeItem(CHEQUE_ONLINE_ITEM chequeItem)
        {
            if (chequeItem == null) return;
            chequeItem.ID_CHEQUE_GLOBAL = ID_CHEQUE_GLOBAL;
            CHEQUE_ONLINE_ITEM findedItem = items.Find(item => item.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL);
            if (findedItem != null)
            {
                findedItem.QUANTITY += chequeItem.QUANTITY;
                return;
            }
            items.Add(chequeItem);

        }

        /// <summary>
        /// Writes the cheque-level result (one type, Mixed or Unknown) into every payment's
        /// TYPE_PAYMENT_ENUM. Each payment's own SEPARATE_TYPE_ENUM is left unchanged.
        /// </summary>
        private void UpdateChequePaymentType()
        {
            var paymentType = CHEQUE_ONLINE_PAYMENT_TYPE;

            foreach (var payment in CHEQUE_ONLINE_PAYMENTS)
                payment.TYPE_PAYMENT_ENUM = paymentType;
        }

        /// <summary>
        /// Always clears first, so passing null leaves the cheque with no payments.
        /// </summary>
        public void SetChequePayments(IEnumerable<CHEQUE_ONLINE_PAYMENT> chequePayments)
        {
            ClearChequePayments();
            if (chequePayments == null) return;
            AddRangeChequePayment(chequePayments);
        }

        /// <summary>
        /// Removes by reference, then recomputes the overall type on the payments that remain.
        /// </summary>
        public void RemoveChequePayment(CHEQUE_ONLINE_PAYMENT chequePayment)
        {
            if (chequePayment == null) return;
            payments.Remove(chequePayment);
            UpdateChequePaymentType();
        }

        public void AddRangeChequePayment(IEnumerable<CHEQUE_ONLINE_PAYMENT> chequePayments)
        {
            if (chequePayments == null) return;
            foreach (var chequePayment in chequePayments)
                AddChequePayment(chequePayment);
        }

        public void AddRangeChequeItem(IEnumerable<CHEQUE_ONLINE_ITEM> chequeItems)
        {
            if (chequeItems == null) return;
            foreach (var chequeItem in chequeItems)
                AddChequeItem(chequeItem);
        }

        /// <summary>
        /// The ToList snapshot is needed because RemoveChequePayment changes payments while the
        /// loop runs. Iterating the live Where query would make the list enumerator throw.
        /// </summary>
        public void RemoveAllChequePayments(Func<CHEQUE_ONLINE_PAYMENT, bool> action)
        {
            foreach (var chequePayment in payments.Where(action).ToList())
                RemoveChequePayment(chequePayment);
        }

        /// <summary>
        /// 18 элемент таблицы
        /// </summary>
        [TableField]
        public DateTime DATE_MODIFIED
        {
            get { return date_modified; }
            set { date_modified = value; }
        }

        /// <summary>
        /// 19 элемент таблицы
        /// </summary>
        [TableField]
        public long ID_CHEQUE
        {
            get { return id_cheque; }
            set { id_cheque = value; }
        }

        public string DATE_CHEQUE_STR
        {
            // Formats the date_cheque field directly, so unlike DATE_CHEQUE it ignores the
            // preferential-recipe sale date.
            get { return date_cheque.ToString("dd.MM.yyyy HH:mm"); }
        }

        public string END_RESERVE_DATE_STR
        {
            // Returns an empty string when no reserve end date is set (MinValue).
            get { return endReserveDate == DateTime.MinValue ? string.Empty : endReserveDate.ToString("dd.MM.yyyy HH:mm"); }
        }

        public string NUMBER_DOC
        {
            get { return number_doc; }
            set { number_doc = value; }
        }

        public decimal Recive
        {
            get { return _recive; }
            set { _recive = value; }
        }

        public int PositionCount
        {
            // PositionCount is the number of item lines, while UnitCount, just below, is the sum
            // of their quantities; both are 0 when there is no item list.
            get { return items != null ? items.Count : 0; }
        }

        public decimal UnitCount
        {
            get { return items != null ? items.Sum(item => item.QUANTITY) : 0; }
        }

        public string DiscountProgramName
        {
            get
            {
                return String.Empty;
            }
        }

        public string DiscountCardNumber
        {
            get
            {
                if (DiscountProgramName == String.Empty)
                {
                    _discountCardNumber = string.Empty;
                    return _discountCardNumber;
                }
                return _discountCardNumber;
            }
            set { _discountCardNumber = value; }
        }

        public decimal ChangeSum
        {
            get
            {
                // Received money plus credit plus prepayment minus the unrounded sum, floored at
                // 0. Example: summ 95.40, Recive 100, no credit or prepayment: 4.60. With Recive
                // 90 the result is 0, not −5.40.
                decimal change = Recive + SUM_CREDIT - summ + SUM_PREPAYMENT;
                return change >= 0 ? change : 0;
            }
        }

        public decimal SumWithoutDiscount
        {
            get
            {
                return this._sumWithoutDiscount;
            }
        }

        /// <summary>
        /// Рассчитывает значения полей, с которыми не будут работать старые кассы
        /// Этот метод нужно вызывать перед сохранением в БД, иначе значения будут не правильными!
        /// </summary>
        public void CalculateFields()
        {
            // сумма документа
            decimal docSum = 0;
            // скидка документа
            decimal docDiscount = 0;
            // сумма без скидки
            decimal docSumWithoutDisc = 0;
            // Totals are rebuilt only for Sale, Return or Unknown cheques. For cash in and out SUMM,
            // SUM_DISCOUNT and the sum without discount keep whatever they already hold.
            if (items != null)
            {
                if (CHEQUE_TYPE_ENUM == ChequeType.Sale || CHEQUE_TYPE_ENUM == ChequeType.Return || CHEQUE_TYPE_ENUM == ChequeType.Unknown)
                {
                    // ClearReserv runs on every registered prepayment before the item loop, and
                    // each item then calls AddReserv again through
                    // ApplyPrepaymentListToChequeItem. This way each call of CalculateFields
                    // starts from the state ClearReserv leaves.
                    listPrepaymentInfo.ForEach(pi => pi.ClearReserv());
                    foreach (CHEQUE_ONLINE_ITEM rKo in items)
                    {
                        // The back-reference is set again before the item's own calculation, so
                        // each item calculates while linked to this cheque.
                        rKo.Cheque = this;
                        rKo.CalculateFields();
                        // Each line amount is rounded to 2 decimals before it is added. The sum
                        // without discount uses the rounded VAT-inclusive lot price times
                        // quantity: price 10.50 × qty 3 adds 31.50.
                        docSumWithoutDisc += Utils.RoundSqlDecimal2(rKo.LOT_PRICE_VAT) * rKo.QUANTITY;
                        docSum += Utils.RoundSqlDecimal2(rKo.SUMM);
                        docDiscount += Utils.RoundSqlDecimal2(rKo.SUMM_DISCOUNT);
                        // Runs after the item's own CalculateFields, because
                        // ApplyPrepaymentToChequeItem caps the reserved amount by the item's
                        // freshly calculated SUMM.
                        ApplyPrepaymentListToChequeItem(rKo, listPrepaymentInfo);
                    }
                    _sumWithoutDiscount = docSumWithoutDisc;
                    sum_discount = docDiscount;
                    // The total goes through the SUMM property, so it raises a change event and
                    // may set SUMM_VIEW. The discount and the sum without discount are written to
                    // their fields directly, with no event.
                    SUMM = docSum;
                }
            }
            // Runs for any cheque type. LGOTA_RECIPE_CREDIT is a percentage, and the credit
            // payment is replaced with ceiling(summ × percent) / 100. Example: summ 123.45 at 50%
            // gives 6172.5, ceiling 6173, so the credit is 61.73.
            if (LGOTA_RECIPE_CREDIT != 0)
            {
                RemoveAllChequePayments(c => c.SEPARATE_TYPE_ENUM == PaymentType.Credit);
                AddChequePayment(new CHEQUE_ONLINE_PAYMENT((Math.Ceiling(summ * LGOTA_RECIPE_CREDIT) / 100), PaymentType.Credit));
            }
        }

        /// <summary>
        /// Raises the SUMM change event only when the new value differs from the stored one.
        /// </summary>
        private void SetSumm(decimal sum)
        {
            if (summ > sum || summ < sum)
            {
                summ = sum;
                OnPropertyChanged(new PropertyChangedEventArgs("SUMM"));
            }
        }

        private void SetSummView(decimal sum)
        {
            // Takes a value only while summView is still 0. After that, neither SUMM nor SUMM_VIEW
            // can change it until it is 0 again.
            if (summView == 0)
            {
                summView = sum;
                OnPropertyChanged(new PropertyChangedEventArgs("SUMM_VIEW"));
            }
        }

        /// <summary>
        /// Adds all payment amounts first and rounds the total once, rather than rounding each
        /// amount.
        /// </summary>
        public decimal CHEQUE_ONLINE_PAYMENTS_SUM
        {
            get
            {
                decimal paymentSum = 0;
                foreach (CHEQUE_ONLINE_PAYMENT payment in CHEQUE_ONLINE_PAYMENTS)
                    paymentSum += payment.SUMM;
                return Utils.RoundSqlDecimal2(paymentSum);
            }
        }

        /// <summary>
        /// False when there are no payments. Otherwise true only when some payment is not a card
        /// payment and the payments do not total SUMM.
        /// </summary>
        public bool HAS_ACTIVE_NOT_CARD_PAYMENTS
        {
            get
            {
                if (!CHEQUE_ONLINE_PAYMENTS.Any()) return false;
                bool hasActive = CHEQUE_ONLINE_PAYMENTS.Any(cp => cp.SEPARATE_TYPE_ENUM != PaymentType.Card);
                return hasActive && (CHEQUE_ONLINE_PAYMENTS_SUM != SUMM);
            }
        }

        /// <summary>
        /// Same rule as above, but it looks for any payment that is not a cash payment.
        /// </summary>
        public bool HAS_ACTIVE_NOT_CASH_PAYMENTS
        {
            get
            {
                if (!CHEQUE_ONLINE_PAYMENTS.Any()) return false;
                bool hasActive = CHEQUE_ONLINE_PAYMENTS.Any(cp => cp.SEPARATE_TYPE_ENUM != PaymentType.Cash);
                return hasActive && (CHEQUE_ONLINE_PAYMENTS_SUM != SUMM);
            }
        }

        public string CHEQUE_ONLINE_PAYMENT_TYPE_NAME
        {
            get { return EnumConverters.EnumDescription.EnumToString(typeof(PaymentType), this.CHEQUE_ONLINE_PAYMENT_TYPE); }
        }

        /// <summary>
        /// Distinct separate types are collected only from payments with a positive amount: exactly
        /// one gives that type, several give Mixed, none gives Unknown. Example: cash 50 plus card
        /// 0 gives Cash; cash 50 plus card 20 gives Mixed.
        /// </summary>
        public PaymentType CHEQUE_ONLINE_PAYMENT_TYPE
        {
            get
            {
                if (CHEQUE_ONLINE_PAYMENTS == null) return PaymentType.Unknown;
                // Exception to the positive-amount rule: a single payment whose rounded total is 0
                // still reports its own type instead of Unknown.
                if (CHEQUE_ONLINE_PAYMENTS.Count() == 1 && CHEQUE_ONLINE_PAYMENTS_SUM == 0) return CHEQUE_ONLINE_PAYMENTS.First().SEPARATE_TYPE_ENUM;
                IList<PaymentType> paymentTypes = new List<PaymentType>();
                foreach (CHEQUE_ONLINE_PAYMENT chequePayment in CHEQUE_ONLINE_PAYMENTS)
                {
                    if (!paymentTypes.Contains(chequePayment.SEPARATE_TYPE_ENUM) && chequePayment.SUMM > 0)
                        paymentTypes.Add(chequePayment.SEPARATE_TYPE_ENUM);
                }
                if (paymentTypes.Count == 1) return paymentTypes[0];
                if (paymentTypes.Count > 1) return PaymentType.Mixed;
                return PaymentType.Unknown;
            }
        }

        /// <summary>
        /// Сумма наличных денег
        /// </summary>
        public decimal SUM_CASH
        {
            get
            {
                if (CHEQUE_ONLINE_PAYMENTS == null) return 0;
                // Adds the cash payment amounts and then rounds to 2 decimals. SUM_CARD and
                // SUM_CREDIT below follow the same pattern for card and credit payments.
                return Utils.RoundSqlDecimal2(CHEQUE_ONLINE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM == PaymentType.Cash)
                    .Sum(p => p.SUMM));
            }
        }

        /// <summary>
        /// Сумма оплаты по банковской карте
        /// </summary>
        public decimal SUM_CARD
        {
            get
            {
                if (CHEQUE_ONLINE_PAYMENTS == null) return 0;
                return Utils.RoundSqlDecimal2(CHEQUE_ONLINE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM == PaymentType.Card)
                    .Sum(p => p.SUMM));
            }
        }

        public decimal SUM_PREPAYMENT
        {
            get
            {
                // Sums the amounts that ApplyPrepaymentToChequeItem reserved on items. Items
                // without a prepayment source add 0, and the total is not rounded.
                return CHEQUE_ITEMS.Sum(ci => ci.PREPAYMENTSOURCE == null ? 0 : ci.PREPAYMENTSOURCE.Summ);
            }
        }

        /// <summary>
        /// Сумма кредита
        /// </summary>
        public decimal SUM_CREDIT
        {
            get
            {
                if (CHEQUE_ONLINE_PAYMENTS == null) return 0;
                return Utils.RoundSqlDecimal2(CHEQUE_ONLINE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM == PaymentType.Credit)
                    .Sum(p => p.SUMM));
            }
        }

        #region Поле таблицы ИНФОРМАЦИЯ О ЧЕКАХ
        /// <summary>
        /// Идентификатор таблицы Приема на реализацию, у которой был найден препарат с минимальным сроком годности
        /// </summary>
        public long ID_PRISMA
        {
            get { return id_PRISMA; }
            set { id_PRISMA = value; }
        }

        #endregion

        #endregion

        #region Create XML

        /// <summary>
        /// Optional nodes are written only when they carry a value: a non-empty base global id, a
        /// cheque register date, a non-empty customer name, and a reserve end date other than
        /// MinValue. DATE_CHEQUE goes through the property, so the preferential-recipe sale date
        /// wins when set, and SNO is written as a long.
        /// </summary>
        public void ToXml(XmlDocument doc, XmlNode root)
        {
            root.AddNode("ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL);
            root.AddNode("DATE_CHEQUE", DATE_CHEQUE);
            root.AddNode("DOCUMENT_STATE", document_state);
            root.AddNode("DATE_MODIFIED_STATE", DATE_MODIFIED_STATE);
            root.AddNode("CHEQUE_TYPE", cheque_type);
            root.AddNode("ID_USER_DATA", ID_USER_DATA);
            root.AddNode("ID_TABLE_DATA_DOCUMENT_BASE", ID_TABLE_DATA_DOCUMENT_BASE);
            root.AddNode("ID_DOCUMENT_BASE", ID_DOCUMENT_BASE);
            if (ID_DOCUMENT_BASE_GLOBAL != Guid.Empty)
                root.AddNode("ID_DOCUMENT_BASE_GLOBAL", ID_DOCUMENT_BASE_GLOBAL);
            root.AddNode("SUMM", SUMM);
            root.AddNode("SUM_DISCOUNT", SUM_DISCOUNT);
            root.AddNode("KKM_CHEQUE_NUMBER", KKM_CHEQUE_NUMBER);
            root.AddNode("DATE_MODIFIED", DATE_MODIFIED);
            root.AddNode("MNEMOCODE", MNEMOCODE);
            root.AddNode("ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL);
            root.AddNode("ID_CASH_SESSION_GLOBAL", ID_CASH_SESSION_GLOBAL);
            root.AddNode("ID_PRISMA", ID_PRISMA);
            root.AddNode("IS_FAULTY", IS_FAULTY);
            root.AddNode("SNO", (long)SNO);
            root.AddNode("FISCAL_SIGN", FISCAL_SIGN);
            root.AddNode("FISCAL_DOCUMENT", FISCAL_DOCUMENT);
            root.AddNode("IS_LGOTA_RECIPE", IsLgotaRecipe);
            root.AddNode("LGOTA_RECIPE_CREDIT", LGOTA_RECIPE_CREDIT);
            if (DATE_CHEQUE_KKM.HasValue)
                root.AddNode("DATE_CHEQUE_KKM", DATE_CHEQUE_KKM.Value);
            if (!String.IsNullOrEmpty(CUSTOMER_NAME))
                root.AddNode("CUSTOMER_NAME", CUSTOMER_NAME);
            if (END_RESERVE_DATE != DateTime.MinValue)
                root.AddNode("END_RESERVE_DATE", END_RESERVE_DATE);


            #region Статус проверки чека в онлайне сохраняем в xml формате, чтобы удобно его читать
            // The stored response must be well-formed XML, otherwise LoadXml throws and nothing
            // after this point is written. A null XmlResolver keeps external resources from being
            // resolved. ImportNode is needed because a node from another XmlDocument cannot be
            // appended directly.
            if (!String.IsNullOrEmpty(this.ONLINE_FISCAL_RESPONSE))
            {
                var responseDoc = new XmlDocument();
                responseDoc.XmlResolver = null;
                responseDoc.LoadXml(this.ONLINE_FISCAL_RESPONSE);
                var onlineResponseStatusNode = root.AddNode("ONLINE_FISCAL_RESPONSE");
                XmlNode importNode = doc.ImportNode(responseDoc.DocumentElement, true);
                onlineResponseStatusNode.AppendChild(importNode);
            }
            #endregion


            if (CHEQUE_ITEMS != null)
            {
                // The preferential-recipe flag is read once and passed to every item. Serialising
                // also stamps each item with this cheque and its id, so ToXml changes the items as
                // a side effect.
                bool isLgotaRecipe = IsLgotaRecipe;
                XmlNode chequeRoot = root.AddNode("CHEQUE_ITEMS", null);
                foreach (CHEQUE_ONLINE_ITEM chequeItem in CHEQUE_ITEMS)
                {
                    chequeItem.Cheque = this;
                    chequeItem.ID_CHEQUE_GLOBAL = ID_CHEQUE_GLOBAL;
                    XmlNode chequeItemRoot = chequeRoot.AddNode("CHEQUE_ITEM", null);
                    chequeItem.ToXml(doc, chequeItemRoot, isLgotaRecipe);
                }
            }

            // Payments are written as they stand; their overall type is not recomputed here.
            if (CHEQUE_ONLINE_PAYMENTS != null)
            {
                XmlNode chequePaymentRoot = root.AddNode("CHEQUE_PAYMENT_ITEMS", null);
                foreach (CHEQUE_ONLINE_PAYMENT payment in CHEQUE_ONLINE_PAYMENTS)
                {
                    XmlNode chequePaymentItemRoot = chequePaymentRoot.AddNode("CHEQUE_PAYMENT_ITEM", null);
                    payment.ToXml(doc, chequePaymentItemRoot);
                }
            }
        }

        #endregion

        #region Процедуры

        /// <summary>
        /// MemberwiseClone copies every field shallowly. Then items and payments are rebuilt from
        /// cloned elements, with handlers bound to the clone and ValidateItem cleared. Items go
        /// through the list, so each one links to the clone. Payments go through AddChequePayment,
        /// so they get the clone's id and same-type entries merge. Other references, such as the
        /// buyer info, trust letter, customer info, discount program list, prepayment info list and
        /// PropertyChanged subscribers, remain shared with the original.
        /// </summary>
        public object Clone()
        {
            var clone = (CHEQUE_ONLINE)MemberwiseClone();
            clone.ValidateItem = null;
            clone.items = new ValidatableList<CHEQUE_ONLINE_ITEM>(clone.OnValidateItem);
            clone.items.ListChanged += clone.OnItemsChanged;
            foreach (var chequeItem in items)
                clone.items.Add((CHEQUE_ONLINE_ITEM)chequeItem.Clone());
            clone.ClearChequePayments();
            foreach (var chequePayment in CHEQUE_ONLINE_PAYMENTS)
                clone.AddChequePayment((CHEQUE_ONLINE_PAYMENT)chequePayment.Clone());
            return clone;
        }


        /// <summary>
        /// A lazy iterator that is evaluated again on each enumeration. It walks every item's
        /// discount entries and yields one only if no earlier yielded entry shares a non-empty
        /// card, insurance policy or program global id with it. Example: two items both carrying
        /// program P yield only the first entry.
        /// </summary>
        public IEnumerable<DISCOUNT2_MAKE_ITEM> DiscountList
        {
            get
            {
                List<DISCOUNT2_MAKE_ITEM> result = new List<DISCOUNT2_MAKE_ITEM>();
                foreach (var chequeItem in this.CHEQUE_ITEMS)
                {
                    foreach (var dmi in chequeItem.Discount2MakeItemList)
                    {
                        var dmi2Compare = dmi;
                        // A match on any one of the three ids is enough. An empty Guid on the
                        // incoming entry never counts as a match for that id.
                        var matchedItem = result.Find(inf => (dmi2Compare.ID_DISCOUNT2_CARD_GLOBAL != Guid.Empty && dmi2Compare.ID_DISCOUNT2_CARD_GLOBAL == inf.ID_DISCOUNT2_CARD_GLOBAL)
                            || (dmi2Compare.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL != Guid.Empty && dmi2Compare.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL == inf.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL)
                            || (dmi2Compare.ID_DISCOUNT2_PROGRAM_GLOBAL != Guid.Empty && dmi2Compare.ID_DISCOUNT2_PROGRAM_GLOBAL == inf.ID_DISCOUNT2_PROGRAM_GLOBAL));
                        if (matchedItem != null)
                            continue;
                        result.Add(dmi);
                        yield return dmi;
                    }
                }                
            }
        }

        /// <summary>
        /// Списочный рецепт
        /// </summary>
        public string LGOTA_RECIPE_SERIA_NUMBER
        {
            get { return _lgotaRecipeSeriaNumber; }
            set { _lgotaRecipeSeriaNumber = value; }
        }

        public bool IS_FAULTY { get; set; }

        public string UnloadStateText
        {
            get
            {
                return _unloadState.GetEnumDescription();
            }
        }

        /// <summary>
        /// The setter raises change events for both UnloadState and UnloadStateText every time,
        /// even when the value is unchanged, so bound text refreshes too.
        /// </summary>
        public UnloadState UnloadState
        {
            get
            {
                return _unloadState;
            }
            set
            {
                _unloadState = value;
                OnPropertyChanged(new PropertyChangedEventArgs("UnloadState"));
                OnPropertyChanged(new PropertyChangedEventArgs("UnloadStateText"));

            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        ~CHEQUE_ONLINE()
        {
            PropertyChanged = null;
        }

        #endregion

        #endregion

        #region Поля FROM LGOTA_RECIPE

        /// <summary>
        /// Является ли чек льготным рецептом
        /// </summary>
        public bool IsLgotaRecipe
        {
            // True when the recipe series number is non-empty. ToXml passes this flag to each item
            // and also writes it as IS_LGOTA_RECIPE.
            get { return !String.IsNullOrEmpty(LGOTA_RECIPE_SERIA_NUMBER); }
        }

        /// <summary>
        /// Кредит, предоставляемый пользователем по льготному рецепту, в процентах
        /// </summary>
        public byte LGOTA_RECIPE_CREDIT
        {
            // A byte, so the range is 0–255. CalculateFields treats it as a percentage of the sum
            // and rebuilds the credit payment only when it is non-zero.
            get { return _lgotaRecipeCredit; }
            set { _lgotaRecipeCredit = value; }
        }

        private byte _lgotaRecipeCredit;

        /// <summary>
        /// Дата продажи из таблицы льготных рецептов (в таблице cheque подразумевается использовать DATE_CHEQUE)
        /// </summary>		
        public DateTime LgotaRecipeSaleDate
        {
            get { return _lgotaRecipeSaleDate; }
            set { _lgotaRecipeSaleDate = value; }
        }

        private DateTime _lgotaRecipeSaleDate;
        #endregion

        public int BONUS
        {
            get
            {
                // BONUS is an integer sum over items. BONUS_SUM below converts it to decimal and
                // adds the margin and provisor bonuses.
                return this.CHEQUE_ITEMS.Sum(chequeItem => chequeItem.BONUS);
            }
        }



        public decimal MARGIN_BONUS
        {
            get
            {
                return this.CHEQUE_ITEMS.Sum(chequeItem => chequeItem.MARGIN_BONUS);
            }
        }

        public decimal BONUS_PROVISOR
        {
            get
            {
                return this.CHEQUE_ITEMS.Sum(chequeItem => chequeItem.BONUS_PROVISOR);
            }
        }

        public decimal BONUS_SUM
        {
            get
            {
                return Convert.ToDecimal(BONUS) + MARGIN_BONUS + BONUS_PROVISOR;
            }
        }

        /// <summary>
        /// Входящий номер документа
        /// </summary>
        public string INCOMING_NUMBER { get; set; }

        /// <summary>
        /// GM карта 
        /// </summary>
        public string GM_CARD { get; set; }

        private bool giveLife;

        public bool GiveLife
        {
            get
            {
                return giveLife;
            }
            set
            {
                giveLife = value;
            }
        }

        /// <summary>
        /// The deferred part is a percentage of SUMM when the trust letter gives a non-zero
        /// percent, its fixed sum otherwise, and 0 without a letter. The card payment is capped at
        /// SUMM minus deferral, and an existing cash payment takes the remainder; cash is never
        /// created here. A zero remainder removes cash, and an existing credit payment is set to
        /// the deferral. Example: SUMM 200 at 25% gives deferral 50; card 100 leaves cash 50 and
        /// credit 50.
        /// </summary>
        public void RecalcDiscount()
        {
            decimal deferralSum = 0;
            if (TrustLetter != null)
            {
                if (TrustLetter.PercentPayCredit != 0)
                    deferralSum = ((this.SUMM * TrustLetter.PercentPayCredit) / 100);
                else
                    deferralSum = TrustLetter.SumPayCredit;
            }

            var paymentSourceCard = CHEQUE_ONLINE_PAYMENTS.FirstOrDefault(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Card);
            decimal paymentSumCard = 0;
            if (paymentSourceCard != null)
            {
                paymentSumCard = paymentSourceCard.SUMM;
            }

            // paymentSumCard keeps the card amount read before this cap. Example: SUMM 200,
            // deferral 50, card 180: the card becomes 150, but the checks below still see 200 − 50
            // − 180 = −30, so the cash payment is left as it is.
            if ((this.SUMM - deferralSum - paymentSumCard) < 0 && paymentSourceCard != null)
            {
                paymentSourceCard.SUMM = this.SUMM - deferralSum;
            }

            if ((this.SUMM - deferralSum  - paymentSumCard) > 0)
            {
                var paymentSource = CHEQUE_ONLINE_PAYMENTS.FirstOrDefault(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Cash);
                if (paymentSource != null)
                {
                    paymentSource.SUMM = this.SUMM - deferralSum  - paymentSumCard;
                }
            }
            else if ((SUMM - deferralSum - paymentSumCard) == 0)
            {
                RemoveAllChequePayments(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Cash);
            }

            var paymentSource2 = CHEQUE_ONLINE_PAYMENTS.FirstOrDefault(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Credit);
            if (paymentSource2 != null)
            {
                paymentSource2.SUMM = deferralSum;
            }
        }

        public bool IsInternetOrder
        {
            get
            {
                // True when at least one item carries the internet-order flag, for example after
                // MarkItemsAsInternetOrder.
                return CHEQUE_ITEMS.Any(ci => ci.IsInternetOrder);
            }
        }

        /// <summary>
        /// Returns nothing; its only effect is the IsInternetOrder flag on the items, which the
        /// cheque-level IsInternetOrder property then reports.
        /// </summary>
        public void MarkItemsAsInternetOrder()
        {
            // Applies to documents whose base table id is 45 or 59. For ids 2 and 8 it applies
            // only when NortavelBL confirms the document. The NortavelBL lookup runs only for ids
            // 2 and 8, because the && short-circuits. Items are only ever marked, never unmarked.
            if (this.id_table_data_document_base == 45L ||
                this.id_table_data_document_base == 59L ||
                (this.id_table_data_document_base == 2L && new NortavelBL(MultiServerBL.ServerConnectionString).IsDocumentFromNortaVel(this.ID_DOCUMENT_BASE, 2L)) ||
                (this.id_table_data_document_base == 8L && new NortavelBL(MultiServerBL.ServerConnectionString).IsDocumentFromNortaVel(this.ID_DOCUMENT_BASE, 8L)))
                this.CHEQUE_ITEMS.ForEach(item => item.IsInternetOrder = true);
        }

        /// <summary>
        /// Список дисконтных программ, примененных к чеку
        /// </summary>
        public List<DISCOUNT2_PROGRAM> DiscountProgramList
        {
            get
            {
                return _discountProgramList;
            }
            set
            {
                _discountProgramList = value;
            }
        }

        /// <summary>
        /// XOR-combines the cheque id with each item's lot, quantity and price hashes and each
        /// discount entry's amount and barcode. XOR does not depend on order, so reordering items
        /// keeps the hash, and two identical discount entries on one item cancel each other. A null
        /// barcode hashes as an empty string.
        /// </summary>
        public override int GetHashCode()
        {
            int result;
            result = ID_CHEQUE_GLOBAL.GetHashCode();

            foreach (CHEQUE_ONLINE_ITEM chequeItem in CHEQUE_ITEMS)
            {
                result ^= chequeItem.ID_LOT_GLOBAL.GetHashCode()
                        ^ chequeItem.QUANTITY.GetHashCode()
                        ^ chequeItem.PRICE.GetHashCode();
                if (chequeItem.Discount2MakeItemList == null) continue;
                foreach (var dmi in chequeItem.Discount2MakeItemList)
                {
                    result ^= dmi.AMOUNT.GetHashCode() ^ (dmi.BARCODE ?? String.Empty).GetHashCode();
                }
            }

            return result;
        }



        /// <summary>
        /// HasPrepaymentItems looks for lines flagged as prepayments. HasPrepayedItems, below,
        /// looks for lines that draw on a prepayment through PREPAYMENTSOURCE.
        /// </summary>
        public bool HasPrepaymentItems()
        {
            return this.CHEQUE_ITEMS.Any(i => i.ISPREPAYMENT);
        }

        public bool HasPrepayedItems()
        {
            return this.CHEQUE_ITEMS.Any(i => i.PREPAYMENTSOURCE != null);
        }

        public string IS_PREPAYMENT_STR
        {
            get
            {
                if (this.HasPrepaymentItems())
                    return "Да";
                else
                    return "Нет";
            }

        }

        /// <summary>
        /// True when the cheque has no item lines, whatever payments it holds.
        /// </summary>
        public bool Empty()
        {
            return this.CHEQUE_ITEMS.Count == 0;
        }

        public decimal SumUsedAsPrepayment
        {
            get
            {
                // Sums PREPAYMENTDEST amounts. This is the other side of SUM_PREPAYMENT, which
                // reads PREPAYMENTSOURCE.
                return this.CHEQUE_ITEMS.Sum(i => i.PREPAYMENTDEST == null ? 0 : i.PREPAYMENTDEST.Summ);
            }
        }

        public CHEQUE_ONLINE ChequeBase { get; set; }

        /// <summary>
        /// Tries the prepayments in list order. The first one that yields a positive amount
        /// reserves it and stops the search, so each item draws from at most one prepayment. A
        /// matching prepayment with no sum left still sets a zero source on the item, which a later
        /// matching entry can overwrite.
        /// </summary>
        private void ApplyPrepaymentListToChequeItem(CHEQUE_ONLINE_ITEM item, IEnumerable<PrepaymentInfo> list)
        {
            foreach (PrepaymentInfo info in list)
            {
                var summ = ApplyPrepaymentToChequeItem(item, info.ActualSum, info.VatSal, info.IdChequeItemSourceGlobal, info.IdLotGlobal);
                if (summ > 0)
                {
                    info.AddReserv(summ);
                    break;
                }
            }
        }

        /// <summary>
        /// Leaves the item untouched and returns 0 when the VAT rate differs or, if a lot id is
        /// given, when the lot differs. Otherwise it replaces the item's prepayment source with
        /// min(available, item sum). Example: 300 available against an item of 120 reserves 120; 50
        /// available reserves 50.
        /// </summary>
        private decimal ApplyPrepaymentToChequeItem(CHEQUE_ONLINE_ITEM item, decimal maxSumm, int vat, Guid source, Guid? idLotGlobal)
        {
            if (item.VAT_SAL != vat)
                return 0;
            if (idLotGlobal != null)
            {
                if (idLotGlobal.Value != item.ID_LOT_GLOBAL)
                    return 0;
            }
            item.PREPAYMENTSOURCE = new PrepaymentSource()
                {
                    PrepaymentItemSource =  source,
                    PrepaymentItemDestination = item.ID_CHEQUE_ITEM_GLOBAL,
                    Summ = Math.Min(maxSumm, item.SUMM)
                };

            return item.PREPAYMENTSOURCE.Summ;

        }



        public void ClearPrepaymentInfoList()
        {
            listPrepaymentInfo.Clear();
        }

        /// <summary>
        /// Deduplicates by source cheque item id: a later info for the same source is ignored, and
        /// the first one registered is kept.
        /// </summary>
        public void AddPrepaymentInfo(PrepaymentInfo pInfo)
        {
            if (!listPrepaymentInfo.Any(pi => pi.IdChequeItemSourceGlobal == pInfo.IdChequeItemSourceGlobal))
                listPrepaymentInfo.Add(pInfo);
        }

        public DateTime MAX_DELIVERY_DAY { get; set; }

        /// <summary>
        /// Raw XML text; ToXml parses it and embeds it under ONLINE_FISCAL_RESPONSE when it is
        /// non-empty.
        /// </summary>
        public string ONLINE_FISCAL_RESPONSE { get; set; }
    }
}
