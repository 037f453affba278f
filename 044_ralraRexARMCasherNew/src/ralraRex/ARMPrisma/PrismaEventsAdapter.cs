/*
 * Forwards the cash register's business events to a Prisma session. Attaching stores the session,
 * clears the EventHandler<> fields of the business-event singleton and rebuilds a table from
 * event-args type to Prisma event code. It then subscribes one static handler to each event whose
 * arguments derive from ArmBusinessEventArgs. When an event fires, the handler finds the code for
 * its exact args type, builds a package from cheque, payment, card or item data, sends it and logs
 * the answer. The session and the table are static, so a later attach replaces the earlier one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCommon.Log;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMPrisma
{
    public static class PrismaEventsAdapter
    {
        #region Events When Everyone Else Shows Blank Looks

        static PrismaSession prismaSession;

        public static void AttachPrismaToARM(PrismaSession PrismaSession)
        {
            prismaSession = PrismaSession;

            // Every non-public instance field of generic type EventHandler<> on the singleton is
            // set to null. Where such a field holds an event's subscribers, this drops all
            // handlers added before, including those from an earlier attach.
            var fieldInfos = typeof(BusinessLogicEvents).GetFields(System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            foreach (var fi in fieldInfos)
	        {
                if (fi.FieldType.IsGenericType && fi.FieldType.GetGenericTypeDefinition() == typeof(EventHandler<>))
                    fi.SetValue(BusinessLogicEvents.Instance, null);
	        }

            // Cleared before refilling because Dictionary.Add throws on a duplicate key, which a
            // second attach would otherwise hit.
            ArmToPrismaEvents.Clear();

            ArmToPrismaEvents.Add(typeof(CashWithdrawalBeginEvent), PrismaEvents.CashWitdrawalBegin);
            ArmToPrismaEvents.Add(typeof(CashWithdrawalEndEvent), PrismaEvents.CashWitdrawalEnd);
            ArmToPrismaEvents.Add(typeof(CashDepositBeginEvent), PrismaEvents.CashDepositBegin);
            ArmToPrismaEvents.Add(typeof(CashDepositEndEvent), PrismaEvents.CashDepositEnd);
            ArmToPrismaEvents.Add(typeof(ChequeItemDiscountApplyEvent), PrismaEvents.ChequeItemDiscountApply);
            ArmToPrismaEvents.Add(typeof(DepositedChequeSaveEvent), PrismaEvents.DepositedChequeSave);
            ArmToPrismaEvents.Add(typeof(DepositedChequeLoadEvent), PrismaEvents.DepositedChequeLoad);
            ArmToPrismaEvents.Add(typeof(CashierLoginEvent), PrismaEvents.CashierEmployeeLogin);
            ArmToPrismaEvents.Add(typeof(BeginChequeEvent), PrismaEvents.BeginCheque);
            ArmToPrismaEvents.Add(typeof(EndChequeEvent), PrismaEvents.EndCheque);
            ArmToPrismaEvents.Add(typeof(ChequeItemAddEvent), PrismaEvents.ChequeItemAdd);
            ArmToPrismaEvents.Add(typeof(ChequeItemQtyChangeEvent), PrismaEvents.ChequeItemQtyChange);
            ArmToPrismaEvents.Add(typeof(ChequeItemPriceChangeEvent), PrismaEvents.ItemPriceChange);
            ArmToPrismaEvents.Add(typeof(ChequeItemDeleteEvent), PrismaEvents.ChequeItemDelete);
            ArmToPrismaEvents.Add(typeof(ChequeCancelEvent), PrismaEvents.ChequeCancel);
            ArmToPrismaEvents.Add(typeof(CashSubTotalEvent), PrismaEvents.CashSubTotal);
            ArmToPrismaEvents.Add(typeof(CashLessSubTotalEvent), PrismaEvents.CashLessSubTotal);
            ArmToPrismaEvents.Add(typeof(CreditCardSaleEvent), PrismaEvents.CreditCardSale);
            ArmToPrismaEvents.Add(typeof(InternalCreditCardSaleEvent), PrismaEvents.InternalCreditCardSale);
            ArmToPrismaEvents.Add(typeof(DiscountCardSaleEvent), PrismaEvents.DiscountCardSale);
            ArmToPrismaEvents.Add(typeof(CashSaleEvent), PrismaEvents.CashSale);
            ArmToPrismaEvents.Add(typeof(CashLessSaleEvent), PrismaEvents.CashLessSale);
            ArmToPrismaEvents.Add(typeof(ChequePrintEvent), PrismaEvents.ChequePrint);
            ArmToPrismaEvents.Add(typeof(CashDrawerOpenEvent), PrismaEvents.CashDrawerOpen);
            ArmToPrismaEvents.Add(typeof(RedemptionCheckBeginEvent), PrismaEvents.RedemptionCheckBegin);
            ArmToPrismaEvents.Add(typeof(RedemptionCheckEndEvent), PrismaEvents.RedemptionCheckEnd);
            ArmToPrismaEvents.Add(typeof(CashDrawerAutoOpenEvent), PrismaEvents.CashDrawerAutoOpen);
            ArmToPrismaEvents.Add(typeof(RentingEvent), PrismaEvents.Renting);
            ArmToPrismaEvents.Add(typeof(GoodsChequePrintEvent), PrismaEvents.TransferCheque);
            ArmToPrismaEvents.Add(typeof(ChequeDiscountApplyEvent), PrismaEvents.ChequeDiscountApply);
            ArmToPrismaEvents.Add(typeof(GoodsByArticleAddEvent), PrismaEvents.GoodsAddByArticuleCode);
            ArmToPrismaEvents.Add(typeof(GoodsByBarcodeAddEvent), PrismaEvents.GoodsAddByBarcode);
            ArmToPrismaEvents.Add(typeof(GoodsByScannerAddEvent), PrismaEvents.GoodsAddByScan);
            ArmToPrismaEvents.Add(typeof(GoodsByListAddEvent), PrismaEvents.GoodsAddByList);
            ArmToPrismaEvents.Add(typeof(GoodsByPriceAddEvent), PrismaEvents.GoodsAddByPrice);
            ArmToPrismaEvents.Add(typeof(ForbiddenGoodsSaleEvent), PrismaEvents.ForbiddenGoodsSale);
            ArmToPrismaEvents.Add(typeof(CashRegisterRebootEvent), PrismaEvents.CashRegisterReset);
            // Both price-change args types map to ItemPriceChange, so the package does not tell
            // them apart.
            ArmToPrismaEvents.Add(typeof(ChequeItemPriceChangedEvent), PrismaEvents.ItemPriceChange);

            ArmToPrismaEvents.Add(typeof(AdminLoginEvent), PrismaEvents.AdminLogin);
            ArmToPrismaEvents.Add(typeof(TaxInspectorLoginEvent), PrismaEvents.TaxInspectorLogin);
            ArmToPrismaEvents.Add(typeof(BeginAdminCashDepositEvent), PrismaEvents.BeginAdminCashDeposit);
            ArmToPrismaEvents.Add(typeof(BeginAdminCashWithdrawalEvent), PrismaEvents.BeginAdminCashWithdrawal);
            ArmToPrismaEvents.Add(typeof(AdminChequeCopyPrintEvent), PrismaEvents.AdminChequeCopyPrint);
            ArmToPrismaEvents.Add(typeof(AdminChequePrintEvent), PrismaEvents.AdminChequePrint);
            ArmToPrismaEvents.Add(typeof(AdminCashDrawerOpenEvent), PrismaEvents.AdminCashDrawerOpen);
            ArmToPrismaEvents.Add(typeof(EndAdminCashDepositEvent), PrismaEvents.EndAdminCashDeposit);
            ArmToPrismaEvents.Add(typeof(EndAdminCashWithdrawalEvent), PrismaEvents.EndAdminCashWithdrawal);
            ArmToPrismaEvents.Add(typeof(DenyItemDiscountChooseEvent), PrismaEvents.DenyItemDiscountChoose);

            // GetEvents returns public events only. An event whose handler type is not generic
            // yields no arguments and is skipped.
            var eventInfos = typeof(BusinessLogicEvents).GetEvents();

            foreach (var ei in eventInfos)
            {
                var genericArgs = ei.EventHandlerType.GetGenericArguments();

                if (genericArgs.Any() && typeof(ArmBusinessEventArgs).IsAssignableFrom(genericArgs[0]))
                {
                    // Binds the static DefaultHandler to a delegate of the event's exact handler
                    // type. This works because its second parameter is the base args type, which
                    // accepts every derived args type.
                    var hnd = Delegate.CreateDelegate(ei.EventHandlerType, typeof(PrismaEventsAdapter).GetMethod("DefaultHandler", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
                    ei.AddEventHandler(BusinessLogicEvents.Instance, hnd);
                }
            }
        }

        /// <summary>
        /// Keyed by the concrete args type and filled only by AttachPrismaToARM. A subscribed event
        /// whose args type is missing here is received but sends nothing.
        /// </summary>
        static Dictionary<Type, PrismaEvents> ArmToPrismaEvents = new Dictionary<Type, PrismaEvents>();
        
        static void DefaultHandler(object sender, ArmBusinessEventArgs e)
        {
            // The lookup uses the exact runtime type, so a subclass of a mapped type is ignored
            // unless it has its own entry. The answer returned by SendDefaultEvent is discarded.
            if (ArmToPrismaEvents.ContainsKey(e.GetType()))
            {
                SendDefaultEvent(e, ArmToPrismaEvents[e.GetType()]);
            }
        }

        /// <summary>
        /// Starts from an empty package with only the event code set and fills further fields by
        /// the args type; any field not filled keeps its default.
        /// </summary>
        static PrismaEventPackage GetDefaultPackage(ArmBusinessEventArgs ArmEvent, PrismaEvents asPrismaEvent)
        {
            var pck = new PrismaEventPackage();

            pck.buisnessEventType = asPrismaEvent;

            // Cheque-level events supply number, last item position, sum and discount sum. Inside
            // this branch only, payment events also put the paid sum in GoodsSum, and card-sale
            // events add the card type and number.
            if (ArmEvent is ChequeBEvent)
            {
                var bEvent = ArmEvent as ChequeBEvent;
                pck.ChequeNumber = bEvent.Num;
                pck.ChequeItemPosition = bEvent.LastItemPosition;
                pck.ChequeSum = bEvent.Sum;
                pck.DiscSum = bEvent.DiscountSum;

                if (ArmEvent is PaymentEvent)
                    pck.GoodsSum = (ArmEvent as PaymentEvent).PaySum;

                if (ArmEvent is CardSaleBEvent)
                {
                    var carBEvent = bEvent as CardSaleBEvent;

                    pck.CardType = carBEvent.CardType;
                    pck.CardNumber = carBEvent.CardNum;
                }
            }

            // Item events take the cheque fields from their Cheque object and add the goods
            // fields. This block runs after the cheque block, so args matching both would have the
            // shared fields overwritten with item values.
            if (ArmEvent is ChequeItemBEvent)
            {
                var iEvent = ArmEvent as ChequeItemBEvent;

                pck.ChequeNumber = iEvent.Cheque.Num;
                pck.ChequeItemPosition = iEvent.Cheque.LastItemPosition;
                pck.BarCode = iEvent.BarCode;
                pck.GoodsItem = iEvent.Code;
                pck.GoodsName = iEvent.Name;
                pck.GoodsPrice = iEvent.Price;
                pck.GoodsQuant = Convert.ToDouble(iEvent.Quantity);
                pck.GoodsSum = iEvent.Sum;
                pck.ChequeSum = iEvent.Cheque.Sum;
                pck.DiscSum = iEvent.Cheque.DiscountSum;
                pck.DiscStr = iEvent.DiscountSum;
            }

            return pck;
        }
        static PrismaAnswer SendDefaultEvent(ArmBusinessEventArgs ArmEvent, PrismaEvents asPrismaEvent)
        {
            var pck = GetDefaultPackage(ArmEvent, asPrismaEvent);
            return SendPackage(pck);
        }
        static PrismaAnswer SendPackage(PrismaEventPackage pck)
        {
            // Without an attached session nothing is sent or logged, and PrismaNok is returned.
            if (prismaSession == null)
                return PrismaAnswer.PrismaNok;

            var ans = prismaSession.SendPackage(pck);

            // Each event's name and numeric code, the answer's name and code, and the cheque
            // number are written in one info line after the send.
            var logMsg = string.Format("Prisma event sent {0}({1}), answer {2}({3}), chequeId {4}",
                ((PrismaEvents)pck.buisnessEventType).ToString(), ((int)pck.buisnessEventType).ToString(),
                ans.ToString(), ((int)ans).ToString(), pck.ChequeNumber.ToString());

            ARMLogger.Info(logMsg);

            return ans;
        }
        #endregion
    }
}
