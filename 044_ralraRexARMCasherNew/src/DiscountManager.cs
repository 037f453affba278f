/*
 * Works out the discounts for a cashier's cheque and writes them onto its lines as discount-make
 * items, then refreshes the cheque's totals. ApplyDiscount drives the flow: it asks the discount
 * engine for discounts twice, updating line prices in between, then adds the internet-order and
 * e-recipe benefit discounts. It writes that set to the cheque, then builds a second set from
 * loyalty cards and programs and writes that set too. ApplyDiscountToCheque turns each discount
 * value into per-line items and drops loyalty programs that clash with the applied discounts.
 * Separate public entry points handle rounding discounts and filling a card policy from a stored
 * procedure's first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMBusinessLogic;
using System.Data;
using ralraRex.ARMUtils;
using ralraRex.ARMCommon.Log;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Loyalty;
using ralraRex.ARMCasher.LSPoint.Worker;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Discount2.Server;
using ralraRex.CommonEx;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMBusinessLogic.Discount;
using ralraRex.ARMBusinessLogic.Discount.Managers;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using System.Linq.Expressions;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    using MetaData.Server;

    public static class DiscountManager
    {
        /// <summary>
        /// Chosen once by the static constructor and shared by every call; it decides whether the
        /// engine may run at all and supplies the item rows sent to it.
        /// </summary>
        private static IDiscountPrepare discountPrepare;

        /// <summary>
        /// The license flag is read only here, so a license change takes effect only after the type
        /// is initialised again, typically on restart.
        /// </summary>
        static DiscountManager()
        {
            if (AppConfigManager.IsGardeliaLic)
            {
                discountPrepare = new DiscountPrepareGardelia();
            }
            else
            {
                discountPrepare = new DiscountPrepare();
            }
        }

        /// <summary>
        /// Returns an empty CHEQUEINFO and an empty value list when the prepare object forbids
        /// calculation. Callers then see no items and no discounts rather than null. Otherwise ci's
        /// item list is replaced in place with rows taken from the cheque, so ci is changed as a
        /// side effect. The engine's result and its per-lot discount values both go back to the
        /// caller.
        /// </summary>
        private static CHEQUEINFO CalculateDiscount(CHEQUE cheque, CHEQUEINFO ci, bool applyPrice, out List<DISCOUNT_VALUE_INFO> discountValueInfoList, bool allowInternetOrderDiscount)
        {
            if (!discountPrepare.AllowCalculateDiscount(cheque, allowInternetOrderDiscount))
            {
                discountValueInfoList = new List<DISCOUNT_VALUE_INFO>();
                return new CHEQUEINFO();
            }

            // Clearing first matters because ApplyDiscount passes the same CHEQUEINFO into both
            // calculation passes; without it the second pass would send every row twice.
            ci.Items.Clear();
            ci.Items.AddRange(discountPrepare.GetChequeInfoItems(cheque));
            ServerType discountServer = GetDiscountServer();
            ARMLogger.Trace("Расчет скидок в БД {0}", discountServer);
            return new DISCOUNT2_BL(discountServer).Calculate(ci, applyPrice, out discountValueInfoList);
        }

        /// <summary>
        /// The central server is used only when the till is online and local discount application
        /// is switched off; in every other case the default ServerType is returned. For example,
        /// online with DiscountApplyLocal true still gives the default.
        /// </summary>
        private static ServerType GetDiscountServer()
        {
            ServerType discountServer = default(ServerType);
            if (DBUtils.IsOnline && !AppConfigManager.DiscountApplyLocal)
            {
                discountServer = ServerType.Server;
            }

            return discountServer;
        }

        /// <summary>
        /// Only discount values whose lot is on the cheque are used. Values for other lots are
        /// dropped silently. Items are appended to each line's Discount2MakeItemList without
        /// clearing it, so ApplyDiscount can call this twice and keep both sets. Ends with
        /// CalculateFields so totals reflect the new items.
        /// </summary>
        public static void ApplyDiscountToCheque(CHEQUE cheque, IEnumerable<DISCOUNT_VALUE_INFO> sDiscountCardCollection)
        {
            Dictionary<DISCOUNT_VALUE_INFO, List<ILoyaltyProgram>> incompatibleWithLoyaltiesDiscounts = new Dictionary<DISCOUNT_VALUE_INFO, List<ILoyaltyProgram>>();
            List<Guid> idLots = cheque.CHEQUE_ITEMS.Select((CHEQUE_ITEM s) => s.ID_LOT_GLOBAL).Distinct().ToList();
            List<DISCOUNT_VALUE_INFO> lotDiscounts = sDiscountCardCollection.Where((DISCOUNT_VALUE_INFO w) => { return idLots.Contains(w.ID_LOT_GLOBAL); }).ToList();

            foreach (DISCOUNT_VALUE_INFO discountValueInfo in lotDiscounts)
            {
                // A discount is recorded against a loyalty program only when the program neither
                // declares it compatible nor owns it by type. A discount that is foreign to two
                // programs is listed under both.
                foreach (ILoyaltyProgram lp in cheque.LoyaltyPrograms.Values)
                {
                    bool isCompatibleDiscount = lp.IsCompatibleTo(discountValueInfo.ID_DISCOUNT2_GLOBAL);
                    bool isOurDiscount = (discountValueInfo.TYPE == LoyaltyHelper.GetDiscountType(lp.LoyaltyType));
                    if (!isCompatibleDiscount && !isOurDiscount)
                    {
                        if (!incompatibleWithLoyaltiesDiscounts.ContainsKey(discountValueInfo))
                        {
                            incompatibleWithLoyaltiesDiscounts.Add(discountValueInfo, new List<ILoyaltyProgram>());
                        }

                        incompatibleWithLoyaltiesDiscounts[discountValueInfo].Add(lp);
                    }
                }

                // Every cheque line with the discount's lot gets its own make item carrying the
                // same rounded AMOUNT.
                List<CHEQUE_ITEM> lotChequeItems = cheque.CHEQUE_ITEMS.Where((CHEQUE_ITEM w) => w.ID_LOT_GLOBAL.Equals(discountValueInfo.ID_LOT_GLOBAL)).ToList();

                foreach (CHEQUE_ITEM item in lotChequeItems)
                {
                    DISCOUNT2_MAKE_ITEM discountItem = new DISCOUNT2_MAKE_ITEM
                    {
                        ID_CHEQUE_ITEM_GLOBAL = item.ID_CHEQUE_ITEM_GLOBAL,
                        INFO_CASHIER = discountValueInfo.INFO_CASHIER,
                        INFO_CHEQUE = discountValueInfo.INFO_CHEQUE,
                        AMOUNT = UtilsArm.Round(discountValueInfo.VALUE),
                        TYPE = discountValueInfo.TYPE,
                        INFO_ON_ITEM = (discountValueInfo.INFO_ON_ITEM != 0),
                        DISABLE_PRINT_DISCOUNT_TEXT = discountValueInfo.DISABLE_PRINT_DISCOUNT_TEXT,
                        BARCODE = discountValueInfo.BARCODE,
                        DISCOUNT2_NAME = discountValueInfo.DISCOUNT2_NAME
                    };

                    // For this fixed set of known program ids the program id is copied onto the
                    // item before the TYPE switch below. That way these discounts carry a program
                    // id even when their TYPE matches none of the switch cases.
                    if (discountValueInfo.ID_DISCOUNT2_GLOBAL == InternetOrderDiscountProgram.ID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = InternetOrderDiscountProgram.ID;
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == new Guid("49086656-F92E-4AA8-BA30-A424025D1AF4"))
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = new Guid("49086656-F92E-4AA8-BA30-A424025D1AF4");
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID;
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == ARM_DISCOUNT2_PROGRAM.SailPlayDiscountGUID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = ARM_DISCOUNT2_PROGRAM.SailPlayDiscountGUID;
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == ARM_DISCOUNT2_PROGRAM.MindboxDiscountGUID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = ARM_DISCOUNT2_PROGRAM.MindboxDiscountGUID;
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == ARM_DISCOUNT2_PROGRAM.AstraZenecaDiscountGUID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = ARM_DISCOUNT2_PROGRAM.AstraZenecaDiscountGUID;
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == ARM_DISCOUNT2_PROGRAM.DiscountMobileDiscountGUID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = ARM_DISCOUNT2_PROGRAM.DiscountMobileDiscountGUID;
                    }
                    else if (discountValueInfo.ID_DISCOUNT2_GLOBAL == RetailRecipeBenefitDiscountProgram.ID)
                    {
                        discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = RetailRecipeBenefitDiscountProgram.ID;
                    }


                    item.Discount2MakeItemList.Add(discountItem);
                    // TYPE picks which id field receives ID_DISCOUNT2_GLOBAL; any other TYPE, such
                    // as the loyalty codes set in ApplyDiscount, leaves the id fields as set
                    // above.
                    switch (discountValueInfo.TYPE)
                    {
                        case "PROGRAM":
                            discountItem.ID_DISCOUNT2_PROGRAM_GLOBAL = discountValueInfo.ID_DISCOUNT2_GLOBAL;
                            break;
                        case "CARD":
                            discountItem.ID_DISCOUNT2_CARD_GLOBAL = discountValueInfo.ID_DISCOUNT2_GLOBAL;
                            Guid? idDiscount2CardTypeGlobal = default(Guid?);
                            // The card type is taken first from a matching policy already on the
                            // cheque, and only if that gives no non-empty type is it looked up by
                            // card id.
                            if (cheque.DiscountCardPolicyList != null && cheque.DiscountCardPolicyList.Count > 0)
                            {
                                List<DISCOUNT2_CARD_POLICY> muls3 = cheque.DiscountCardPolicyList;
                                bool dp(DISCOUNT2_CARD_POLICY policy) { return policy.ID_DISCOUNT2_CARD_GLOBAL.Equals(discountValueInfo.ID_DISCOUNT2_GLOBAL); }
                                DISCOUNT2_CARD_POLICY dISCOUNT2_CARD_POLICY = muls3.FirstOrDefault(dp);
                                if (dISCOUNT2_CARD_POLICY != null)
                                {
                                    if (!dISCOUNT2_CARD_POLICY.ID_DISCOUNT2_CARD_TYPE_GLOBAL.Equals(Guid.Empty))
                                    {
                                        idDiscount2CardTypeGlobal = dISCOUNT2_CARD_POLICY.ID_DISCOUNT2_CARD_TYPE_GLOBAL;
                                    }
                                }
                            }

                            if (!idDiscount2CardTypeGlobal.HasValue)
                            {
                                idDiscount2CardTypeGlobal = new DISCOUNT2_CARD_TYPE_BL().GetCardTypeGuidByCard(discountValueInfo.ID_DISCOUNT2_GLOBAL);
                            }

                            discountItem.ID_DISCOUNT2_CARD_TYPE_GLOBAL = idDiscount2CardTypeGlobal.Value;
                            break;
                        case "INSURANCE":
                            discountItem.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL = discountValueInfo.ID_DISCOUNT2_GLOBAL;
                            break;
                    }
                }
            }

            // Programs listed for a discount are removed from the cheque and the cashier is told
            // which ones. The removal runs inside the loop, once for each incompatible discount.
            if (incompatibleWithLoyaltiesDiscounts.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("К чеку были применены дисконтные программы, несовместимые с добавленными программами лояльности.");
                sb.AppendLine();
                foreach (KeyValuePair<DISCOUNT_VALUE_INFO, List<ILoyaltyProgram>> discountInfo in incompatibleWithLoyaltiesDiscounts)
                {
                    sb.AppendFormat("\"{0}\" несовместима с программами лояльности:", discountInfo.Key.DISCOUNT2_NAME)
                      .AppendLine();

                    foreach (ILoyaltyProgram l in discountInfo.Value)
                    {
                        sb.AppendFormat("\"{0}\"", l.Name).AppendLine();
                    }

                    cheque.RemoveAllLp(l => discountInfo.Value.Contains(l));
                    sb.AppendLine();
                    sb.AppendLine("Несовместимые программы лояльности были убраны из чека");

                    UtilsArm.ShowMessageInformationOK(sb.ToString());
                }
            }

            cheque.CalculateFields();
        }


        /// <summary>
        /// Returns null when the policy is not an LSPointCard or its client type differs, so the
        /// caller adds nothing. Otherwise the worker's paid bonus is written into the card and
        /// spread over the cheque lines in proportion to line value. For example, a SumDiscount of
        /// 50, a line of 200 × 2 and a SumWithoutDiscount of 1000 give 50·400/1000 = 20.00.
        /// </summary>
        private static IEnumerable<DISCOUNT_VALUE_INFO> ApplyLSPoint(CHEQUE cheque, DISCOUNT2_CARD_POLICY sDiscountCard)
        {
            var lsCard = sDiscountCard as LSPointCard;
            if (lsCard == null)
                return null;

            if (lsCard.ClientTypeId != Convert.ToInt32((int)LoyaltyType.LsPoint))
                return null;

            var paidBonus = LSPointWorker.Instance.PaidBonus / 100;

            // The worker's card number becomes both NUMBER and BARCODE of the policy, overwriting
            // whatever the policy held.
            sDiscountCard.NUMBER = LSPointWorker.Instance.CardNumber;
            sDiscountCard.BARCODE = LSPointWorker.Instance.CardNumber;
            lsCard.SumDiscount = paidBonus;
            var specialPolicyParam = new SpecialDiscountParamDecimal();
            specialPolicyParam.Value = lsCard.SumDiscount;
            // The discount sum is passed to the engine wrapped as a decimal special parameter on
            // the policy object itself.
            sDiscountCard.SpecialDiscountParam = new SpecialDiscountParam();
            sDiscountCard.SpecialDiscountParam.Value = specialPolicyParam;

            List<DISCOUNT_VALUE_INFO> sDiscountCardCollection = new List<DISCOUNT_VALUE_INFO>();
            DISCOUNT_VALUE_INFO dISCOUNT_VALUE_INFO;
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                dISCOUNT_VALUE_INFO = new DISCOUNT_VALUE_INFO();
                // Each value sets only TYPE, VALUE and lot; no discount id or name is set here.
                dISCOUNT_VALUE_INFO.TYPE = "PROGRAM";
                dISCOUNT_VALUE_INFO.VALUE = Math.Round(lsCard.SumDiscount * item.PRICE * item.QUANTITY / cheque.SumWithoutDiscount, 2);
                dISCOUNT_VALUE_INFO.ID_LOT_GLOBAL = item.ID_LOT_GLOBAL;
                sDiscountCardCollection.Add(dISCOUNT_VALUE_INFO);
            }

            return sDiscountCardCollection;

        }

        /// <summary>
        /// Only places the card's DiscountSum on the card as a decimal special parameter. The
        /// returned list is always empty, so it adds no per-line values of its own.
        /// </summary>
        private static IEnumerable<DISCOUNT_VALUE_INFO> ApplyRapidSoft(CHEQUE cheque, DISCOUNT2_CARD_POLICY sDiscountCard)
        {
            var rapid = sDiscountCard as RapidSoftCard;
            if (rapid == null)
                return null;

            var discountSum = rapid.DiscountSum;
            var specialPolicyParam = new SpecialDiscountParamDecimal();
            specialPolicyParam.Value = discountSum;
            rapid.SpecialDiscountParam = new SpecialDiscountParam();
            rapid.SpecialDiscountParam.Value = specialPolicyParam;

            return new List<DISCOUNT_VALUE_INFO>();
        }

        /// <summary>
        /// Produces values only for an internet-order cheque while online; otherwise the list stays
        /// empty and cheque fields are not recalculated. Per-lot discount data comes from the
        /// server keyed by lot. A line with an assigned lot is looked up by that lot, but its
        /// discount is still recorded against the line's own lot.
        /// </summary>
        private static IEnumerable<DISCOUNT_VALUE_INFO> ApplyInternetOrderProgram(CHEQUE cheque)
        {
            List<DISCOUNT_VALUE_INFO> result = new List<DISCOUNT_VALUE_INFO>();
            ARMLogger.Debug(string.Format("Попытка применить скидку интернет-заказа для чека {0}({1}, {2})", cheque.BARCODE, cheque.ID_TABLE_DATA_DOCUMENT_BASE, cheque.IsInternetOrder));
            if (cheque.IsInternetOrder && DBUtils.IsOnline)
            {
                var internetOrderBL = new InternetOrder.BusinessLogic.INTERNET_ORDER_BL();
                Dictionary<Guid, InternetOrder.BusinessObjects.LotInternetOrderDiscount> ioDiscounts = internetOrderBL.GetInternetOrderDiscountByCheque(cheque.ID_CHEQUE_GLOBAL);
                decimal totalSum = 0.0M;
                foreach (var chequeItem in cheque.CHEQUE_ITEMS)
                {
                    var idLotGlobal = chequeItem.ID_LOT_GLOBAL;
                    var idAssignedLot = chequeItem.IdAssignedLotGlobalForInternetOrder;
                    var idLotForDiscount = idAssignedLot ?? idLotGlobal;

                    if (ioDiscounts.ContainsKey(idLotForDiscount))
                    {
                        var ioDiscountData = ioDiscounts[idLotForDiscount];
                        decimal lotPriceVat = ioDiscountData.LotPrice;
                        // With an assigned lot the line's own LOT_PRICE_VAT is the base price
                        // instead of the server's lot price. Example: base 120, internet price
                        // 100, quantity 3 gives a discount of 20 × 3 = 60.
                        if (idAssignedLot.HasValue)
                        {
                            lotPriceVat = chequeItem.LOT_PRICE_VAT;
                        }
                        decimal internetPrice = ioDiscountData.InternetPrice;
                        decimal internetDiscount = lotPriceVat - internetPrice;
                        var discountInfo = new DISCOUNT_VALUE_INFO()
                        {
                            ID_LOT_GLOBAL = idLotGlobal,
                            ID_DISCOUNT2_GLOBAL = InternetOrderDiscountProgram.ID,
                            DISCOUNT2_NAME = "Интернет заказ",
                            VALUE = internetDiscount * chequeItem.QUANTITY,
                            DISABLE_PRINT_DISCOUNT_TEXT = false,
                            INFO_CASHIER = "Интернет заказ"
                        };
                        totalSum += discountInfo.VALUE;
                        result.Add(discountInfo);

                        // A positive ScPaid adds a second value for the same lot under a fixed
                        // program id, which ApplyDiscountToCheque also maps to a program id.
                        if (ioDiscountData.ScPaid > 0)
                        {
                            var discountScInfo = new DISCOUNT_VALUE_INFO()
                            {
                                ID_LOT_GLOBAL = idLotGlobal,
                                ID_DISCOUNT2_GLOBAL = new Guid("49086656-F92E-4AA8-BA30-A424025D1AF4"),
                                DISCOUNT2_NAME = "Интернет заказ - Связной",
                                VALUE = ioDiscountData.ScPaid,
                                DISABLE_PRINT_DISCOUNT_TEXT = false,
                                INFO_CASHIER = "Интернет заказ - Связной"
                            };

                            result.Add(discountScInfo);
                            totalSum += discountScInfo.VALUE;
                        }
                    }

                }
                cheque.CalculateFields();
            }
            return result;
        }

        /// <summary>
        /// The connection flag is the opposite of the GetDiscountServer test, so rounding data is
        /// read locally exactly when discounts are calculated locally. Totals are recalculated
        /// after the rounding discount is applied.
        /// </summary>
        public static void ApplyRoundingDiscount(CHEQUE cheque, bool isCashPaymentType)
        {
            var discountManager = new RoundingDiscount(new RoundingDiscountDataManager(new ArmServerConnectionString(!DBUtils.IsOnline || AppConfigManager.DiscountApplyLocal)));
            discountManager.Apply(cheque, isCashPaymentType);
            cheque.CalculateFields();
        }

        private static void ApplyLoyaltyDiscount(CHEQUE cheque, CHEQUEINFO chequeInfo)
        {
        }

        /// <summary>
        /// Handles the preferential e-recipe only when the cheque carries RetailRecipeApply; with
        /// none it returns an empty list and skips recalculation. Each recipe item's benefit sum is
        /// a budget consumed across the matching recipe-issue lines in order.
        /// </summary>
        private static IEnumerable<DISCOUNT_VALUE_INFO> ApplyRetailRecipeBenefitDiscountProgram(CHEQUE cheque)
        {
            List<DISCOUNT_VALUE_INFO> result = new List<DISCOUNT_VALUE_INFO>();
            RetailRecipeApplyEventArgs retailRecipeApply = cheque.RetailRecipeApply;
            if (retailRecipeApply == null)
            {
                return result;
            }

            ARMLogger.Debug(string.Format("Попытка применить компенсацию по льготному электронному рецепту для чека {0}({1})", cheque.BARCODE, cheque.ID_TABLE_DATA_DOCUMENT_BASE));
            var recipeDcChequeItems = cheque.CHEQUE_ITEMS.Where(c => c.IS_RECIPE_ISSUE).ToArray();
            Dictionary<SyvoVex.Interfaces.Interfaces.IERecipeItem, List<RetailRecipeLotTakeEventArgs>> recipeItem2StockDetail = retailRecipeApply.RecipeItem2StockDetail;
            foreach (KeyValuePair<SyvoVex.Interfaces.Interfaces.IERecipeItem, List<RetailRecipeLotTakeEventArgs>> kvRecipe2Stock in recipeItem2StockDetail)
            {
                SyvoVex.Interfaces.Interfaces.IERecipeItem recipeItem = kvRecipe2Stock.Key;
                List<RetailRecipeLotTakeEventArgs> stockDetails = kvRecipe2Stock.Value;

                decimal benefitSum = recipeItem.BenefitSum ?? 0;
                foreach (RetailRecipeLotTakeEventArgs stockDetail in stockDetails)
                {
                    var idLotGlobal = stockDetail.StockDetail.ID_LOT_GLOBAL;
                    foreach (CHEQUE_ITEM cheque_item in recipeDcChequeItems)
                    {
                        Guid idLotGlobalCheque = cheque_item.ID_LOT_GLOBAL;
                        if (idLotGlobalCheque == idLotGlobal)
                        {
                            // The line value uses LOT_PRICE_VAT, which ApplyDiscount may already
                            // have changed from the first calculation pass.
                            decimal itemSum = cheque_item.LOT_PRICE_VAT * cheque_item.QUANTITY;
                            // Компенсация
                            decimal comDcValue = 0;
                            if (benefitSum > 0)
                            {
                                // Compensation is capped at the line value and the rest of the
                                // budget carries to the next matching line. Example: budget 150,
                                // lines of 100 and 80 give 100, then 50, leaving 0.
                                comDcValue = benefitSum > itemSum ? itemSum : benefitSum;
                                var discountInfo = new DISCOUNT_VALUE_INFO()
                                {
                                    ID_LOT_GLOBAL = idLotGlobalCheque,
                                    ID_DISCOUNT2_GLOBAL = RetailRecipeBenefitDiscountProgram.ID,
                                    DISCOUNT2_NAME = "Компенсация по льготному электронному рецепту",
                                    VALUE = comDcValue,
                                    DISABLE_PRINT_DISCOUNT_TEXT = false,
                                    INFO_CASHIER = string.Empty
                                };
                                result.Add(discountInfo);
                                benefitSum -= comDcValue;
                            }

                            // Без доплаты
                            long idGoods = cheque_item.ID_GOODS;
                            if (RetailRecipeUtils.IsNeedFreeForLgota(idGoods))
                            {
                                decimal lgotaDcValue = (itemSum - comDcValue);
                                var discountInfo = new DISCOUNT_VALUE_INFO()
                                {
                                    ID_LOT_GLOBAL = idLotGlobalCheque,
                                    ID_DISCOUNT2_GLOBAL = NeedFreeForLgotaDiscountProgram.ID,
                                    DISCOUNT2_NAME = "Льготный отпуск без доплаты",
                                    VALUE = lgotaDcValue,
                                    DISABLE_PRINT_DISCOUNT_TEXT = false,
                                    INFO_CASHIER = string.Empty
                                };
                                result.Add(discountInfo);
                            }
                        }
                    }
                }

            }

            cheque.CalculateFields();
            return result;
        }

        /// <summary>
        /// Raises the start event first and passes its result into the completion event, so both
        /// brackets the whole run. Make items are cleared on every line before calculation, so each
        /// call rebuilds all discounts from scratch. Loyalty discounts are written in a second
        /// ApplyDiscountToCheque call after the engine's discounts, on top of the already adjusted
        /// lines.
        /// </summary>
        public static void ApplyDiscount(CHEQUE cheque, IEnumerable<DISCOUNT_CARD_ITEM> discountCardList, IEnumerable<DISCOUNT_INSURANCE_POLICY_ITEM> discountPolicyList, IEnumerable<DISCOUNT_PROGRAM_ITEM> discountProgramList, IEnumerable<DISCOUNT2_CARD_POLICY> sDiscountCardCollection,
            bool allowInternetOrderDiscount)
        {
            ApplyDiscountStartEvent ads = BusinessLogicEvents.Instance.OnApplyDiscountStart(new ApplyDiscountStartEvent(cheque));

            CHEQUEINFO chequeInfo = new CHEQUEINFO
            {
                CHEQUE_DATE = DateTime.Now,
                ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL,
                ID_DOCUMENT_BASE_GLOBAL = cheque.ID_DOCUMENT_BASE_GLOBAL,
                ID_TABLE_DATA_DOCUMENT_BASE = cheque.ID_TABLE_DATA_DOCUMENT_BASE,
                ID_CASH_REGISTER = AppConfigManager.IdCashRegister
            };

            chequeInfo.Discount_card_items.AddRange(discountCardList);
            chequeInfo.Discount_insurance_policy_items.AddRange(discountPolicyList);
            chequeInfo.Discount_program_items.AddRange(discountProgramList);
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                item.Discount2MakeItemList.Clear();
            }

            ApplyLoyaltyDiscount(cheque, chequeInfo);

            List<DISCOUNT_VALUE_INFO> discountValueInfoList;
            // First pass with applyPrice true; its item results are used to reset line prices
            // before the second pass.
            CHEQUEINFO preChequeInfo = CalculateDiscount(cheque, chequeInfo, true, out discountValueInfoList, allowInternetOrderDiscount);

            // Rows with zero quantity are skipped, which also keeps the price division below away
            // from zero.
            List<CHEQUEINFO_ITEM> list = preChequeInfo.Items.Where((CHEQUEINFO_ITEM w) => w.QTY != 0).ToList();

            foreach (CHEQUEINFO_ITEM item in list)
            {
                // Only lines with the same lot and exactly the same quantity as the result row
                // take the new price. Example: SUM_WITH_DISCOUNT 100.01 over QTY 2 gives 50.005,
                // rounded away from zero to 50.01.
                List<CHEQUE_ITEM> chequeItems = cheque.CHEQUE_ITEMS.Where((CHEQUE_ITEM w) => w.ID_LOT_GLOBAL.Equals(item.ID_LOT_GLOBAL) && w.QUANTITY == item.QTY).ToList();
                foreach (CHEQUE_ITEM chequeItem in chequeItems)
                {
                    chequeItem.LOT_PRICE_VAT = Math.Round(item.SUM_WITH_DISCOUNT / item.QTY, 2, MidpointRounding.AwayFromZero);
                }
            }

            // Second pass with applyPrice false runs against the repriced lines; values from both
            // passes are applied together.
            CalculateDiscount(cheque, chequeInfo, false, out var discountValueInfoList2, allowInternetOrderDiscount);
            var dcSum = new List<DISCOUNT_VALUE_INFO>(discountValueInfoList);
            dcSum.AddRange(discountValueInfoList2);
            dcSum.AddRange(ApplyInternetOrderProgram(cheque));
            dcSum.AddRange(ApplyRetailRecipeBenefitDiscountProgram(cheque));

            ApplyDiscountToCheque(cheque, dcSum);
            // The list is reused for the loyalty stage after the first write to the cheque.
            dcSum.Clear();

            foreach (DISCOUNT2_CARD_POLICY sDiscountCard in sDiscountCardCollection)
            {
                // Each policy goes through the LSPoint step when that option is on and may also be
                // handled as a loyalty card below.
                if (AppConfigurator.EnableLSPoint)
                {
                    IEnumerable<DISCOUNT_VALUE_INFO> result = ApplyLSPoint(cheque, sDiscountCard);
                    if (result != null)
                        dcSum.AddRange(result);
                }

                LoyaltyCard loyaltyCard = sDiscountCard as LoyaltyCard;
                if (loyaltyCard != null)
                {
                    ILoyaltyProgram lp;

                    if (cheque.LoyaltyPrograms.TryGetValue(loyaltyCard.LoyaltyType, out lp))
                    {
                        // Only programs that give an explicit discount are split here; the sum is
                        // spread over lines keyed by cheque line id. ToDictionary would throw if
                        // two lines shared an id.
                        if (lp.IsExplicitDiscount)
                        {
                            var itemSumDict = cheque.CHEQUE_ITEMS.ToDictionary(
                                       item => item.ID_CHEQUE_ITEM_GLOBAL,
                                       item => item.SUMM);
                            try
                            {
                                var loyaltyPos = LoyaltyProgManager.Distribute(itemSumDict, cheque.SUMM, loyaltyCard.DiscountSum);
                                foreach (var loyaltyItem in loyaltyPos)
                                {
                                    var discountInfo = new DISCOUNT_VALUE_INFO
                                    {
                                        DISCOUNT2_NAME = LoyaltyProgManager.GetLoyaltyProgramName(loyaltyCard.LoyaltyType, loyaltyCard)
                                    };
                                    // TYPE gets a short code per loyalty type; unlisted types
                                    // leave TYPE unset, and such values then miss every case of
                                    // the TYPE switch in ApplyDiscountToCheque.
                                    switch (loyaltyCard.LoyaltyType)
                                    {
                                        case LoyaltyType.Sber:
                                            discountInfo.TYPE = "SBER";
                                            break;
                                        case LoyaltyType.RapidSoft:
                                            discountInfo.TYPE = "RAPID";
                                            break;
                                        case LoyaltyType.Svyazny:
                                            discountInfo.TYPE = "SVYAZ";
                                            break;
                                        case LoyaltyType.Wallet:
                                            discountInfo.TYPE = "PH_WL";
                                            break;
                                        case LoyaltyType.Domestic:
                                            discountInfo.TYPE = "LP_DOMESTIC";
                                            break;
                                        case LoyaltyType.GMCard:
                                            discountInfo.TYPE = "LP_GM";
                                            break;
                                        case LoyaltyType.Splay:
                                            discountInfo.TYPE = "LP_SPLAY";
                                            break;
                                        default:
                                            break;
                                    }
                                    
                                    bool loyaltyAsPaymentForDomestic=false;
                                    // A domestic program whose parameters say to apply the
                                    // discount as prepayment adds no discount value here.
                                    if (discountInfo.TYPE == "LP_DOMESTIC")
                                    {
                                        var domesticParams=lp.GetLoyaltyParams() as ralraRex.Loyalty.Domestic.Params;
                                        if(domesticParams!=null)
                                        {
                                            loyaltyAsPaymentForDomestic=domesticParams.ApplyDiscountAsPrepayment;
                                        }
                                    }
                                    
                                    if(!loyaltyAsPaymentForDomestic)
                                    {
                                        discountInfo.ID_DISCOUNT2_GLOBAL = loyaltyCard.ID_DISCOUNT2_CARD_GLOBAL;
                                        discountInfo.VALUE = loyaltyItem.Value;
                                        // First throws if the distributor returns a line id not on
                                        // the cheque.
                                        discountInfo.ID_LOT_GLOBAL = cheque.CHEQUE_ITEMS.First(f => f.ID_CHEQUE_ITEM_GLOBAL.Equals(loyaltyItem.Key))
                                                                           .ID_LOT_GLOBAL;
                                        dcSum.Add(discountInfo);
                                    }
                                }
                            }
                            catch (InvalidLoyaltySumException ilse)
                            {
                                ARMLogger.Error(ilse.Message);
                                ARMLogger.Error(ilse.ToString());
                                // The failure is logged and rethrown wrapped with the loyalty
                                // type, so the whole ApplyDiscount call stops before the second
                                // write.
                                throw new InvalidLoyaltySumException(loyaltyCard.LoyaltyType, ilse.Message, ilse);
                            }

                        }
                    }
                }
            }

            // Programs that neither give an explicit discount nor are used as a discount get their
            // own pre-order calculation, run in SortOrder order.
            var loyaltiesToCalculate =
                cheque.LoyaltyPrograms.Values.Where(l => !l.IsExplicitDiscount && !LoyaltyProgManager.IsUsedAsDiscount(l)).ToList();

            foreach (ILoyaltyProgram loyaltyProgram in loyaltiesToCalculate.OrderBy(l => l.SortOrder))
            {
                loyaltyProgram.PreOrderCalculation(cheque);
            }

            // Union removes duplicate policies as judged by the policy type's equality; programs
            // that return no card are left out.
            var discountCards =
                cheque.DiscountCardPolicyList.Union(
                    loyaltiesToCalculate.Select(l => l.GetLoyaltyCard()).Where(c => c != null))
                       .ToList();

            // All is used as a loop: the lambda always returns true, so every card is visited.
            // IsSubclassOf is false for LoyaltyCard itself, so only derived card types give their
            // ExtraDiscounts.
            discountCards.All(c =>
            {
                if (c.GetType().IsSubclassOf(typeof(LoyaltyCard)))
                {
                    dcSum.AddRange(((LoyaltyCard)c).ExtraDiscounts);
                }
                return true;
            });

            ApplyDiscountToCheque(cheque, dcSum);

            cheque.CalculateBonusMargin();
            BusinessLogicEvents.Instance.OnApplyDiscountComplete(new ApplyDiscountCompleteEvent(cheque, ads));
        }

        /// <summary>
        /// Leaves the policy untouched when the procedure fails or returns no row. Each field is
        /// set only when its column exists. Name parts FAM, FNAM and MNAM join with single spaces
        /// in that order, and an ORG column appends a labelled organisation name. For example, only
        /// FNAM and ORG give "FNAM-value Название организации: ORG-value".
        /// </summary>
        public static void FillDiscount2SDSCardPolicyFromBase(DISCOUNT2_CARD_POLICY policy, string filter)
        {
            DataRow row = GetDiscount2SDSCardPolicyRow(filter);
            if (row == null)
                return;

            if (row.Table.Columns.Contains("LIMIT"))
                policy.ACCUMULATE_SUM = (decimal)row["LIMIT"];

            string memberName = string.Empty;
            if (row.Table.Columns.Contains("FAM"))
            {
                memberName = (string)row["FAM"];
            }
            if (row.Table.Columns.Contains("FNAM"))
            {
                memberName = String.IsNullOrEmpty(memberName) ? (string)row["FNAM"] : String.Format("{0} {1}", memberName, row["FNAM"]);
            }
            if (row.Table.Columns.Contains("MNAM"))
            {
                memberName = String.IsNullOrEmpty(memberName) ? (string)row["MNAM"] : String.Format("{0} {1}", memberName, row["MNAM"]);
            }
            if (row.Table.Columns.Contains("ORG"))
            {
                string info = String.Format("Название организации: {0}", row["ORG"]);
                memberName = String.IsNullOrEmpty(memberName) ? info : String.Format("{0} {1}", memberName, info);
            }
            policy.MEMBER_FULLNAME = memberName;
        }

        /// <summary>
        /// Returns the first row of the first result table, or null on any execution error (after
        /// logging it) and on an empty result. Single quotes in the filter are doubled so the value
        /// stays inside the quoted procedure argument, and a null filter is sent as an empty
        /// string.
        /// </summary>
        private static DataRow GetDiscount2SDSCardPolicyRow(string filter)
        {
            DataSet setResult;
            try
            {
                setResult = MultiServerBL.Exec(string.Format("EXEC GET_SDS_CARD '{0}'", (filter ?? string.Empty).Replace("'", "''")));
            }
            catch (Exception ex)
            {
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
                return null;
            }

            if (setResult.Tables.Count < 1)
                return null;

            DataTable table = setResult.Tables[0];

            if (table.Rows.Count < 1)
                return null;

            return table.Rows[0];
        }
    }
}
