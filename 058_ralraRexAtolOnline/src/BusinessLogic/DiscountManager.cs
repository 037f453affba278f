/*
 * Computes discounts for an online receipt through the discount engine and attaches them to its
 * lines. ApplyDiscount builds one CHEQUEINFO with the cards, policies and programs and runs the
 * engine twice on it. The first run rewrites line prices; the second only collects discount
 * records. Internet-order records are then added, and ApplyDiscountToCheque turns all records into
 * per-line DISCOUNT2_MAKE_ITEM entries and recalculates the totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Discount2.Server;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Core;

namespace ralraRex.AtolOnline.BusinessLogic
{
    public class DiscountManager
    {
        /// <summary>
        /// When the receipt is an internet order and such discounts are not allowed, returns an
        /// empty CHEQUEINFO and list and leaves ci untouched. Otherwise it refills ci.Items from
        /// the lines and runs the engine on ci.
        /// </summary>
        private static CHEQUEINFO CalculateDiscount(CHEQUE_ONLINE cheque, CHEQUEINFO ci, bool applyPrice,
            out List<DISCOUNT_VALUE_INFO> discountValueInfoList, bool allowInternetOrderDiscount)
        {
            if (cheque.IsInternetOrder && !allowInternetOrderDiscount)
            {
                discountValueInfoList = new List<DISCOUNT_VALUE_INFO>();
                return new CHEQUEINFO();
            }

            // The same ci serves both engine runs, so without clearing, the second run would see
            // every item twice.
            ci.Items.Clear();

            // Lines with equal lot, quantity, original price and keep-price flag collapse into one
            // item whose QTY is one line's quantity, not a sum. Two lines of one lot, each with
            // quantity 1 and price 100, give a single item with QTY 1.
            var items = (from s in cheque.CHEQUE_ITEMS.Distinct().GroupBy(s =>
                        new
                        {
                            s.ID_LOT_GLOBAL,
                            s.QUANTITY,
                            s.LOT_PRICE_VAT_ORIGINAL,
                            s.KEEP_CLIENT_PRICE
                        })
                         .Select(s =>
                         new
                         {
                             s.Key.ID_LOT_GLOBAL,
                             s.Key.QUANTITY,
                             s.Key.LOT_PRICE_VAT_ORIGINAL,
                             s.Key.KEEP_CLIENT_PRICE
                         }).Distinct()
                         select new CHEQUEINFO_ITEM()
                        {
                            // Uses the original price, not LOT_PRICE_VAT, which ApplyDiscount
                            // rewrites, so the second run also starts from the original price.
                            ID_LOT_GLOBAL = s.ID_LOT_GLOBAL,
                            QTY = s.QUANTITY,
                            PRICE = s.LOT_PRICE_VAT_ORIGINAL,
                            KEEP_CLIENT_PRICE = s.KEEP_CLIENT_PRICE
                        }).ToList();

            ci.Items.AddRange(items);

            Logger.Trace("Расчет скидок в БД " + ServerType.APTEKAONLINE);

            return new DISCOUNT2_BL(ServerType.APTEKAONLINE).Calculate(ci, applyPrice, out discountValueInfoList);
        }

        /// <summary>
        /// Only discounts whose lot appears on the receipt are used. Each one is copied onto every
        /// receipt line of that lot, unless the lot has one record of that discount per line; the
        /// totals are then recalculated.
        /// </summary>
        public static void ApplyDiscountToCheque(CHEQUE_ONLINE cheque, IEnumerable<DISCOUNT_VALUE_INFO> sDiscountCardCollection)
        {
            var idLots = cheque.CHEQUE_ITEMS.Select(s => s.ID_LOT_GLOBAL).Distinct().ToList();

            var discountCardCollection = sDiscountCardCollection.Where(w => idLots.Contains(w.ID_LOT_GLOBAL)).ToList();

            foreach (var info in discountCardCollection)
            {
                List<CHEQUE_ONLINE_ITEM> list = cheque.CHEQUE_ITEMS.Where(w => w.ID_LOT_GLOBAL.Equals(info.ID_LOT_GLOBAL)).ToList();
                // Records of one discount made line by line for a lot (one per line) go each to its
                // own line, in line order; a single record of the lot goes to every line of it.
                List<DISCOUNT_VALUE_INFO> lotRecords = discountCardCollection.Where(w => w.ID_LOT_GLOBAL.Equals(info.ID_LOT_GLOBAL) && w.ID_DISCOUNT2_GLOBAL.Equals(info.ID_DISCOUNT2_GLOBAL)).ToList();
                // Example: a lot with two lines and two records of one discount puts the first
                // record on the first line and the second on the second; with only one record,
                // that record goes on both lines.
                if (lotRecords.Count == list.Count)
                    list = new List<CHEQUE_ONLINE_ITEM> { list[lotRecords.IndexOf(info)] };

                foreach (var onlineItem in list)
                {
                    var item = new DISCOUNT2_MAKE_ITEM()
                    {
                        ID_CHEQUE_ITEM_GLOBAL = onlineItem.ID_CHEQUE_ITEM_GLOBAL,
                        INFO_CASHIER = info.INFO_CASHIER,
                        INFO_CHEQUE = info.INFO_CHEQUE,
                        AMOUNT = Utils.RoundSqlDecimal2(info.VALUE),
                        TYPE = info.TYPE,
                        INFO_ON_ITEM = info.INFO_ON_ITEM != 0,
                        DISABLE_PRINT_DISCOUNT_TEXT = info.DISABLE_PRINT_DISCOUNT_TEXT,
                        BARCODE = info.BARCODE,
                        DISCOUNT2_NAME = info.DISCOUNT2_NAME
                    };

                    // Internet-order records carry no TYPE, so the switch below sets nothing for
                    // them and only this program id marks them.
                    if (info.ID_DISCOUNT2_GLOBAL == ARMBusinessLogic.InternetOrderDiscountProgram.ID)
                    {
                        item.ID_DISCOUNT2_PROGRAM_GLOBAL = ARMBusinessLogic.InternetOrderDiscountProgram.ID;
                    }
                    else if (info.ID_DISCOUNT2_GLOBAL == new Guid("49086656-F92E-4AA8-BA30-A424025D1AF4"))
                    {
                        item.ID_DISCOUNT2_PROGRAM_GLOBAL = new Guid("49086656-F92E-4AA8-BA30-A424025D1AF4");
                    }

                    onlineItem.Discount2MakeItemList.Add(item);

                    switch (info.TYPE)
                    {
                        case "CARD":
                            item.ID_DISCOUNT2_CARD_GLOBAL = info.ID_DISCOUNT2_GLOBAL;
                            // idCardType starts null, so the card type is always looked up from
                            // the card id.
                            Guid? idCardType = null;

                            if (!idCardType.HasValue)
                            {
                                idCardType = new DISCOUNT2_CARD_TYPE_BL().GetCardTypeGuidByCard(info.ID_DISCOUNT2_GLOBAL);
                            }

                            item.ID_DISCOUNT2_CARD_TYPE_GLOBAL = idCardType.Value;

                            break;
                        case "PROGRAM":
                            item.ID_DISCOUNT2_PROGRAM_GLOBAL = info.ID_DISCOUNT2_GLOBAL;
                            break;
                        case "INSURANCE":
                            item.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL = info.ID_DISCOUNT2_GLOBAL;
                            break;
                    }
                } // foreach
            }

            cheque.CalculateFields();
        }

        /// <summary>
        /// Returns no records unless the receipt is an internet order. Each line whose lot has
        /// order discount data gets one record, and so the two lots' line and record counts match
        /// for ApplyDiscountToCheque.
        /// </summary>
        private static IEnumerable<DISCOUNT_VALUE_INFO> ApplyInternetOrderProgram(CHEQUE_ONLINE cheque)
        {
            List<DISCOUNT_VALUE_INFO> result = new List<DISCOUNT_VALUE_INFO>();

            Logger.Trace(string.Format("Попытка применить скидку интернет-заказа для чека {0}({1}, {2})", cheque.BARCODE, cheque.ID_TABLE_DATA_DOCUMENT_BASE, cheque.IsInternetOrder));

            if (cheque.IsInternetOrder)
            {
                var io = new INTERNET_ORDER_BL();
                var dicDiscounts = io.GetInternetOrderDiscountByCheque(cheque.ID_CHEQUE_GLOBAL);

                decimal totalDiscount = 0.0m;

                foreach (var onlineItem in cheque.CHEQUE_ITEMS)
                {
                    if (dicDiscounts.ContainsKey(onlineItem.ID_LOT_GLOBAL))
                    {
                        var discountInfo = dicDiscounts[onlineItem.ID_LOT_GLOBAL];

                        // The per-unit discount is multiplied by the line quantity: 15.50 × 2
                        // gives 31.00.
                        var discountInternet = new DISCOUNT_VALUE_INFO()
                        {
                            ID_LOT_GLOBAL = onlineItem.ID_LOT_GLOBAL,
                            ID_DISCOUNT2_GLOBAL = ARMBusinessLogic.InternetOrderDiscountProgram.ID,
                            DISCOUNT2_NAME = "Интернет заказ",
                            VALUE = discountInfo.InternetDiscount * onlineItem.QUANTITY,
                            DISABLE_PRINT_DISCOUNT_TEXT = false,
                            INFO_CASHIER = "Интернет заказ"
                        };

                        totalDiscount += discountInternet.VALUE;

                        result.Add(discountInternet);

                        // ScPaid is added as it is, not multiplied by the quantity.
                        if (discountInfo.ScPaid > 0)
                        {
                            var discountSc = new DISCOUNT_VALUE_INFO()
                            {
                                ID_LOT_GLOBAL = onlineItem.ID_LOT_GLOBAL,
                                ID_DISCOUNT2_GLOBAL = new Guid("49086656-F92E-4AA8-BA30-A424025D1AF4"),
                                DISCOUNT2_NAME = "Интернет заказ - Связной",
                                VALUE = discountInfo.ScPaid,
                                DISABLE_PRINT_DISCOUNT_TEXT = false,
                                INFO_CASHIER = "Интернет заказ - Связной"
                            };

                            result.Add(discountSc);

                            totalDiscount += discountSc.VALUE;
                        }
                    }
                }

                cheque.CalculateFields();
            }

            return result;
        }

        /// <summary>
        /// allowInternetOrderDiscount gates only the two engine runs; internet-order records from
        /// ApplyInternetOrderProgram are added in any case.
        /// </summary>
        public static void ApplyDiscount(long idCashRegister, CHEQUE_ONLINE cheque,
            IEnumerable<DISCOUNT_CARD_ITEM> discountCardList,
            IEnumerable<DISCOUNT_INSURANCE_POLICY_ITEM> discountPolicyList,
            IEnumerable<DISCOUNT_PROGRAM_ITEM> discountProgramList, bool allowInternetOrderDiscount)
        {
            CHEQUEINFO ci = new CHEQUEINFO()
            {
                CHEQUE_DATE = DateTime.Now,
                ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL,
                ID_DOCUMENT_BASE_GLOBAL = cheque.ID_DOCUMENT_BASE_GLOBAL,
                ID_TABLE_DATA_DOCUMENT_BASE = cheque.ID_TABLE_DATA_DOCUMENT_BASE,
                ID_CASH_REGISTER = idCashRegister
            };

            ci.Discount_card_items.AddRange(discountCardList);
            ci.Discount_insurance_policy_items.AddRange(discountPolicyList);
            ci.Discount_program_items.AddRange(discountProgramList);

            // Clearing first keeps repeated calls from stacking discount entries on the lines.
            foreach (CHEQUE_ONLINE_ITEM onlineItem in cheque.CHEQUE_ITEMS)
            {
                onlineItem.Discount2MakeItemList.Clear();
            }

            List<DISCOUNT_VALUE_INFO> discountProgramList2;

            CHEQUEINFO disCi = CalculateDiscount(cheque, ci, true, out discountProgramList2, allowInternetOrderDiscount);

            // Items with QTY 0 are skipped, which keeps the price division below from dividing by
            // zero.
            var qwerItems = disCi.Items.Where(w => w.QTY != 0).ToList();
            {
                #region change price

                foreach (var item in qwerItems)
                {
                    var list =
                        cheque.CHEQUE_ITEMS.Where(w => w.ID_LOT_GLOBAL.Equals(item.ID_LOT_GLOBAL) && w.QUANTITY == item.QTY).ToList();

                    foreach (var cheque_online_item in list)
                    {
                        // For example, a discounted sum of 199.99 over 3 units gives 66.663, which
                        // rounds to 66.66; a midpoint such as 0.125 rounds away from zero to 0.13.
                        cheque_online_item.LOT_PRICE_VAT = Math.Round(item.SUM_WITH_DISCOUNT / item.QTY, 2, MidpointRounding.AwayFromZero);
                    }
                }

                #endregion change price

                List<DISCOUNT_VALUE_INFO> itemDiscountList2;

                // Its CHEQUEINFO is discarded; only the records in the out list are kept.
                CalculateDiscount(cheque, ci, false, out itemDiscountList2, allowInternetOrderDiscount);

                // Records are merged in this order: first run, second run, internet order.
                var itemDiscountList = new List<DISCOUNT_VALUE_INFO>(discountProgramList2);
                itemDiscountList.AddRange(itemDiscountList2);

                itemDiscountList.AddRange(ApplyInternetOrderProgram(cheque));

                ApplyDiscountToCheque(cheque, itemDiscountList);

                itemDiscountList.Clear();

                // With the list emptied, this call attaches nothing and only recalculates the
                // receipt fields again.
                ApplyDiscountToCheque(cheque, itemDiscountList);
            }
        }
    }
}
