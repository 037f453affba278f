using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Loyalty;
using ralraRex.MetaData.Core.Enums;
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

        /// <summary>Название состояния чека.</summary>
        public string DOCUMENT_STATE_NAME
        {
            get
            {
                DescriptionAttribute description = EnumStoreValue.GetAttribute<DocumentState, DescriptionAttribute>(DOCUMENT_STATE_ENUM);
                return description != null ? description.Description : DOCUMENT_STATE_ENUM.ToString();
            }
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

        #region Скидки, карты и программы лояльности

        private List<DISCOUNT2_CARD_POLICY> _discountCardPolicyList = new List<DISCOUNT2_CARD_POLICY>();
        private List<DISCOUNT2_PROGRAM> _discountProgramList = new List<DISCOUNT2_PROGRAM>();
        private Dictionary<LoyaltyType, ILoyaltyProgram> _loyaltyPrograms = new Dictionary<LoyaltyType, ILoyaltyProgram>();

        /// <summary>Дисконтные карты и полисы, предъявленные к чеку.</summary>
        public List<DISCOUNT2_CARD_POLICY> DiscountCardPolicyList
        {
            get { return _discountCardPolicyList; }
            set { _discountCardPolicyList = value ?? new List<DISCOUNT2_CARD_POLICY>(); }
        }

        /// <summary>Программы дисконтирования, применённые к чеку.</summary>
        public List<DISCOUNT2_PROGRAM> DiscountProgramList
        {
            get { return _discountProgramList; }
            set { _discountProgramList = value ?? new List<DISCOUNT2_PROGRAM>(); }
        }

        /// <summary>Программы лояльности чека по виду (не больше одной каждого вида).</summary>
        public IDictionary<LoyaltyType, ILoyaltyProgram> LoyaltyPrograms
        {
            get { return _loyaltyPrograms; }
        }

        /// <summary>
        /// Подключает к чеку программу лояльности (вместо программы того же вида); false — программы
        /// нет. Совместимость со скидками чека проверяет вызывающий (CheckLoyaltyCompatibility).
        /// </summary>
        public bool AddLp(ILoyaltyProgram program)
        {
            if (program == null)
                return false;
            _loyaltyPrograms[program.LoyaltyType] = program;
            ralraRex.ARMCasher.Loyalty.LoyaltyProgManager.RememberProgram(program);
            return true;
        }

        /// <summary>Отключает от чека программу лояльности program.</summary>
        public void RemoveLp(ILoyaltyProgram program)
        {
            RemoveAllLp(p => p == program);
        }

        /// <summary>Отключает от чека программы лояльности, подходящие под match.</summary>
        public void RemoveAllLp(Predicate<ILoyaltyProgram> match)
        {
            foreach (LoyaltyType type in _loyaltyPrograms.Where(p => match(p.Value)).Select(p => p.Key).ToList())
                _loyaltyPrograms.Remove(type);
        }

        /// <summary>Начинает транзакцию чека у всех его программ лояльности.</summary>
        public void BeginTransactionLp()
        {
            foreach (ILoyaltyProgram program in _loyaltyPrograms.Values)
                program.BeginTransaction();
        }

        /// <summary>Подтверждает операции программ лояльности (чек проведён).</summary>
        public void CommitLp()
        {
            foreach (ILoyaltyProgram program in _loyaltyPrograms.Values)
                program.Commit();
        }

        /// <summary>Отменяет операции программ лояльности (чек не проведён).</summary>
        public void RollbackLp()
        {
            foreach (ILoyaltyProgram program in _loyaltyPrograms.Values)
                program.Rollback();
        }

        /// <summary>
        /// Бонус сотруднику по чеку: бонус провизора за единицу на количество по всем позициям.
        /// </summary>
        public void CalculateBonusMargin()
        {
            BONUS_SUM = UtilsArm.Round(CHEQUE_ITEMS.Sum(i => i.BONUS_PROVISOR_UNIT * i.QUANTITY));
        }

        /// <summary>
        /// Доходность позиций из сохранённых записей (по позиции чека).
        /// </summary>
        public void SetChequeProfits(IEnumerable<PROFIT_CHEQUE_ITEM> profits)
        {
            if (profits == null)
                return;
            Dictionary<Guid, PROFIT_CHEQUE_ITEM> byItem = profits.GroupBy(p => p.ID_CHEQUE_ITEM_GLOBAL).ToDictionary(g => g.Key, g => g.First());
            foreach (CHEQUE_ITEM item in CHEQUE_ITEMS)
            {
                PROFIT_CHEQUE_ITEM profit;
                if (byItem.TryGetValue(item.ID_CHEQUE_ITEM_GLOBAL, out profit))
                    item.PROFIT_CHEQUE_ITEM = profit;
            }
        }

        #endregion

        #region Документ и источник

        /// <summary>Номер документа (мнемокод).</summary>
        public string MNEMOCODE { get; set; }

        /// <summary>Штрихкод чека (для поиска чека продажи при возврате).</summary>
        public string BARCODE { get; set; }

        /// <summary>Чек продажи, по которому оформлен возврат.</summary>
        public CHEQUE ChequeBase { get; set; }

        /// <summary>Чек не проведён из-за сбоя (сохранён для повторной печати).</summary>
        public bool IS_FAULTY { get; set; }

        /// <summary>Чек по интернет-заказу.</summary>
        public bool IsInternetOrder { get; set; }

        /// <summary>Чек по заказу интернет-магазина.</summary>
        public bool IsEshopOrder { get; set; }

        /// <summary>Интернет-заказ оформлен по рецепту.</summary>
        public bool INTERNET_ORDER_IS_RECIPE { get; set; }

        /// <summary>Рецепт интернет-заказа.</summary>
        public Guid INTERNET_ORDER_RECIPE_GUID { get; set; }

        /// <summary>Электронный рецепт, применённый к чеку (null — нет).</summary>
        public ralraRex.ARMBusinessLogic.RetailRecipe.RetailRecipeApplyEventArgs RetailRecipeApply { get; set; }

        /// <summary>Заказ по рецептам (ЛЛО), выдаваемый чеком.</summary>
        public ralraRex.SyvoVex.Interfaces.Entities.ERecipeOrderInfo RecipeOrderInfo { get; set; }

        /// <summary>Источник рецептов заказа.</summary>
        public ralraRex.RecipeAPI.Common.Enums.ERecipeSource RecipeSource { get; set; }

        /// <summary>Нет позиций, ждущих подтверждения электронного рецепта.</summary>
        public bool RetailRecipeStateIsOk
        {
            get { return !CHEQUE_ITEMS.Any(i => i.RecipeState == RetailRecipeState.INDEFINITE || i.RecipeState == RetailRecipeState.UNSELECTED); }
        }

        /// <summary>Оплата интернет-заказа проведена онлайн (интернет-эквайринг).</summary>
        public bool IS_ONLINE_INTERNET_AQUIRING { get; set; }

        /// <summary>Склад, на который внесена предоплата.</summary>
        public long ID_STORE_PREPAYMENT { get; set; }

        /// <summary>Чек предоплаты.</summary>
        public bool IS_PREPAYMENT { get; set; }

        /// <summary>Признак предоплаты для показа: "Да" или "Нет".</summary>
        public string IS_PREPAYMENT_STR
        {
            get { return IS_PREPAYMENT ? "Да" : "Нет"; }
        }

        /// <summary>Дата продажи по льготному рецепту.</summary>
        public DateTime LgotaRecipeSaleDate { get; set; }

        /// <summary>Согласие покупателя на электронный чек (null — не спрашивали).</summary>
        public bool? OFD_PERMISSION { get; set; }

        /// <summary>QR-код оплаты, показываемый покупателю.</summary>
        public string PaymentQRCode { get; set; }

        /// <summary>Чек участвует в программе "Подари жизнь".</summary>
        public bool GiveLife { get; set; }

        /// <summary>Начислено бонусов по чеку.</summary>
        public decimal BONUS_SUM { get; set; }

        /// <summary>Состояние выдачи товара роботом-складом.</summary>
        public UnloadState UnloadState { get; set; }

        public string UnloadStateText
        {
            get
            {
                DescriptionAttribute description = EnumStoreValue.GetAttribute<UnloadState, DescriptionAttribute>(UnloadState);
                return description != null ? description.Description : UnloadState.ToString();
            }
        }

        /// <summary>Число позиций.</summary>
        public int PositionCount
        {
            get { return CHEQUE_ITEMS.Count; }
        }

        /// <summary>Количество единиц товара в чеке.</summary>
        public decimal UnitCount
        {
            get { return CHEQUE_ITEMS.Sum(i => i.QUANTITY); }
        }

        /// <summary>Рейтинг (баллы) чека: рейтинг за единицу на количество.</summary>
        public decimal RATING
        {
            get { return CHEQUE_ITEMS.Sum(i => i.RATING_PER_UNIT * i.QUANTITY); }
        }

        /// <summary>Скидки программ дисконтирования по всем позициям.</summary>
        public IEnumerable<DISCOUNT2_MAKE_ITEM> DiscountList
        {
            get { return CHEQUE_ITEMS.SelectMany(i => i.Discount2MakeItemList); }
        }

        /// <summary>
        /// Проверка позиции чека (позиции вызывают её при проверке с чеком в качестве отправителя).
        /// </summary>
        public ValidationHandler ValidateItem { get; set; }

        /// <summary>
        /// Помечает все позиции как позиции интернет-заказа.
        /// </summary>
        public void MarkItemsAsInternetOrder()
        {
            foreach (CHEQUE_ITEM item in CHEQUE_ITEMS)
                item.IsInternetOrder = true;
        }

        /// <summary>
        /// Чек, его позиции и оплаты в XML (для журнала).
        /// </summary>
        public string GetXmlString()
        {
            XElement root = new XElement("CHEQUE",
                new XAttribute("ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL),
                new XAttribute("CHEQUE_TYPE", CHEQUE_TYPE ?? string.Empty),
                new XAttribute("DOCUMENT_STATE", DOCUMENT_STATE ?? string.Empty),
                new XAttribute("DATE_CHEQUE", DATE_CHEQUE.ToString("s", CultureInfo.InvariantCulture)),
                new XAttribute("SUMM", SUMM.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("SUM_DISCOUNT", SUM_DISCOUNT.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("KKM_CHEQUE_NUMBER", KKM_CHEQUE_NUMBER));
            foreach (CHEQUE_ITEM item in CHEQUE_ITEMS)
                root.Add(new XElement("CHEQUE_ITEM",
                    new XAttribute("ID_CHEQUE_ITEM_GLOBAL", item.ID_CHEQUE_ITEM_GLOBAL),
                    new XAttribute("ID_LOT_GLOBAL", item.ID_LOT_GLOBAL),
                    new XAttribute("GOODS_NAME", item.GOODS_NAME ?? string.Empty),
                    new XAttribute("QUANTITY", item.QUANTITY.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("PRICE", item.LOT_PRICE_VAT.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("SUMM", item.SUMM.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("SUMM_DISCOUNT", item.SUMM_DISCOUNT.ToString(CultureInfo.InvariantCulture))));
            foreach (CHEQUE_PAYMENT payment in _payments)
                root.Add(new XElement("CHEQUE_PAYMENT",
                    new XAttribute("SEPARATE_TYPE", payment.SEPARATE_TYPE ?? string.Empty),
                    new XAttribute("SUMM", payment.SUMM.ToString(CultureInfo.InvariantCulture))));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        #endregion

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

        /// <summary>
        /// Клуб-чек: электронный чек уходит на телефон покупателя, по которому его узнаёт программа
        /// лояльности чека; без такой программы адрес чека не меняется.
        /// </summary>
        public void SetDigitalChequeInfo()
        {
            foreach (ILoyaltyProgram program in _loyaltyPrograms.Values)
            {
                ralraRex.Loyalty.LoyaltyCardInfo card = program.GetLoyaltyCardInfo(false);
                if (card != null && card.ClientIdType == ralraRex.Loyalty.PublicIdType.Phone && !string.IsNullOrWhiteSpace(card.Phone))
                {
                    SetDigitalChequeInfo(card.Phone, null);
                    return;
                }
            }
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
                {
                    item.Cheque = this;
                    item.CalculateFields();
                }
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
            foreach (CHEQUE_ITEM item in copy.CHEQUE_ITEMS)
                item.Cheque = copy;
            copy._payments = _payments.Select(p => p.Clone()).ToList();
            copy._discountCardPolicyList = new List<DISCOUNT2_CARD_POLICY>(_discountCardPolicyList);
            copy._discountProgramList = new List<DISCOUNT2_PROGRAM>(_discountProgramList);
            copy._loyaltyPrograms = new Dictionary<LoyaltyType, ILoyaltyProgram>(_loyaltyPrograms);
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
