using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Документ для печати на ККМ, собранный из чека рабочего места: вид документа, суммы по видам
    /// оплаты, позиции, реквизиты продавца и покупателя.
    /// </summary>
    public class KKM_CHEQUE
    {
        /// <param name="cheque">Чек рабочего места.</param>
        /// <param name="paymentType">Вид оплаты чека.</param>
        /// <param name="registerCreditPaymentsInKKM">Регистрировать кредит (возмещение) в ККМ оплатой, а не скидкой.</param>
        /// <param name="kkmChequeNumber">Номер чека в ККМ (для копии).</param>
        /// <param name="date">Дата чека.</param>
        /// <param name="noPrint">Чек отправляется покупателю в электронном виде, бумажный не печатается.</param>
        /// <param name="clientId">Телефон или e-mail покупателя.</param>
        /// <param name="clientEmail">E-mail покупателя.</param>
        public KKM_CHEQUE(CHEQUE cheque, string paymentType, bool registerCreditPaymentsInKKM, long kkmChequeNumber,
            DateTime date, bool noPrint, string clientId, string clientEmail)
        {
            CHEQUE_ITEMS = new List<KKM_CHEQUE_ITEM>();
            Payments = new List<CHEQUE_PAYMENT>();
            PaymentType = paymentType;
            RegisterCreditPaymentsInKKM = registerCreditPaymentsInKKM;
            KkmChequeNumber = kkmChequeNumber;
            ChequeDate = date;
            NoPrint = noPrint;
            ClientID = clientId;
            ClientEmail = clientEmail;
            CashierInfo = new KkmCashierInfo(KkmWrapper.OperatorName, KkmWrapper.OperatorInn);
            DbCheque = cheque;
            if (cheque != null)
            {
                IdChequeGlobal = cheque.ID_CHEQUE_GLOBAL;
                CHEQUE_TYPE = cheque.CHEQUE_TYPE;
            }
        }

        public Guid IdChequeGlobal { get; set; }

        /// <summary>Чек рабочего места, по которому собран документ (null — документ без чека).</summary>
        public object DbCheque { get; set; }

        /// <summary>Код типа чека рабочего места (SALE, RETURN, CASH_IN, CASH_OUT...).</summary>
        public string CHEQUE_TYPE { get; set; }

        /// <summary>
        /// Вид документа ККМ по типу чека: возврат — возврат, внесение (в том числе
        /// неинкассированной наличности) — внесение, изъятие — изъятие, остальное — продажа.
        /// </summary>
        public KKM_ChequeType CHEQUE_TYPE_ENUM
        {
            get
            {
                switch (CHEQUE_TYPE)
                {
                    case "RETURN":
                        return KKM_ChequeType.Return;
                    case "CASH_IN":
                    case "EXCHANGE_CASH_NONMERCH":
                        return KKM_ChequeType.CashIncome;
                    case "CASH_OUT":
                        return KKM_ChequeType.CashOutcome;
                    default:
                        return KKM_ChequeType.Sale;
                }
            }
        }

        public string PaymentType { get; private set; }

        public bool RegisterCreditPaymentsInKKM { get; private set; }

        public long KkmChequeNumber { get; private set; }

        public DateTime ChequeDate { get; private set; }

        /// <summary>Дата чека продажи (для возврата).</summary>
        public DateTime ChequeDateOfSale { get; set; }

        public bool NoPrint { get; private set; }

        public string ClientID { get; private set; }

        public string ClientEmail { get; private set; }

        /// <summary>Чек только в электронном виде.</summary>
        public bool DigitalOnly { get; set; }

        public bool PrintAsCopy { get; set; }

        public bool ShowEnglishDescription { get; set; }

        /// <summary>Система налогообложения (0 — не передаётся).</summary>
        public int SNO { get; set; }

        public decimal SUMM { get; set; }

        public decimal SUM_DISCOUNT { get; set; }

        public decimal SumWithoutDiscount { get; set; }

        public decimal SUM_CASH { get; set; }

        public decimal SUM_CARD { get; set; }

        public decimal SUM_CREDIT { get; set; }

        public decimal SUM_PREPAYMENT { get; set; }

        public decimal SUM_SK { get; set; }

        /// <summary>Получено от покупателя наличными.</summary>
        public decimal Recive { get; set; }

        /// <summary>Сдача.</summary>
        public decimal ChangeSum
        {
            get { return Recive > SUM_CASH ? Recive - SUM_CASH : 0m; }
        }

        public string Inn { get; set; }

        public string Ogrn { get; set; }

        public string ContractorName { get; set; }

        public KkmContractorInfo ContractorInfo { get; set; }

        /// <summary>Кассир: текущий оператор ККМ на момент создания документа.</summary>
        public KkmCashierInfo CashierInfo { get; set; }

        public KkmLgotaInfo LgotaInfo { get; set; }

        public List<KKM_CHEQUE_ITEM> CHEQUE_ITEMS { get; private set; }

        public List<CHEQUE_PAYMENT> Payments { get; private set; }

        /// <summary>
        /// НДС по ставкам: ставка — сумма налога позиций с этой ставкой.
        /// </summary>
        public Dictionary<int, decimal> GetVatSum()
        {
            return CHEQUE_ITEMS.GroupBy(i => i.VAT_SAL).ToDictionary(g => g.Key, g => g.Sum(i => i.VAT_SUM));
        }

        /// <summary>
        /// Документ в XML для журнала.
        /// </summary>
        public string ToXML()
        {
            XElement root = new XElement("KKM_CHEQUE",
                new XElement("ID_CHEQUE_GLOBAL", IdChequeGlobal),
                new XElement("CHEQUE_TYPE", CHEQUE_TYPE),
                new XElement("PAYMENT_TYPE", PaymentType),
                new XElement("SUMM", Format(SUMM)),
                new XElement("SUM_DISCOUNT", Format(SUM_DISCOUNT)),
                new XElement("SUM_CASH", Format(SUM_CASH)),
                new XElement("SUM_CARD", Format(SUM_CARD)),
                new XElement("SUM_CREDIT", Format(SUM_CREDIT)),
                new XElement("SUM_PREPAYMENT", Format(SUM_PREPAYMENT)),
                new XElement("RECIVE", Format(Recive)),
                new XElement("SNO", SNO),
                new XElement("CHEQUE_ITEMS", CHEQUE_ITEMS.Select(i => new XElement("ITEM",
                    new XElement("TITLE", i.TITLE),
                    new XElement("QUANTITY", i.QUANTITY.ToString(CultureInfo.InvariantCulture)),
                    new XElement("LOT_PRICE_VAT", Format(i.LOT_PRICE_VAT)),
                    new XElement("SUMM", Format(i.SUMM)),
                    new XElement("SUMM_DISCOUNT", Format(i.SUMM_DISCOUNT)),
                    new XElement("VAT_SAL", i.VAT_SAL),
                    new XElement("KIZ", i.KIZ)))));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        public override string ToString()
        {
            return string.Format("{0} на сумму {1}, позиций: {2}", CHEQUE_TYPE, Format(SUMM), CHEQUE_ITEMS.Count);
        }

        private static string Format(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
