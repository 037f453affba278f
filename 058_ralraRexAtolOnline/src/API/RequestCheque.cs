/*
 * Builds the JSON request for registering a cheque with the online fiscal service, and holds the
 * registration result that comes back. The RequestCheque data constructor takes an internet order
 * and settings. For a cheque still in Report state it first runs the discount manager over the
 * items. It then copies the timestamp, cheque id, client e-mail and company settings, turns each
 * cheque item into receipt lines, and adds one payment equal to the cheque total. Marked items
 * (IS_KIZ) become one line per marking code, and CalculateFloorSum spreads the item sum over those
 * lines so they add up exactly to the item sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.MetaData.Server;

using ralraRex.Cheque.BusinessObjects;

using ralraRex.ARMBusinessLogic;
using ralraRex.Common.EnumConverters;

namespace ralraRex.AtolOnline.API
{
    /// <summary>
    /// Предоставление интерфейса для формирования чека
    /// </summary>
    public class RequestCheque
    {
        /// <summary>
        /// Время формирования
        /// </summary>
        [JsonProperty(@"timestamp")]
        public string Timestamp
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор формирования в системе платежа
        /// </summary>
        [JsonProperty(@"external_id")]
        public string ExternalId
        {
            get;
            set;
        }

        /// <summary>
        /// Сервис
        /// </summary>
        [JsonProperty(@"service")]
        public Service Service
        {
            get;
            set;
        }

        /// <summary>
        /// Чек
        /// </summary>
        [JsonProperty(@"receipt")]
        public Receipt Receipt
        {
            get;
            set;
        }

        /// <summary>
        /// The order constructor chains to this one; it sets nothing, so every property starts null
        /// or zero.
        /// </summary>
        public RequestCheque()
        {
        }

        /// <summary>
        /// Reads order.Cheque and may change it: in Report state its items are flagged and
        /// discounts are applied before any sum is read, so the receipt reflects the cheque as it
        /// stands after that call. Throws on a marked item whose codes are missing or whose code
        /// count differs from its quantity, on a marked item sum that does not split into
        /// hundredths, and on a zero quantity. Service is left null.
        /// </summary>
        public RequestCheque(INTERNET_ORDER_ONLINE order, Settings settings)
            : this()
        {



            CHEQUE_ONLINE cheque = order.Cheque;
            #region Применение скидок по дисконтной программе

            List<ralraRex.Discount2.BusinessObjects.DISCOUNT_CARD_ITEM> applyedCards = new List<ralraRex.Discount2.BusinessObjects.DISCOUNT_CARD_ITEM>();
            List<ralraRex.Discount2.BusinessObjects.DISCOUNT_INSURANCE_POLICY_ITEM> applyedPolicies = new List<ralraRex.Discount2.BusinessObjects.DISCOUNT_INSURANCE_POLICY_ITEM>();
            // Discounts are applied only while the cheque is in Report state; in any other state
            // the item sums are used as they already are.
            if (cheque.DOCUMENT_STATE_ENUM == DocumentState.Report)
            {
                ((List<CHEQUE_ONLINE_ITEM>)cheque.CHEQUE_ITEMS).ForEach(item =>
                {
                    // Every item is flagged as part of an internet order before ApplyDiscount
                    // runs, so the flag is already set during that call.
                    item.IsInternetOrder = true;
                });
                // Called with 0L, empty card, policy and program lists and true; how the cheque
                // items and sums change is decided inside DiscountManager.
                ralraRex.AtolOnline.BusinessLogic.DiscountManager.ApplyDiscount(0L,
                cheque, applyedCards, applyedPolicies, new List<ralraRex.Discount2.BusinessObjects.DISCOUNT_PROGRAM_ITEM>(), true);

            }

            #endregion

            

            // In this custom format ':' is the current culture's time separator, while '.' and the
            // space are literal characters.
            Timestamp = cheque.DATE_CHEQUE.ToString(@"dd.MM.yyyy HH:mm:ss");
            ExternalId = cheque.ID_CHEQUE_GLOBAL.ToString();

            // Only the client e-mail and the four company values from settings are filled here;
            // Items, Payments and Total are set after the loop, and AgentInfo, SupplierInfo, Vats,
            // Cashier and the additional props stay unset.
            Receipt = new Receipt
            {
                Client = new Client
                {
                    Email = order.EMAIL_CLIENT
                },
                Company = new Company
                {
                    Email = settings.EmailCompany,
                    Sno = settings.SnoCompany,
                    Inn = settings.InnCompany,
                    PaymentAddress = settings.PaymentAddress
                }
            };

            List<ReceiptItem> receiptItems = new List<ReceiptItem>();
            // This is a direct cast: CHEQUE_ITEMS must really be a List<CHEQUE_ONLINE_ITEM>, or an
            // InvalidCastException is thrown.
            foreach (CHEQUE_ONLINE_ITEM item in (List<CHEQUE_ONLINE_ITEM>)cheque.CHEQUE_ITEMS)
            {
                // Marked goods get one receipt line of quantity 1 per marking code; other goods
                // get a single line for the whole item.
                if (item.IS_KIZ)
                {
                    List<ReceiptItem> bufReceiptItems = new List<ReceiptItem>();
                    decimal full_sum = item.SUMM;
                    // The unit price is not rounded and is computed before the validations, so a
                    // zero QUANTITY throws DivideByZeroException here. Example: 100.00 / 3 gives
                    // 33.3333... for every line of that item.
                    decimal one_item_price = item.SUMM / item.QUANTITY;

                    // curr_item_count and curr_sum are what is left to split; each pass takes one
                    // unit and its floored share of the remaining sum.
                    decimal curr_item_count = item.QUANTITY;
                    decimal curr_sum = full_sum;

                    // Together the two checks require a non-empty Kiz with exactly QUANTITY
                    // entries, so the loop runs QUANTITY times and curr_item_count ends at zero. A
                    // fractional quantity can never equal a count, so it always fails.
                    ValidationOnEmptyKiz(item);

                    ValidationOnQuantityKiz(item);

                    // Ordering by ID_KIZ_GLOBAL fixes which code gets which share; with the floor
                    // split, the last line takes the leftover hundredths.
                    foreach (var kizCode in item.Kiz.OrderBy(k => k.ID_KIZ_GLOBAL))
                    {
                        decimal quantity = 1;

                        // This is the share of the remaining sum for one unit, floored to
                        // hundredths. Item 100.00 for 3 units: 33.33 (66.67 left for 2), then
                        // floor(3333.5)/100 = 33.33 (33.34 left for 1), then 33.34; the lines
                        // total 100.00.
                        decimal sum = CalculateFloorSum(quantity, curr_item_count, curr_sum);

                        curr_sum -= sum;
                        curr_item_count -= quantity;

                        ReceiptItem receipt_item = new ReceiptItem();
                        receipt_item.Name = item.GOODS_NAME;
                        receipt_item.Quantity = quantity;
                        receipt_item.Sum = sum;
                        // Every line keeps the unrounded unit price even though Sum can differ
                        // between lines, as with 33.33 and 33.34 above.
                        receipt_item.Price = one_item_price;
                        receipt_item.MeasurementUnit = item.UNIT_NAME;
                        // These are fixed strings for payment_method and payment_object; unmarked
                        // items send the same pair.
                        receipt_item.PaymentMethod = "full_payment";
                        receipt_item.PaymentObject = "commodity";
                        Vat vat = new Vat();
                        // The name of the EVat member for VAT_SAL goes to
                        // EnumDescription.EnumToString; if VAT_SAL is not a defined EVat value,
                        // GetName returns null.
                        vat.Type = EnumDescription.EnumToString(typeof(EVat), Enum.GetName(typeof(EVat), item.VAT_SAL));
                        receipt_item.Vat = vat;
                        if (kizCode != null)
                        {
                            // The nomenclature code is built from the marking code's GTIN and
                            // SGTIN by GtinConverter.
                            string nomenclatureCode = GtinConverter.ConvertGtin(kizCode.GTIN, kizCode.SGTIN);

                            receipt_item.NomenclatureCode = nomenclatureCode; 
                        }
                        
                        bufReceiptItems.Add(receipt_item);
                    }
                    // After QUANTITY passes both remainders must be zero. They are not when SUMM
                    // has digits below hundredths: 10.005 for 1 unit gives a 10.00 line with 0.005
                    // left, so this throws.
                    if (curr_sum != 0 || curr_item_count != 0)
                    {
                        throw new Exception("Некорректное распределение цен по позициям чека для маркированного товара");
                    }

                    // The item's lines join the receipt only after the remainder check passes.
                    receiptItems.AddRange(bufReceiptItems);

                }
                else
                {
                    ReceiptItem receipt_item = new ReceiptItem();
                    receipt_item.Name = item.GOODS_NAME;
                    // Unrounded, like one_item_price; Sum is the item SUMM with no splitting.
                    receipt_item.Price = item.SUMM / item.QUANTITY;
                    receipt_item.Quantity = item.QUANTITY;
                    receipt_item.Sum = item.SUMM;
                    receipt_item.MeasurementUnit = item.UNIT_NAME;
                    receipt_item.PaymentMethod = "full_payment";
                    receipt_item.PaymentObject = "commodity";
                    Vat vat = new Vat();
                    vat.Type = EnumDescription.EnumToString(typeof(EVat), Enum.GetName(typeof(EVat), item.VAT_SAL));
                    receipt_item.Vat = vat;

                    receiptItems.Add(receipt_item);
                }
            }

            Receipt.Items = receiptItems;
            PaymentItem payment = new PaymentItem();
            // One payment covers the whole cheque; its type comes from the order's
            // GetPaymentTypeChequeAtol result cast to int.
            payment.Type = (int)order.GetPaymentTypeChequeAtol();

            // The payment sum and Total both take cheque.SUMM, so they match each other; neither
            // is recomputed from the receipt lines.
            payment.Sum = cheque.SUMM;
            List<PaymentItem> payments = new List<PaymentItem>();
            payments.Add(payment);

            Receipt.Payments = payments;
            Receipt.Total = cheque.SUMM;
        }

        /// <summary>
        /// Валидация - нет-ли КИЗ-ов по позиции чека
        /// </summary>
        /// <param name="ci"></param>
        private static void ValidationOnEmptyKiz(CHEQUE_ONLINE_ITEM ci)
        {
            // Both null and empty are rejected, so the code loop never starts with nothing to
            // split.
            if (ci.Kiz == null || ci.Kiz.Count == 0)
            {
                throw new Exception("Ошибка. Для чека не найдены КИЗ-ы.");
            }
        }

        /// <summary>
        /// Валидация - кол-во КИЗ-ов равно кол-ву по позиции чека
        /// </summary>
        /// <param name="ci"></param>
        private static void ValidationOnQuantityKiz(CHEQUE_ONLINE_ITEM ci)
        {
            // The int Kiz.Count is compared with the decimal QUANTITY, so 3 codes match 3 or 3.0
            // but never 2.5. A null Kiz is skipped here because ValidationOnEmptyKiz already
            // rejects it.
            if (ci.Kiz != null && ci.Kiz.Count != ci.QUANTITY)
            {
                throw new Exception("Ошибка. Для чека кол-во КИЗ-ов не равно кол-ву по позиции.");
            }
        }

        /// <summary>
        /// Returns the share of fullSum for quantity out of fullQuantity, cut toward zero to
        /// hundredths and never larger in size than fullSum. The sign is removed first, so -100.00
        /// for 1 of 3 gives -33.33, not -33.34. A zero fullQuantity throws DivideByZeroException.
        /// </summary>
        public static decimal CalculateFloorSum(decimal quantity, decimal fullQuantity, decimal fullSum)
        {
            decimal absFullSum = Math.Abs(fullSum);
            int signFullSum = Math.Sign(fullSum);

            // Math.Min caps the result when quantity exceeds fullQuantity: 5 of 3 from 100.00
            // computes 166.66 and returns 100.00.
            return signFullSum * Math.Min(absFullSum, Math.Floor(absFullSum * quantity * 100.0m / fullQuantity) / 100.0m);
        }

        /// <summary>
        /// Builds discount entries for the cheque items whose lot has an internet-order discount
        /// recorded for this cheque; that discount data is fetched once by cheque id. Each matching
        /// item gets an entry of InternetDiscount times its QUANTITY. When ScPaid is positive, the
        /// item also gets a second entry of ScPaid, not multiplied, under a fixed program id.
        /// Example: InternetDiscount 5, QUANTITY 3 and ScPaid 2 give entries of 15 and 2.
        /// </summary>
        private static IEnumerable<ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO> ApplyInternetOrderProgram(CHEQUE_ONLINE cheque)
        {
            List<ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO> sInternetOrderDiscountCollection =
                new List<ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO>();
            ralraRex.AtolOnline.BusinessLogic.Logger.Trace(String.Format("Попытка применить скидку интернет-заказа для чека {0}({1})", cheque.ID_CHEQUE_GLOBAL, cheque.ID_TABLE_DATA_DOCUMENT_BASE));
            ralraRex.InternetOrder.BusinessLogic.INTERNET_ORDER_BL bl = new ralraRex.InternetOrder.BusinessLogic.INTERNET_ORDER_BL();
            Dictionary<Guid, ralraRex.InternetOrder.BusinessObjects.LotInternetOrderDiscount> sInternetOrderDiscounts = bl.GetInternetOrderDiscountByCheque(cheque.ID_CHEQUE_GLOBAL);
            decimal internetOrderDiscount = 0.0M;

            foreach (CHEQUE_ONLINE_ITEM item in (List<CHEQUE_ONLINE_ITEM>)cheque.CHEQUE_ITEMS)
            {
                CHEQUE_ONLINE_ITEM cheque_item = item;
                // Items without an entry for their lot add nothing; two items with the same lot
                // each get their own entries.
                if (sInternetOrderDiscounts.ContainsKey(cheque_item.ID_LOT_GLOBAL))
                {
                    ralraRex.InternetOrder.BusinessObjects.LotInternetOrderDiscount lotInternetOrderDiscount =
                        sInternetOrderDiscounts[cheque_item.ID_LOT_GLOBAL];
                    ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO internetDiscount =
                        new ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO
                        {
                            ID_LOT_GLOBAL = cheque_item.ID_LOT_GLOBAL,
                            ID_DISCOUNT2_GLOBAL = InternetOrderDiscountProgram.ID,
                            DISCOUNT2_NAME = "Интернет заказ",
                            VALUE = lotInternetOrderDiscount.InternetDiscount * cheque_item.QUANTITY,
                            DISABLE_PRINT_DISCOUNT_TEXT = false,
                            INFO_CASHIER = "Интернет заказ"
                        };
                    internetOrderDiscount += internetDiscount.VALUE;
                    sInternetOrderDiscountCollection.Add(internetDiscount);
                    if (lotInternetOrderDiscount.ScPaid > 0)
                    {
                        ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO scPaid =
                            new ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO
                            {
                                ID_LOT_GLOBAL = cheque_item.ID_LOT_GLOBAL,
                                ID_DISCOUNT2_GLOBAL = new Guid("{49086656-F92E-4AA8-BA30-A424025D1AF4}"),
                                DISCOUNT2_NAME = "Интернет заказ - Связной",
                                VALUE = lotInternetOrderDiscount.ScPaid,
                                DISABLE_PRINT_DISCOUNT_TEXT = false,
                                INFO_CASHIER = "Интернет заказ - Связной"
                            };
                        sInternetOrderDiscountCollection.Add(scPaid);
                        internetOrderDiscount += scPaid.VALUE;
                    }
                }
            }
            return sInternetOrderDiscountCollection;
        }

        /// <summary>
        /// Attaches each discount entry as a DISCOUNT2_MAKE_ITEM to every cheque item with the same
        /// lot. An entry whose lot matches several items is added in full to each of them, and an
        /// entry with no matching lot adds nothing.
        /// </summary>
        private static void ApplyDiscountToCheque(CHEQUE_ONLINE cheque, IEnumerable<ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO> sDiscountCardCollection)
        {
            foreach (ralraRex.Discount2.BusinessObjects.DISCOUNT_VALUE_INFO discountValueInfo in sDiscountCardCollection)
            {
                foreach (CHEQUE_ONLINE_ITEM item in (List<CHEQUE_ONLINE_ITEM>)cheque.CHEQUE_ITEMS)
                {
                    CHEQUE_ONLINE_ITEM cheque_item = item;
                    if (cheque_item.ID_LOT_GLOBAL == discountValueInfo.ID_LOT_GLOBAL)
                    {
                        ralraRex.Discount2.BusinessObjects.DISCOUNT2_MAKE_ITEM discountMakeItem = new ralraRex.Discount2.BusinessObjects.DISCOUNT2_MAKE_ITEM
                        {
                            ID_CHEQUE_ITEM_GLOBAL = cheque_item.ID_CHEQUE_ITEM_GLOBAL,
                            INFO_CASHIER = discountValueInfo.INFO_CASHIER,
                            INFO_CHEQUE = discountValueInfo.INFO_CHEQUE,
                            AMOUNT = (decimal)System.Data.SqlTypes.SqlDecimal.Round((System.Data.SqlTypes.SqlDecimal)discountValueInfo.VALUE, 2),
                            TYPE = discountValueInfo.TYPE,
                            INFO_ON_ITEM = discountValueInfo.INFO_ON_ITEM != 0,
                            DISABLE_PRINT_DISCOUNT_TEXT = discountValueInfo.DISABLE_PRINT_DISCOUNT_TEXT,
                            BARCODE = discountValueInfo.BARCODE,
                            DISCOUNT2_NAME = discountValueInfo.DISCOUNT2_NAME
                        };
                        // Only the internet-order program id and the fixed id used in
                        // ApplyInternetOrderProgram set ID_DISCOUNT2_PROGRAM_GLOBAL; entries with
                        // any other id leave it at its default.
                        if (discountValueInfo.ID_DISCOUNT2_GLOBAL == InternetOrderDiscountProgram.ID)
                        {
                            discountMakeItem.ID_DISCOUNT2_PROGRAM_GLOBAL = InternetOrderDiscountProgram.ID;
                        }
                        else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == new Guid("{49086656-F92E-4AA8-BA30-A424025D1AF4}"))
                        {
                            discountMakeItem.ID_DISCOUNT2_PROGRAM_GLOBAL = new Guid("{49086656-F92E-4AA8-BA30-A424025D1AF4}");
                        }
                        cheque_item.Discount2MakeItemList.Add(discountMakeItem);
                    }
                }
            }
            // Runs once, after every make item has been attached to the items.
            cheque.CalculateFields();
        }
    }

    /// <summary>
    /// Сервис
    /// </summary>
    public class Service
    {
        /// <summary>
        /// The RequestCheque constructor never sets Service, so it stays null unless a caller
        /// assigns it after construction.
        /// </summary>
        [JsonProperty(@"callback_url")]
        public string CallbackUrl
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Чек
    /// </summary>
    public class Receipt
    {
        /// <summary>
        /// Информация о покупателе
        /// </summary>
        [JsonProperty(@"client")]
        public Client Client
        {
            get;
            set;
        }

        /// <summary>
        /// Информация о компании
        /// </summary>
        [JsonProperty(@"company")]
        public Company Company
        {
            get;
            set;
        }

        /// <summary>
        /// Агент
        /// </summary>
        [JsonProperty(@"agent_info")]
        public AgentInfo AgentInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Поставщик
        /// </summary>
        [JsonProperty(@"supplier_info")]
        public SupplierInfo SupplierInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Позиции покупки/возврата
        /// </summary>
        [JsonProperty(@"items")]
        public List<ReceiptItem> Items
        {
            // RequestCheque fills this with one line per unmarked item and one line per marking
            // code of each marked item.
            get;
            set;
        }

        /// <summary>
        /// Оплаты
        /// </summary>
        [JsonProperty(@"payments")]
        public List<PaymentItem> Payments
        {
            // RequestCheque always puts exactly one payment here.
            get;
            set;
        }

        /// <summary>
        /// Ставки НДС, которые могут быть указаны в позициях покупке/возврата
        /// </summary>
        [JsonProperty(@"vats")]
        public List<Vat> Vats
        {
            get;
            set;
        }

        /// <summary>
        /// Итог
        /// </summary>
        [JsonProperty(@"total")]
        public decimal Total
        {
            // Set to cheque.SUMM, the same value as the single payment's sum.
            get;
            set;
        }

        /// <summary>
        /// Дополнительный параметр документа
        /// </summary>
        [JsonProperty(@"additional_check_props")]
        public string AdditionalCheckProps
        {
            get;
            set;
        }

        /// <summary>
        /// Кассир
        /// </summary>
        [JsonProperty(@"cashier")]
        public string Cashier
        {
            get;
            set;
        }

        /// <summary>
        /// Произвольный реквизит пользователя
        /// </summary>
        [JsonProperty(@"additional_user_props")]
        public AdditionalUserProps AdditionalUserProps
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Информация о покупателе
    /// </summary>
    public class Client
    {
        /// <summary>
        /// ФИО покупателя
        /// </summary>
        [JsonProperty(@"name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// ИНН покупателя
        /// </summary>
        [JsonProperty(@"inn")]
        public Service Inn
        {
            get;
            set;
        }

        /// <summary>
        /// Адрес электронной почты покупателя
        /// </summary>
        [JsonProperty(@"email")]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Телефон покупателя
        /// </summary>
        [JsonProperty(@"phone")]
        public string Phone
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Информация о компании
    /// </summary>
    public class Company
    {
        /// <summary>
        /// Электронная почта отправителя чека
        /// </summary>
        [JsonProperty(@"email")]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Применяемая система налогообложения
        /// </summary>
        [JsonProperty(@"sno")]
        public string Sno
        {
            get;
            set;
        }

        /// <summary>
        /// ИНН организации
        /// </summary>
        [JsonProperty(@"inn")]
        public string Inn
        {
            get;
            set;
        }

        /// <summary>
        /// Адрес места осуществления расчета
        /// </summary>
        [JsonProperty(@"payment_address")]
        public string PaymentAddress
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Агент
    /// </summary>
    public class AgentInfo
    {
        /// <summary>
        /// Признак агента. Фиксированное значение agent. Соответствует коду 64 в ФФД
        /// </summary>
        [JsonProperty(@"type")]
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Платежный агент
        /// </summary>
        [JsonProperty(@"paying_agent")]
        public PayingAgent PayingAgent
        {
            get;
            set;
        }

        /// <summary>
        /// Оператор по приему платежей
        /// </summary>
        [JsonProperty(@"receive_payments_operator")]
        public ReceivePaymentsOperator ReceivePaymentsOperator
        {
            get;
            set;
        }

        /// <summary>
        /// Оператор перевода
        /// </summary>
        [JsonProperty(@"money_transfer_operator")]
        public MoneyTransferOperator MoneyTransferOperator
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Платежный агент
    /// </summary>
    public class PayingAgent
    {
        /// <summary>
        /// Операция платежного агента
        /// </summary>
        [JsonProperty(@"operation")]
        public string Operation
        {
            get;
            set;
        }

        /// <summary>
        /// Телефон платежного агента
        /// </summary>
        [JsonProperty(@"phones")]
        public List<string> Phones
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Оператор по приему платежей
    /// </summary>
    public class ReceivePaymentsOperator
    {
        /// <summary>
        /// Телефон оператора по приему платежей. Соответствует коду 1075 в ФФД
        /// </summary>
        [JsonProperty(@"phones")]
        public List<string> Phones
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Оператор перевода
    /// </summary>
    public class MoneyTransferOperator
    {
        /// <summary>
        /// Телефон оператора перевода. Соответствует коду 1073 в ФФД
        /// </summary>
        [JsonProperty(@"phones")]
        public List<string> Phones
        {
            get;
            set;
        }

        /// <summary>
        /// Наименование оператора перевода. Соответствует коду 1026 в ФФД
        /// </summary>
        [JsonProperty(@"name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Адрес оператора перевода. Соответствует коду 1005 в ФФД
        /// </summary>
        [JsonProperty(@"address")]
        public string Address
        {
            get;
            set;
        }

        /// <summary>
        /// ИНН оператора перевода. Соответствует коду 1016 в ФФД
        /// </summary>
        [JsonProperty(@"inn")]
        public string Inn
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Информация о поставщике
    /// </summary>
    public class SupplierInfo
    {
        /// <summary>
        /// Телефон поставщика. Соответствует коду 1171 в ФФД
        /// </summary>
        [JsonProperty(@"phones")]
        public List<string> Phones
        {
            get;
            set;
        }

        /// <summary>
        /// Наименование поставщика. Соответствует коду 1225 в ФФД
        /// </summary>
        [JsonProperty(@"name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// ИНН поставщика. Соответствует коду 1226 в ФФД
        /// </summary>
        [JsonProperty(@"inn")]
        public string Inn
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Позиции покупки/возврата
    /// </summary>
    public class ReceiptItem
    {
        /// <summary>
        /// Наименование товарной позиции
        /// </summary>
        [JsonProperty(@"name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Цена единицы товара
        /// </summary>
        [JsonProperty(@"price")]
        public decimal Price
        {
            // On marked-goods lines this is the unrounded item unit price, so Price times Quantity
            // need not equal Sum.
            get;
            set;
        }

        /// <summary>
        /// Количество единиц товара. Допускается указывать дробное количества в смысле предмета расчета
        /// </summary>
        [JsonProperty(@"quantity")]
        public decimal Quantity
        {
            get;
            set;
        }

        /// <summary>
        /// Итоговая стоимость позиции
        /// </summary>
        [JsonProperty(@"sum")]
        public decimal Sum
        {
            // For marked goods CalculateFloorSum splits this per marking code, and the lines of
            // one item add up exactly to its SUMM.
            get;
            set;
        }

        /// <summary>
        /// Единица измерения товара. Соответствует коду 2108 ФФД
        /// </summary>
        [JsonProperty(@"measurement_unit")]
        public string MeasurementUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Метод расчета товара. Соответствует коду 1214 ФФД 
        /// </summary>
        [JsonProperty(@"payment_method")]
        public string PaymentMethod
        {
            get;
            set;
        }

        /// <summary>
        /// Признак предмета расчета. Соответствует коду 1212 ФФД 
        /// </summary>
        [JsonProperty(@"payment_object")]
        public string PaymentObject
        {
            get;
            set;
        }

        /// <summary>
        /// Код товара
        /// </summary>
        [JsonProperty(@"nomenclature_code")]
        public string NomenclatureCode
        {
            // Set only on marked-goods lines, from the marking code's GTIN and SGTIN.
            get;
            set;
        }

        /// <summary>
        /// Ставка НДС, которая применяется для этого предмета расчета
        /// </summary>
        [JsonProperty(@"vat")]
        public Vat Vat
        {
            get;
            set;
        }

        /// <summary>
        /// Информация о платежном агенте
        /// </summary>
        public AgentInfo AgentInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Информация о поставщике
        /// </summary>
        public SupplierInfo SupplierInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Дополнительный реквизит предмета расчета
        /// </summary>
        [JsonProperty(@"user_data")]
        public string UserData
        {
            get;
            set;
        }

        /// <summary>
        /// Сумма акциза данного предмета расчета
        /// </summary>
        [JsonProperty(@"excise")]
        public decimal Excise
        {
            get;
            set;
        }

        /// <summary>
        /// Код страны происхождения товара. Соответствует коду 1230 ФФД
        /// </summary>
        [JsonProperty(@"country_code")]
        public string CountryCode
        {
            get;
            set;
        }

        /// <summary>
        /// Номер таможенной декларации. Соответствует коду 1231 ФФД
        /// </summary>
        [JsonProperty(@"declaration_number")]
        public string DeclarationNumber
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Результат регистрации
    /// </summary>
    [XmlRoot(@"RegistrationDocumentResult")]
    public class RegistrationDocumentResult : ApiResult
    {
        /// <summary>
        /// Идентификатор формирования в облачном сервисе АТОЛ Онлайн
        /// </summary>
        [XmlProperty(@"uuid")]
        [JsonProperty(@"uuid")]
        public string UUID
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор чека
        /// </summary>
        [XmlProperty(@"external_id")]
        [JsonProperty(@"external_id")]
        public string ExternalId
        {
            get;
            set;
        }

        /// <summary>
        /// True only when the inherited Status equals the name of EStatus.wait and UUID is
        /// non-empty; a wait status without a UUID counts as failure.
        /// </summary>
        public override bool Success
        {
            get
            {
                return Status == EStatus.wait.ToString() && !string.IsNullOrEmpty(UUID);
            }
        }
    }
}
