using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ralraRex.ARMCommon;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Чек рабочего места кассира: позиции, оплаты и итоги. Итоги считает CalculateFields:
    /// сумма и скидка чека — по позициям (чек без позиций — внесение, изъятие — сохраняет
    /// заданную сумму), суммы наличными, картой, в кредит и предоплатой — по оплатам.
    /// </summary>
    public class CHEQUE : ICloneable
    {
        private List<CHEQUE_PAYMENT> _payments = new List<CHEQUE_PAYMENT>();

        public CHEQUE()
        {
            ID_CHEQUE_GLOBAL = Guid.NewGuid();
            CHEQUE_ITEMS = new List<CHEQUE_ITEM>();
            CHEQUE_TYPE_ENUM = ChequeType.Sale;
            DOCUMENT_STATE_ENUM = DocumentState.Save;
        }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public Guid ID_CASH_SESSION_GLOBAL { get; set; }

        public long ID_USER_DATA { get; set; }

        /// <summary>Документ-основание (чек продажи для возврата).</summary>
        public Guid ID_DOCUMENT_BASE_GLOBAL { get; set; }

        public long ID_TABLE_DATA_DOCUMENT_BASE { get; set; }

        public DateTime DATE_CHEQUE { get; set; }

        public DateTime DATE_MODIFIED_STATE { get; set; }

        /// <summary>Дата чека по часам ККМ.</summary>
        public DateTime DATE_CHEQUE_KKM { get; set; }

        /// <summary>Дата чека продажи (для возврата).</summary>
        public DateTime DATE_OF_SALE_CHEQUE { get; set; }

        /// <summary>Код типа чека.</summary>
        public string CHEQUE_TYPE { get; set; }

        public ChequeType CHEQUE_TYPE_ENUM
        {
            get { return EnumStoreValue.FromStore(CHEQUE_TYPE, ChequeType.Sale); }
            set { CHEQUE_TYPE = EnumStoreValue.ToStore(value); }
        }

        /// <summary>Код состояния чека.</summary>
        public string DOCUMENT_STATE { get; set; }

        public DocumentState DOCUMENT_STATE_ENUM
        {
            get { return EnumStoreValue.FromStore(DOCUMENT_STATE, DocumentState.Save); }
            set { DOCUMENT_STATE = EnumStoreValue.ToStore(value); }
        }

        /// <summary>Номер чека в ККМ.</summary>
        public long KKM_CHEQUE_NUMBER { get; set; }

        /// <summary>Фискальный признак документа.</summary>
        public string FISCAL_SIGN { get; set; }

        /// <summary>Номер фискального документа.</summary>
        public long FISCAL_DOCUMENT { get; set; }

        /// <summary>Система налогообложения (0 — не задана).</summary>
        public int SNO { get; set; }

        /// <summary>Чек только в электронном виде.</summary>
        public bool? IS_ONLINE { get; set; }

        /// <summary>Печатать как копию.</summary>
        public bool PrintAsCopy { get; set; }

        public string CUSTOMER_NAME { get; set; }

        /// <summary>Серия и номер льготного рецепта.</summary>
        public string LGOTA_RECIPE_SERIA_NUMBER { get; set; }

        /// <summary>Сумма к возмещению по льготному рецепту.</summary>
        public decimal LGOTA_RECIPE_CREDIT { get; set; }

        public bool IsLgotaRecipe
        {
            get { return !string.IsNullOrEmpty(LGOTA_RECIPE_SERIA_NUMBER); }
        }

        /// <summary>Описания товаров, печатаемые после чека.</summary>
        public string FullDescription { get; set; }

        public List<CHEQUE_ITEM> CHEQUE_ITEMS { get; private set; }

        public IEnumerable<CHEQUE_PAYMENT> CHEQUE_PAYMENTS
        {
            get { return _payments; }
        }

        /// <summary>Сумма чека со скидкой.</summary>
        public decimal SUMM { get; set; }

        /// <summary>Скидка по чеку.</summary>
        public decimal SUM_DISCOUNT { get; private set; }

        /// <summary>Сумма чека без скидки.</summary>
        public decimal SumWithoutDiscount { get; private set; }

        public decimal SUM_CASH { get; private set; }

        public decimal SUM_CARD { get; private set; }

        public decimal SUM_CREDIT { get; private set; }

        public decimal SUM_PREPAYMENT { get; private set; }

        /// <summary>Сумма к возмещению страховой компанией.</summary>
        public decimal SUM_SK { get; set; }

        /// <summary>Сумма оплат чека.</summary>
        public decimal CHEQUE_PAYMENTS_SUM
        {
            get { return _payments.Sum(p => p.SUMM); }
        }

        /// <summary>Сумма позиций, оплаченная ранее внесённой предоплатой.</summary>
        public decimal SumUsedAsPrepayment
        {
            get { return CHEQUE_ITEMS.Where(i => i.PREPAYMENTDEST != null).Sum(i => i.PREPAYMENTDEST.Summ); }
        }

        /// <summary>
        /// В чеке есть позиции, связанные с предоплатой (зачтённой или зачитываемой).
        /// </summary>
        public bool HasPrepaymentItems()
        {
            return CHEQUE_ITEMS.Any(i => i.PREPAYMENTDEST != null || i.PREPAYMENTSOURCE != null);
        }

        /// <summary>Получено от покупателя наличными.</summary>
        public decimal Recive { get; set; }

        /// <summary>Сдача: полученное сверх оплаты наличными.</summary>
        public decimal ChangeSum
        {
            get { return Recive > SUM_CASH ? Recive - SUM_CASH : 0m; }
        }

        /// <summary>
        /// Вид оплаты чека по его оплатам: один вид — он сам; наличные вместе с картой —
        /// смешанная; с кредитом — смешанная (кредит); без оплат — наличная.
        /// </summary>
        public PaymentType CHEQUE_PAYMENT_TYPE
        {
            get
            {
                List<PaymentType> types = _payments.Select(p => p.SEPARATE_TYPE_ENUM).Distinct().ToList();
                if (types.Count == 0)
                    return PaymentType.Cash;
                if (types.Count == 1)
                    return types[0];
                return types.Contains(PaymentType.Credit) ? PaymentType.MixedCredit : PaymentType.Mixed;
            }
        }

        public string CHEQUE_PAYMENT_TYPE_NAME
        {
            get
            {
                PaymentType type = CHEQUE_PAYMENT_TYPE;
                DescriptionAttribute description = EnumStoreValue.GetAttribute<PaymentType, DescriptionAttribute>(type);
                return description != null ? description.Description : type.ToString();
            }
        }

        /// <summary>Есть оплаты не наличными.</summary>
        public bool HAS_ACTIVE_NOT_CASH_PAYMENTS
        {
            get { return _payments.Any(p => p.SEPARATE_TYPE_ENUM != PaymentType.Cash && p.SUMM != 0); }
        }

        /// <summary>Есть оплаты не картой.</summary>
        public bool HAS_ACTIVE_NOT_CARD_PAYMENTS
        {
            get { return _payments.Any(p => p.SEPARATE_TYPE_ENUM != PaymentType.Card && p.SUMM != 0); }
        }

        public DigitalChequeInfo DigitalChequeInfo { get; private set; }

        /// <summary>
        /// Адрес покупателя для электронного чека; без обоих значений чек бумажный.
        /// </summary>
        public void SetDigitalChequeInfo(string clientId, string clientEmail)
        {
            DigitalChequeInfo = clientId == null && clientEmail == null ? null : new DigitalChequeInfo(clientId, clientEmail);
        }

        public void ClearDigitalChequeInfo()
        {
            DigitalChequeInfo = null;
        }

        public void AddChequePayment(CHEQUE_PAYMENT payment)
        {
            payment.ID_CHEQUE_GLOBAL = ID_CHEQUE_GLOBAL;
            _payments.Add(payment);
            CalculatePayments();
        }

        public void RemoveChequePayment(CHEQUE_PAYMENT payment)
        {
            _payments.Remove(payment);
            CalculatePayments();
        }

        public void RemoveAllChequePayments(Predicate<CHEQUE_PAYMENT> match)
        {
            _payments.RemoveAll(match);
            CalculatePayments();
        }

        public void ClearChequePayments()
        {
            _payments.Clear();
            CalculatePayments();
        }

        /// <summary>
        /// Заменяет оплаты чека (например, загруженными из БД).
        /// </summary>
        public void SetChequePayments(IEnumerable<CHEQUE_PAYMENT> payments)
        {
            _payments = payments == null ? new List<CHEQUE_PAYMENT>() : payments.ToList();
            CalculatePayments();
        }

        /// <summary>
        /// Пересчёт позиций и итогов чека.
        /// </summary>
        public void CalculateFields()
        {
            if (CHEQUE_ITEMS.Count > 0)
            {
                foreach (CHEQUE_ITEM item in CHEQUE_ITEMS)
                    item.CalculateFields();
                SUMM = UtilsArm.Round(CHEQUE_ITEMS.Sum(i => i.SUMM));
                SUM_DISCOUNT = UtilsArm.Round(CHEQUE_ITEMS.Sum(i => i.SUMM_DISCOUNT));
            }
            else
            {
                SUM_DISCOUNT = 0;
            }
            SumWithoutDiscount = SUMM + SUM_DISCOUNT;
            CalculatePayments();
        }

        /// <summary>
        /// Копия чека со своими позициями и оплатами.
        /// </summary>
        public CHEQUE Clone()
        {
            CHEQUE copy = (CHEQUE)MemberwiseClone();
            copy.CHEQUE_ITEMS = CHEQUE_ITEMS.Select(i => i.Clone()).ToList();
            copy._payments = _payments.Select(p => p.Clone()).ToList();
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        private void CalculatePayments()
        {
            SUM_CASH = SumOf(PaymentType.Cash);
            SUM_CARD = SumOf(PaymentType.Card);
            SUM_CREDIT = SumOf(PaymentType.Credit);
            SUM_PREPAYMENT = SumOf(PaymentType.Prepayment);
        }

        private decimal SumOf(PaymentType type)
        {
            return _payments.Where(p => p.SEPARATE_TYPE_ENUM == type).Sum(p => p.SUMM);
        }
    }
}
