/*
 * Runs a card payment for a cheque: after configuration, permission, item and confirmation checks,
 * the cashier picks a pinpad. The matching terminal then prints and authorizes the cheque, and the
 * returned transaction is committed and its slips handed back. ChequeQueueInfo bundles a cheque
 * with discount program and card policy lists; AcquiringPay builds one but reads only its Cheque.
 */
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic.Events;
using System;
using System.Linq;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.Discount2.BusinessObjects;
using System.Collections.Generic;
using ralraRex.ARMPinpad;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasherNew.Presenter;

namespace ralraRex.ARMCasherNew
{
    public class ACQUIRING_BL
    {
        /// <summary>
        /// Режим оплаты эквайринговой картой
        /// </summary>
        [Obsolete("Use [public void AcquiringPay(CHEQUE cheque, out IEnumerable slips)] instead")]
        public void AcquiringPay(CHEQUE cheque)
        {
            IEnumerable<string> slips;
            // Delegates to the slip-returning overload and discards the slips.
            AcquiringPay(cheque, out slips);
        }

        public void AcquiringPay(CHEQUE cheque, out IEnumerable<string> slips)
        {
            // Starts as an empty list, so the caller gets no slips when payment is disabled, the
            // pinpad choice is cancelled or the transaction has none.
            slips = new List<string>();

            ChequeQueueInfo chequeQueueInfo = new ChequeQueueInfo(cheque, new List<DISCOUNT2_PROGRAM>(), cheque.DiscountCardPolicyList);

            // With neither Sber nor MKB acquiring enabled, the method returns quietly instead of
            // throwing.
            if (!AppConfigurator.EnableAcquiringSber && !AppConfigurator.EnableAcquiringMKB) return;

            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.SALE);

            // A missing or empty item list and a declined confirmation both end in exceptions,
            // unlike a cancelled pinpad choice below.
            if (chequeQueueInfo.Cheque.CHEQUE_ITEMS == null || chequeQueueInfo.Cheque.CHEQUE_ITEMS.Count == 0) throw new Exception("Чек не содержит позиций");

            if (!ChequeManager.AskBeforeChequePrint(chequeQueueInfo.Cheque, PaymentType.CARD)) throw new Exception("Оплата отменена");

            BusinessEventsLogger.Instance.SaveMessage("Оплата картой");

            // Permission is validated again after the confirmation dialog.
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.SALE);

            BusinessEventsLogger.Instance.SaveMessage(string.Format("Печать чека продажи"));
            SelectAcquiringTypePresenter selectAcquiringTypePresenter = new SelectAcquiringTypePresenter();
            PinpadType pinpadAcquiringType = selectAcquiringTypePresenter.ShowView();
            if (pinpadAcquiringType == PinpadType.None)
            {
                // отменяем печать чека
                return;
            }
            // Sber uses its own terminal class; every other type goes to the generic terminal
            // along with the chosen type. A null result skips the commit and leaves slips empty.
            ICardAuthorizeTransaction transaction = (pinpadAcquiringType==PinpadType.Sber) ? CardTerminalSber.Print(chequeQueueInfo.Cheque) : CardTerminal.Print(chequeQueueInfo.Cheque, pinpadAcquiringType);
            if (transaction!=null)
            {
                ARMLogger.Info("Подтверждение транзакции оплаты картой (ACQUIRING_BL.AcquiringPay)");
                transaction.Commit();
            }
            // Slips are replaced only when the transaction carries at least one.
            if (transaction!=null && transaction.Slips!=null && transaction.Slips.Any())
            {
                slips = transaction.Slips;
            }            
        }

        /// <summary>
        /// The parameterless constructor fills all three fields with new empty objects.
        /// DiscountCardList has no setter, so that list is fixed at construction.
        /// </summary>
        public class ChequeQueueInfo
        {
            protected CHEQUE cheque;
            protected List<DISCOUNT2_PROGRAM> discountProgramList;
            protected List<DISCOUNT2_CARD_POLICY> discountCardList;

            public ChequeQueueInfo()
            {
                cheque = new CHEQUE();
                discountProgramList = new List<DISCOUNT2_PROGRAM>();
                discountCardList = new List<DISCOUNT2_CARD_POLICY>();
            }

            public ChequeQueueInfo(CHEQUE cheque, List<DISCOUNT2_PROGRAM> discountProgramList, List<DISCOUNT2_CARD_POLICY> discountCardList)
            {
                this.cheque = cheque;
                this.discountProgramList = discountProgramList;
                this.discountCardList = discountCardList;
            }

            public CHEQUE Cheque
            {
                get { return cheque; }
                set { cheque = value; }
            }

            public List<DISCOUNT2_PROGRAM> DiscountProgramList
            {
                get { return discountProgramList; }
                set { discountProgramList = value; }
            }

            public List<DISCOUNT2_CARD_POLICY> DiscountCardList
            {
                get { return discountCardList; }
            }

        }
    }
}
