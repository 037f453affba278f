/*
 * Builds a refund cheque against an earlier sale cheque and carries it through payment, terminal
 * refund, loyalty reversal and printing. FrmReturnCheque_Load loads the sale cheque, switching to
 * a linked base cheque when the loaded one is a prepayment. It subtracts earlier refunds to get
 * _saleItems, creates an empty _returnCheque, and under ForceFullRefund moves every unmarked line
 * into _returnItems at once. The cashier shifts quantities between grdMaster (_saleItems) and
 * grdDetail (_returnItems) with Space or by scanning a KIZ code, and each move splits sums and
 * discounts so the two rows keep their combined total. F9 calls PrintCheque, which rebuilds the
 * return cheque's lines and payments, checks cash and offline rules, links loyalty programs, runs
 * an acquiring refund when AcquiringReturn is set, reverses loyalty operations, prints or saves
 * the cheque and closes with DialogResult.OK; moves and printing rely on the fields Load sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using static ralraRex.ARMBusinessLogic.Promotion;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.DiscountMobile;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasher.Loyalty.Forms;
using ralraRex.ARMCasher.Loyalty.Mindbox;
using ralraRex.ARMCasher.Loyalty.PCX;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;
using ralraRex.ARMUtils;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher.LSPoint.Worker;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Discount2.Server;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.KKMWrapper;
using ralraRex.Loyalty;
using ralraRex.MetaData;
using ralraRex.ARMBusinessLogic.Caches;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
	/// <summary>
	/// Окно оформления чека возврата
	/// </summary>
	public partial class FrmReturnCheque : BaseFocusedForm
	{
		/// <summary>
		/// Если необходимо принудительно выполнить полный возврат товара
		/// </summary>
		public bool ForceFullRefund { get; set; }

		/// <summary>
		/// Признак того, что возврат проводится через эквайринговый терминал
		/// </summary>
		public bool AcquiringReturn { get; set; }

		/// <summary>
		/// Идентификатор чека продажи
		/// </summary>
		public Guid IdChequeBaseGlobal { get; set; }

		/// <summary>
		/// Серия и номер льготного рецепта
		/// </summary>
		public string LgotaRecipeSeriaNumber { get; set; }

		/// <summary>
		/// Used only when every remaining line is returned and a payment has SEPARATE_TYPE "TYPE4":
		/// PrintCheque then deletes the record keyed by the return cheque's
		/// ID_DOCUMENT_BASE_GLOBAL, which Load sets to the base cheque id.
		/// </summary>
		private readonly TrustLetterArmShared _trustLetterArmShared = new TrustLetterArmShared();

		/// <summary>
		/// The sale cheque being refunded. When the loaded cheque has a linked base cheque for
		/// prepayment return, Load moves the loaded one into _baseChequePrepayment and keeps the
		/// linked one here.
		/// </summary>
		private CHEQUE _baseCheque;

		/// <summary>
		/// Assigned only in the prepayment case and null otherwise, which is why every read of it
		/// sits behind a _baseChequeIsPrepayment check.
		/// </summary>
		private CHEQUE _baseChequePrepayment;

		/// <summary>
		/// The refund being built: created in Load with type Refund and linked to the base cheque,
		/// then given lines and payments in PrintCheque.
		/// </summary>
		private CHEQUE _returnCheque;

		/// <summary>
		/// Refunds already made against the base cheque. GetSaleItems subtracts their lines, the
		/// acquiring branch caps the card refund by their SUM_CARD, and each loyalty program
		/// receives them for its own calculation.
		/// </summary>
		private List<CHEQUE> refundChequeList = new List<CHEQUE>();

		/// <summary>
		/// True when CHEQUE_BL.IsEshopCheque accepts the base cheque's document base; PrintCheque
		/// then needs the comment dialog confirmed before it prints.
		/// </summary>
		private bool _isEshopCheque;

		/// <summary>
		/// Set by Load when the loaded cheque was a prepayment with a linked base cheque; selects
		/// the prepayment payment branch in PrintCheque and turns off the prepayment quantity
		/// reduction there.
		/// </summary>
		private bool _baseChequeIsPrepayment;

		/// <summary>
		/// What is still refundable, bound to grdMaster: clones of base lines less earlier refunds,
		/// then less whatever the cashier moves out. An empty list means the whole remainder is
		/// being returned, which PrintCheque uses for trust letter, recipe and internet order
		/// handling.
		/// </summary>
		private List<CHEQUE_ITEM> _saleItems;

		/// <summary>
		/// Lines chosen for refund, bound to grdDetail. The same objects are added to
		/// _returnCheque.CHEQUE_ITEMS when printing, and the list is cleared after success.
		/// </summary>
		private List<CHEQUE_ITEM> _returnItems;

		/// <summary>
		/// Key hints only label keys for the cashier; the keys themselves are handled in
		/// ProcessCmdKey. gpbInfo overlaps armStatusBar1 in the designer layout, so it is raised in
		/// the z-order to stay visible.
		/// </summary>
		public FrmReturnCheque()
		{
			InitializeComponent();

			AddKeyInfo(Keys.Space, "Переместить позицию");
			AddKeyInfo(Keys.F4, "Эл. чек");
			AddKeyInfo(Keys.F9, "Печать");

			this.stpMain.BringToFront();
			this.gpbInfo.BringToFront();
		}

		/// <summary>
		/// Set by the caller. Together with IsGardeliaLic and an Online, Internet or SBP payment
		/// type it makes PrintCheque ask whether to refund in cash or by card, and it makes the
		/// acquiring branch send the full return sum to the terminal.
		/// </summary>
		public bool IsGardeliaInternetOrder { get; set; }
        /// <summary>
		/// Нажатие F9
		/// </summary>
		private void F9()
		{
			// Under ForceFullRefund Load already moved every unmarked line to the refund, so
			// anything left in _saleItems is a marked line with codes still to scan; printing is
			// refused until the list is empty.
			if(ForceFullRefund && _saleItems.Count > 0)
			{
				UtilsArm.ShowMessageErrorOK("Возможен только полный возврат товара. Досканируйте КИЗ.");
				return;
			}

			PrintCheque();
		}

		/// <summary>
		/// Проверяем достаточно ли наличных средств для возврата
		/// </summary>
		/// <param name="kkmCashSum">Остаток наличных в кассе</param>
		private bool CheckAnoughCashForReturn(CHEQUE cheque, decimal kkmCashSum, decimal refundSum)
		{
			// Decides whether the drawer holds enough cash for the cash part of the refund. A
			// cheque with no cash payment passes without looking at kkmCashSum.
			if(!cheque.CHEQUE_PAYMENTS.Any(t => t.SEPARATE_TYPE_ENUM == PaymentType.Cash))
				return true;

			// The cash share defaults to the sale's cash payment; when cash is the only payment
			// the refund total is used instead. Example: paid 300 cash plus 200 card, refunding
			// 150, the check needs 300 in the drawer; paid 500 cash only, refunding 150, it needs
			// 150.
			decimal cashRefund = cheque.CHEQUE_PAYMENTS.FirstOrDefault(t => t.SEPARATE_TYPE_ENUM == PaymentType.Cash).SUMM;

			// В чеке одна оплата и это наличные - это возврат по наличным, если это не так, то нужна доработка		
			if(cheque.CHEQUE_PAYMENTS.Count() == 1)
				cashRefund = refundSum;

			ARMLogger.Trace("Сумма возврата за наличные в АРМ: " + cashRefund.FormatDecimal(2));
			ARMLogger.Trace("Сумма имеющейся наличности в ККМ: " + kkmCashSum.FormatDecimal(2));

			// Equal amounts pass: 150 in the drawer covers a 150 refund.
			return kkmCashSum >= cashRefund;
		}

		private ralraRex.ARMPinpad.PinpadType GetPinpadType(CHEQUE cheque)
		{
			// None is returned when the cheque has no card payment, and PrintCheque treats None as
			// needing a manual terminal choice.
			ralraRex.ARMPinpad.PinpadType pinpadType = ralraRex.ARMPinpad.PinpadType.None;

			/*
			 * Тип пинпада для возврата берем из платежа по карте в чеке, 
			 * где он уже был определен при продаже.
			 * 
			 * Если такого значения нет, то используем журнал эквайринга.
			*/

			Guid idChequeGlobal = cheque.ID_CHEQUE_GLOBAL;

			// Only the first card payment is consulted; its TERMINAL_TYPE was stored at sale time.
			var cardPayments = cheque.CHEQUE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM == PaymentType.Card);
			if (!cardPayments.Any())
				return pinpadType;

			ralraRex.ARMCasher.BusinessObjects.CHEQUE_PAYMENT chequePayment = cardPayments.First();

			string terminalType = chequePayment.TERMINAL_TYPE;
			// Enum.TryParse accepts a member name or its numeric text; an empty or unparsable
			// value falls through to the acquiring log for this cheque id.
			if (!String.IsNullOrEmpty(terminalType) && Enum.TryParse(terminalType, out pinpadType))
				return pinpadType;
			
			// здесь на случай возврата чеков продажи, в которых тип эквайрингового терминала не был определен
			ralraRex.ARMPinpad.ACQUIRING_LOG logAcquiring = new ralraRex.ARMPinpad.ACQUIRING_LOG_BL().Load(idChequeGlobal);
			if (logAcquiring != null)
			{
				pinpadType = logAcquiring.ACQ_TYPE;
			}

			return pinpadType;
		}

		/// <summary>
		/// Печать чека
		/// </summary>
		private void PrintCheque()
		{
			// A cash session is opened on demand. The flag passed is true only when the fiscal
			// device is enabled and its driver does not allow printing without an open session.
			if(CashSessionManager.CurrentCashSession == null)
			{
				CashSessionManager.OpenCashSession2(AppConfigurator.KKMSettings.kkmEnable && !KkmWrapper.Driver.AllowPrintChequeWithoutOpenCashSession);
			}

			string validateMessage;
			// A non-zero result from the session date check stops printing before anything on the
			// return cheque is changed.
			if(ChequeManager.VerifyCashSessionDate(out validateMessage) != 0)
			{
				MessageBox.Show(validateMessage, "Печать чека невозможна", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
			}

			if(AppConfigurator.KKMSettings.kkmEnable)
			{
				decimal kkmCashSum = KkmWrapper.Driver.GetCashSumm();
				// First cash check, against the base cheque's payments and the plain sum of the
				// chosen lines, before the return cheque has payments. A second check against the
				// built cheque's SUM_CASH follows later for non-acquiring refunds.
				if(!CheckAnoughCashForReturn(_baseCheque, kkmCashSum, _returnItems.Sum(i => i.SUMM)))
				{
					UtilsArm.ShowMessageErrorOK("Невозможно произвести возврат по чеку, недостаточно наличных средств в кассе.");
					return;
				}
			}

			// Reads CurrentCashSession, which the opening step above is expected to have set.
			_returnCheque.ID_CASH_SESSION_GLOBAL = CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL;
			// Lines are rebuilt from _returnItems on each call, so a second F9 after an aborted
			// print does not add lines twice.
			_returnCheque.CHEQUE_ITEMS.Clear();
			foreach (CHEQUE_ITEM item in _returnItems)
			{
				item.ID_CHEQUE_GLOBAL = _returnCheque.ID_CHEQUE_GLOBAL;
				// Each line gets a new id here, before the prepayment links below are pointed at
				// it.
				item.ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid();
				// Cleared so BindProfitToCheque, which only fills lines whose profit is null,
				// rebuilds it from the stock cache.
				item.PROFIT_CHEQUE_ITEM = null;

				if (item.PREPAYMENTDEST != null && !_baseChequeIsPrepayment)
				{
					// The part of the line already covered by a prepayment is taken out of the
					// quantity. Example: LOT_PRICE_VAT 200 and a prepaid Summ of 100 reduce the
					// quantity by 0.5. Skipped when the base cheque came from a prepayment.
					item.QUANTITY -= item.PREPAYMENTDEST.Summ / item.LOT_PRICE_VAT;
					item.PREPAYMENTDEST.PrepaymentItemDestination = item.ID_CHEQUE_ITEM_GLOBAL;
				}

				// For cheques whose IS_PREPAYMENT_STR reads "Да" the unit ratio is forced to 1/1
				// and UNIT_NAME is rewritten to match.
				if (_baseCheque.IS_PREPAYMENT_STR == "Да")
				{
					item.Numerator = item.Denominator = 1;
					item.UNIT_NAME = $"{item.Numerator}/{item.Denominator}";
				}

				_returnCheque.CHEQUE_ITEMS.Add(item);
			}

			// Recalculated after the line list is rebuilt and before the payment branches below
			// read totals such as SUMM.
			_returnCheque.CalculateFields();

			// Existing payments are dropped; one of the branches below adds new ones, or the last
			// one throws.
			_returnCheque.ClearChequePayments();

			bool sumUsedForPayments = false;
			// Any payment with SEPARATE_TYPE "TYPE7" or type DPO selects the second branch, which
			// gives the stored payment type the whole return sum; the flag also changes the card
			// refund cap later.
			foreach (var pay in _baseCheque.CHEQUE_PAYMENTS)
			{
                if (pay.SEPARATE_TYPE == "TYPE7" || pay.SEPARATE_TYPE_ENUM == PaymentType.DPO)
                {
                    sumUsedForPayments = true;
                }
            }

			// Если чек с предоплатой, то информацию по платежу необходимо взять из чека предоплаты
			if (_baseChequeIsPrepayment)
			{
				// Branches are tried in order: prepayment, TYPE7/DPO payment, sum used as
				// prepayment, forced full refund, single payment. Here the stored payment type
				// gets the prepayment cheque's SUMM, or its SUM_CARD for an acquiring refund.
				// Example: a prepayment of 1000 with 600 by card gives a return cheque and payment
				// of 600.
				ralraRex.ARMCasher.BusinessObjects.CHEQUE_PAYMENT chequePayment = new CHEQUE_PAYMENT_BL().GetPaymentTypeByIdCheque(_baseCheque.ID_CHEQUE_GLOBAL);
				_returnCheque.SUMM = _baseChequePrepayment.SUMM;
				chequePayment.SUMM = _baseChequePrepayment.SUMM;

                if (AcquiringReturn)
                {
                    _returnCheque.SUMM = _baseChequePrepayment.SUM_CARD;
                    chequePayment.SUMM = _baseChequePrepayment.SUM_CARD;
                }

                foreach (var item in _returnItems)
                {
                    //В чек возврата занулим PREPAYMENTSOURCE и PREPAYMENTDEST для корректного формирования слипа
                    item.PREPAYMENTSOURCE = null;
                    item.PREPAYMENTDEST = null;

                    // Only this branch also resets ItemType to NormalItem after clearing the
                    // prepayment links.
                    item.ItemType = ChequeItemType.NormalItem;
                }

				_returnCheque.AddChequePayment(chequePayment);
			}
            else if (sumUsedForPayments)
			{
                // The stored payment type carries the whole return sum, whatever the original
                // payment mix was.
                CHEQUE_PAYMENT chequePayment2 = new CHEQUE_PAYMENT_BL().GetPaymentTypeByIdCheque(_baseCheque.ID_CHEQUE_GLOBAL);
                chequePayment2.SUMM = _returnCheque.SUMM;

                foreach (var item in _returnItems)
                {
                    //В чек возврата занулим PREPAYMENTSOURCE и PREPAYMENTDEST для корректного формирования слипа
                    item.PREPAYMENTSOURCE = null;
                    item.PREPAYMENTDEST = null;
                }
				_returnCheque.AddChequePayment(chequePayment2);
			}
			else if(_returnCheque.SumUsedAsPrepayment > 0)
			{
				CHEQUE_PAYMENT chequePayment = new CHEQUE_PAYMENT_BL().GetPaymentTypeByIdCheque(_baseCheque.ID_CHEQUE_GLOBAL);
				// The part of the sale used as a prepayment is not refunded through this payment.
				// Example: a stored payment of 500 with 200 used as prepayment leaves a payment of
				// 300.
				chequePayment.SUMM -= _returnCheque.SumUsedAsPrepayment;

				foreach(var item in _returnItems)
				{
					//В чек возврата занулим PREPAYMENTSOURCE и PREPAYMENTDEST для корректного формирования слипа
					item.PREPAYMENTSOURCE = null;
					item.PREPAYMENTDEST = null;
				}

				_returnCheque.AddChequePayment(chequePayment);
			}
			else if(ForceFullRefund)
			{
				foreach (var pmnt in _baseCheque.CHEQUE_PAYMENTS)
				{
					// A forced full refund clones every original payment, repeating the original
					// payment mix and amounts.
					_returnCheque.AddChequePayment((CHEQUE_PAYMENT) pmnt.Clone());
				}

			}
			else if(_baseCheque.CHEQUE_PAYMENTS.Count() == 1)
			{
				// With a single original payment, one payment of that type for the return sum is
				// created; a 900 card sale refunded by 300 gets one card payment of 300. Several
				// payments outside the cases above make the method throw, so such cheques are
				// refunded only through ForceFullRefund or the earlier branches.
				_returnCheque.AddChequePayment(new CHEQUE_PAYMENT(_returnCheque.SUMM, _baseCheque.CHEQUE_PAYMENTS.First().SEPARATE_TYPE_ENUM));
			}
			else
				throw new NotImplementedException("Не реализован частичный возврат для чеков со смешанными платежами!");

			// Recipe cheques need the online database; this throws before any terminal or fiscal
			// operation.
			if(_baseCheque.IsLgotaRecipe && !DBUtils.IsOnline)
				throw new Exception("Необходимо прейти в режим онлайн для осуществления возврата по рецепту");

			foreach (var item in _returnItems)
			{
				// The first three branches have already cleared PREPAYMENTSOURCE, so this links
				// lines only for forced full refunds and single-payment refunds.
				if(item.PREPAYMENTSOURCE != null)
				{
					item.PREPAYMENTSOURCE.PrepaymentItemDestination = item.ID_CHEQUE_ITEM_GLOBAL;
				}
			}

			// Offline printing is refused when the configuration disables offline work.
			if(DBUtils.IsOffline && AppConfigurator.DisableOfflineWork)
				throw new Exception("Печать чеков в оффлайн режиме запрещена");

			// Checked after payments are built but still before the terminal or printer is used.
			if(_returnItems.Count == 0)
				throw new Exception("Для чека возврата не заданы позиции");

			// Проверяем наличие необходимых средств для возврата наличными
			if(!AcquiringReturn && AppConfigurator.KKMSettings.kkmEnable)
			{
				decimal kkmCashBalance = KkmWrapper.Driver.GetCashSumm();
				// Second cash check, this time against the built cheque's SUM_CASH; acquiring
				// refunds skip it.
				if(_returnCheque.SUM_CASH > kkmCashBalance)
				{
					MessageBox.Show("В кассе недостаточно наличных средств. Возврат за наличный расчёт невозможен!",
						"Недостаточно наличных средств",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);

					return;
				}
			}

			List<DISCOUNT2_CARD_POLICY> discountCardList = new List<DISCOUNT2_CARD_POLICY>();
			// Runs before the confirmation prompt, so its offline checks and card scan dialogs
			// come first and any exception it throws stops the refund before printing.
			var LoyaltyPrograms = LinkLoyaltyPrograms(discountCardList).ToList();

			// Applies only when the return cheque's payment type is Online, Internet or SBP; other
			// cheques keep the payments built above.
			if (this.IsGardeliaInternetOrder && AppConfigurator.IsGardeliaLic && (_returnCheque.CHEQUE_PAYMENT_TYPE == PaymentType.Online
				|| _returnCheque.CHEQUE_PAYMENT_TYPE == PaymentType.Internet
				|| _returnCheque.CHEQUE_PAYMENT_TYPE == PaymentType.SBP))
			{
				using (var payTypeQuestionDlg = new FrmChequePaymentInternetOrderQuestion())
				{
					// For Gardelia internet orders paid online, the cashier picks cash or card for
					// the refund. The choice replaces all payments and decides whether the
					// terminal is used. Cancelling stops the refund.
					if (payTypeQuestionDlg.ShowDialog() == DialogResult.OK)
                    {
                        _returnCheque.ClearChequePayments();
                        // An answer other than the two handled strings leaves the cheque with no
                        // payments, since they were cleared just before.
                        switch (payTypeQuestionDlg.GetPaymentType())
						{
							case "CashPayment":
								var cashPayment = new CHEQUE_PAYMENT(_returnCheque.SUMM);
								_returnCheque.AddChequePayment(cashPayment);
								AcquiringReturn = false;
								break;

							case "CardPayment":
								var cardPayment = new CHEQUE_PAYMENT(_returnCheque.SUMM, PaymentType.Card);
								_returnCheque.AddChequePayment(cardPayment);
								AcquiringReturn = true;
								break;
						}

					}
					else
					{
						return;
					}
				}
			}

            // Declining leaves _returnItems and the return cheque in memory, so the cashier can
            // adjust lines and press F9 again.
            if (!ChequeManager.AskBeforeChequePrint(_returnCheque, this, true))
			{
				return;
			}

			// Programs are attached to the base cheque only after confirmation; ApplyLoyalty later
			// walks _baseCheque.LoyaltyPrograms.
			foreach(var item in LoyaltyPrograms)
			{
				_baseCheque.AddLp(item);
			}

			ralraRex.ARMPinpad.PinpadType pinpadType = ralraRex.ARMPinpad.PinpadType.None;
			if(AcquiringReturn)
			{
				pinpadType = GetPinpadType(_baseCheque);
				// With no stored or logged terminal type the cashier picks one, unless refunds
				// with a disconnected pinpad are allowed, in which case no terminal is called at
				// all.
				if(pinpadType == ralraRex.ARMPinpad.PinpadType.None && !AppConfigurator.AllowAcquiringReturnWithDisconnectedPinpad)
				{
					var presenter = new ralraRex.ARMCasherNew.Presenter.SelectAcquiringTypePresenter();
					pinpadType = presenter.ShowView();
				}
			}
			// Called with nulls, so it only runs the LSPoint partial return check for the base
			// cheque; false ends the refund.
			if(!LSPointRefund(null, null))
			{
				return;
			}
			ICardAuthorizeTransaction cardTransaction = null;
			//сначала сообщаем о начале операции возврата, может быть отмена каких-то операций
			if (AcquiringReturn)
			{
				// Raised with the base cheque id and the acquiring refund operation type before
				// any terminal call.
				var beginTransEvent = new BeginChequeTransactionEvent(_baseCheque.ID_CHEQUE_GLOBAL, GetType().Name, ChequeTransactionBl.OperTypeAcquiringRefund);
				BusinessLogicEvents.Instance.OnBeginChequeTransaction(this, beginTransEvent);

				// Amount sent to the terminal. For ordinary card sales it is capped by card money
				// not yet refunded: SUM_CARD 1000, earlier refunds with SUM_CARD 400 and a return
				// SUMM of 700 give min(700, 600) = 600. IsGardeliaInternetOrder, TYPE7/DPO and
				// prepayment cases send the full return sum.
				decimal canRefundSum = _returnCheque.SUMM;
				if (IsGardeliaInternetOrder)
				{
					canRefundSum = _returnCheque.SUMM;
				}
				else if (!sumUsedForPayments && !_baseChequeIsPrepayment)
				{
					//если были удачные возвраты, то по эквайрингу можно вернуть не больше оставшейся суммы
					canRefundSum = Math.Min(
						_returnCheque.SUMM,
						_baseCheque.SUM_CARD - refundChequeList.Sum(c => c.SUM_CARD));
				}
				else
				{
					canRefundSum = _returnCheque.SUMM;
				}

				// Under Gardelia the amount sent to the terminal must equal the card payments in the
				// return cheque. Otherwise the refund stops before the terminal is called.
				if (AppConfigurator.IsGardeliaLic && canRefundSum != _returnCheque.CHEQUE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM == PaymentType.Card).Sum(p => p.SUMM))
				{
					throw new ApplicationException("Сумма возврата по карте не совпадает с суммой возвратного чека!");
				}
                
				if (AppConfigurator.AllowAcquiringReturnWithDisconnectedPinpad)
				{
					// With a disconnected pinpad allowed, card payments are replaced by one card
					// payment of canRefundSum and no terminal call is made, so cardTransaction
					// stays null.
					var cardPaymentListForReturn = _returnCheque.CHEQUE_PAYMENTS.Where(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.Card).ToList();

					foreach (var cp4r in cardPaymentListForReturn)
					{
						_returnCheque.RemoveChequePayment(cp4r);
					}
					var cp = new CHEQUE_PAYMENT(canRefundSum, PaymentType.Card);
					_returnCheque.AddChequePayment(cp);
				}
				else
				{
					// Repeats until the terminal call succeeds, the operation is cancelled, or the
					// cashier picks Cancel in the error box; only success reaches the break.
					while(true)
					{
						try
						{
							cardTransaction = CardTerminal.RefundMoney(canRefundSum, pinpadType, _baseCheque, _returnCheque);
						}
						catch(AquiringOperationCanceledException)
						{
							// A cancelled terminal operation deletes the return cheque from the
							// local database and leaves the form open.
							new CHEQUE_BL().Delete(_returnCheque, ServerType.LocalASA, false);
							return;
						}
						catch(Exception ex)
						{
							ARMLogger.Error(ex.Message);
							ARMLogger.Error(ex.ToString());
							StringBuilder stringBuilder = new StringBuilder();
							stringBuilder.AppendLine("При попытке возврата денежных средств произошла ошибка:");
							stringBuilder.AppendLine(ex.Message);
							stringBuilder.AppendLine("Нажмите \"Повтор\" чтобы повторить попытку оплаты или \"Отмена\" для отмены операции возврата");

							// Retry repeats the terminal call with the same sum; Cancel returns
							// without deleting the return cheque.
							if(MessageBox.Show(
								stringBuilder.ToString(),
								"Ошибка возврата денежных средств",
								MessageBoxButtons.RetryCancel,
								MessageBoxIcon.Error) == DialogResult.Cancel)
							{
								return;
							}

							continue;
						}
						break;
					}
				}
			}
			try
			{
				// Loyalty errors are logged and swallowed so the fiscal part still runs;
				// ApplyLoyalty rolls back the base cheque's transaction itself when a program
				// fails with anything but PCXInternalException.
				ApplyLoyalty();
			}
			catch(Exception ex)
			{
				ARMLogger.ErrorException(String.Format("Ошибка при возврате списания/начисления бонусов по чеку ID_CHEQUE_GLOBAL={0}", _returnCheque.ID_CHEQUE_GLOBAL), ex);
			}
			
			// Raised for the return cheque before printing; its IsOperationExists is read below to
			// skip printing that already happened.
			var beginTransPrintChequeEvent = new BeginChequeTransactionEvent(_returnCheque.ID_CHEQUE_GLOBAL, GetType().Name, ChequeTransactionBl.OperTypePrintCheque);
			BusinessLogicEvents.Instance.OnBeginChequeTransaction(this, beginTransPrintChequeEvent);

			// For internet shop cheques the comment dialog must be confirmed, otherwise the method
			// returns before printing.
			if (_isEshopCheque && !CreateCommentForEshopOrder())
			{
				return;
			}

			// Profit data is attached to lines after the loyalty step and before the cheque is
			// saved or printed.
			BindProfitToCheque(_returnCheque);
			//проставим инфо по клуб-чеку в чеке
			_baseCheque.SetDigitalChequeInfo();
			try
			{
				// A terminal that already fiscalised the refund online sets PrintedOnline; the
				// cheque is then only saved: given a special cash session, verified, marked Loaded
				// and post-processed, and synchronised when online.
				if (AcquiringReturn && cardTransaction != null && cardTransaction.PrintedOnline)
				{
					//Сохраняем чек, пробитый на онлайн кассе без печати на ККМ
					ARMLogger.Trace(string.Format("Сохранение чека пробитого на онлайн кассе без печати на ККМ..."));
					CashSessionManager.SetSpesialCashSessionToCheque(_returnCheque);
					ChequeManager.VerifyCheque(_returnCheque, true);
					_returnCheque.DOCUMENT_STATE_ENUM = DocumentState.Loaded;
					ChequeManager.ChequePostProcess(_returnCheque);
					ARMLogger.Trace(string.Format("Сохранение чека пробитого на онлайн кассе без печати на ККМ завершено"));
				if (DBUtils.IsOnline)
					{
						// Сделаем синхронизацию чека для выгрузки данных по нему на сервер
						ARMLogger.Trace(string.Format("Синхронизация несчастного чека пробитого на онлайн кассе..."));
						ChequeManager.SyncCheque(_returnCheque);
						ARMLogger.Trace(string.Format("Синхронизация несчастного чека пробитого на онлайн кассе завершена"));
					}
				}
				else if (AcquiringReturn)
				{
					// Acquiring refunds print through the list overload, with the fiscal device
					// flag from settings.
					var chequeList = new List<CHEQUE> { _returnCheque };

					//если не было печати, то сделаем
					if (!beginTransPrintChequeEvent.IsOperationExists)
						ChequeManager.PrintCheque(chequeList, AppConfigurator.KKMSettings.kkmEnable, false);
				}
				else
				{
					// Если возвращаются все позиции чека
					if (_saleItems.Count == 0)
					{
						// When every remaining line is returned and a TYPE4 payment is present,
						// the related trust letter record is deleted; this needs online mode and
						// is refused offline.
						if (_returnCheque.CHEQUE_PAYMENTS.Any(pay => pay.SEPARATE_TYPE == "TYPE4"))
						{
							if(DBUtils.IsOffline)
							{
								UtilsArm.ShowMessageErrorOK("Невозможен возврат по доверительным письмам. Касса находится офф-лайн.");
								return;
							}

							_trustLetterArmShared.Delete(_returnCheque.ID_DOCUMENT_BASE_GLOBAL);

						}
					}

				// если не было печати, то сделаем
				if (!beginTransPrintChequeEvent.IsOperationExists)
					{
						//Печатаем чек
						ARMLogger.Trace("Печать чека возврата");
						// Non-acquiring refunds print through the single-cheque overload unless
						// the print transaction already exists.
						ChequeManager.PrintCheque(_returnCheque, false);
						ARMLogger.Trace("Печать чека возврата закончена");
					}
				}

				// Сохраняем информацию о привязке части предоплаты к части товарных позиции
				if(_baseCheque.HasPrepaymentItems())
				{
					// Records how prepayment parts map onto the refunded lines when the base
					// cheque has prepayment items.
					PreorderBL.SavePrepayment2ChequeItemsByReturnCheque(_returnCheque);
				}

				if(_baseCheque.IsLgotaRecipe)
				{
					// Recipe cheques get their recipe record marked deleted by base cheque id.
					new ralraRex.ARMCasher_CALROREX.BusinessLogic.RECIPE_BL()
						.
						MarkDelete(_baseCheque.ID_CHEQUE_GLOBAL);
				}

				BusinessLogicEvents.Instance.OnRedemptionChequeEnd(this, new RedemptionCheckEndEvent(_returnCheque));
			}
			catch (Exception ex)
			{
				// Any failure in saving, printing or the steps after them rolls back loyalty
				// transactions on both cheques and rethrows to the caller.
				ARMLogger.Error(ex.Message);
				ARMLogger.Error(ex.ToString());
				_baseCheque.RollbackLp();
				_returnCheque.RollbackLp();
				throw;
			}

			if (DBUtils.IsOnline)
			{
				//Сделаем синхронизацию всех "несчастных чеков", дабы они гарантированно ушли 
				DataSyncBL.Instance.SyncCheques(null);
			}

			// Only a refund that empties the sale list links the recipe and marks the internet
			// order as done.
			if(!_saleItems.Any())
			{
				LinkCheque2Recipe(LgotaRecipeSeriaNumber, _returnCheque.ID_CHEQUE_GLOBAL);
				InternetOrder_SetDocState_DONE(_returnCheque);
			}

			// Given the refunded lines before the list is cleared.
			ArmRobotBL.AddPickOrder(_returnItems, _returnCheque);

			// Clearing stops FrmReturnCheque_FormClosed from raising the redemption end event a
			// second time, since it fires only while lines remain.
			_returnItems.Clear();

			BusinessLogicEvents.Instance.OnUpdatePurseBonusEvent(null, null);
			// Setting DialogResult closes a modally shown form once this handler returns, so the
			// lines after it still run.
			DialogResult = DialogResult.OK;
			ARMLogger.Trace("Окну возврата чека привоен статус DialogResult = DialogResult.OK");

			// Если чек предоплаты отменяем интернет заказ
			if (_baseCheque.IS_PREPAYMENT_STR == "Да")
			{
				// For cheques whose IS_PREPAYMENT_STR reads "Да" the linked internet order is
				// cancelled; failures are only logged because the refund has already completed.
				try
				{
					var internetOrderBl = new INTERNET_ORDER_BL();
					Guid internetOrderId = internetOrderBl.GetInternetOrderByChequeId(_baseCheque.ID_CHEQUE_GLOBAL);
					
					internetOrderBl.SetDocState_CANCEL(internetOrderId, "Проведена операция возврата");
				}
				catch (Exception ex)
				{
					ARMLogger.Error("Ошибка отмены интернет заказа при возврате чека предоплаты");
					ARMLogger.Error(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Привязка чека к рецепту
		/// </summary>
		/// <param name="seriaNumber">Серия рецепта</param>
		/// <param name="idReturnChequeGlobal">Индетификаор чека возврата</param>
		private void LinkCheque2Recipe(string seriaNumber, Guid idReturnChequeGlobal)
		{
			// Does nothing for an empty series or when offline; the recipe link is made only
			// online.
			if(String.IsNullOrEmpty(seriaNumber))
				return;

			if(!DBUtils.IsOffline)
			{
				LgotaRecipeManager.LinkCheque2Recipe(seriaNumber, idReturnChequeGlobal);
				return;
			}
		}

		private void BindProfitToCheque(CHEQUE cheque)
		{
			// Skipped entirely under IsGardeliaLic.
			if (cheque == null)
				return;

			if (!AppConfigurator.IsGardeliaLic)
			{
				PROFIT profit;
				// A new MemoryCache instance is created on every call, so nothing cached by
				// earlier calls is reused here.
				var cacheManager = new ARMCacheManager.MemoryCacheManager(new System.Runtime.Caching.MemoryCache(nameof(System.Runtime.Caching.MemoryCache)));
				var stockCache = new StocksCache(cacheManager);
				var stockDetails = stockCache.GetCache();

				// Only lines without profit data are filled, which is why PrintCheque clears
				// PROFIT_CHEQUE_ITEM first. A line whose lot has no stock entry or no PROFIT keeps
				// null.
				foreach (var item in cheque.CHEQUE_ITEMS)
				{
					CHEQUE_ITEM saleItem;
					if (item.PROFIT_CHEQUE_ITEM == null)
					{
						var stockDetail = stockDetails.Where(x => x.Value.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
						if (stockDetail.Any())
						{
							profit = stockDetail.First().Value.PROFIT;
							if (profit != null)
							{
								// The sale line is matched by lot alone, first match wins. Its
								// bonus fields are written onto the PROFIT object taken from the
								// stock entry, so that object is changed too.
								saleItem =
									_baseCheque.CHEQUE_ITEMS.Find(
										x => x.ID_LOT_GLOBAL == stockDetail.First().Value.ID_LOT_GLOBAL);
								item.PROFIT_CHEQUE_ITEM = new PROFIT_CHEQUE_ITEM();
								if (saleItem?.PROFIT_CHEQUE_ITEM != null)
								{
									profit.BonusMarginProApteka = saleItem.PROFIT_CHEQUE_ITEM.BONUS_MARGIN;
									profit.BonusMarginEF = saleItem.PROFIT_CHEQUE_ITEM.BONUS_MARGIN_EF;
									profit.BonusCategoricalGroup = saleItem.PROFIT_CHEQUE_ITEM.BONUS_CATEGORICAL_GROUP;
									profit.BonusProvisorProAptekaGoodsDay = saleItem.PROFIT_CHEQUE_ITEM.BONUS_PROVISOR_GOODS_DAY;
									profit.BonusProvisorEF = saleItem.PROFIT_CHEQUE_ITEM.BONUS_PROVISOR_EF;
									profit.BonusProvisorProAptekaSaleQuantity = saleItem.PROFIT_CHEQUE_ITEM.BONUS_PROVISOR_SALE_QUANTITY;
									profit.BonusAddContingent = saleItem.PROFIT_CHEQUE_ITEM.BONUS_ADD_CONTINGENT;
									profit.BonusAddContingentPlus = saleItem.PROFIT_CHEQUE_ITEM.BONUS_ADD_CONTINGENT_PLUS;
									profit.BackMargin = saleItem.PROFIT_CHEQUE_ITEM.MARGIN_BACK;
									profit.SkipProfit = saleItem.PROFIT_CHEQUE_ITEM.SKIP_PROFIT;
									profit.BonusAddSaleInternetOrder = saleItem.PROFIT_CHEQUE_ITEM.BONUS_ADD_SALE_INTERNET_ORDER;

									// A null GOODS_TYPE becomes -1 cast to EGoodsType.
									item.PROFIT_CHEQUE_ITEM.GoodsType =
										(EGoodsType)
										(saleItem.PROFIT_CHEQUE_ITEM.GOODS_TYPE == null
											? -1
											: saleItem.PROFIT_CHEQUE_ITEM.GOODS_TYPE.Value);
								}
								// The new profit record is keyed to the refund line's id, assigned
								// in PrintCheque.
								item.PROFIT_CHEQUE_ITEM.ID_CHEQUE_ITEM_GLOBAL = item.ID_CHEQUE_ITEM_GLOBAL;
								item.PROFIT_CHEQUE_ITEM.PROFIT = profit;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Возврат/Начисление бонусов по ЧЕКУ
		/// </summary>
		private void ApplyLoyalty()
		{
			// Runs only when programs are attached, inside a transaction opened on the base
			// cheque. Each program first refunds its debit, then reverses its charge; results are
			// keyed by LoyaltyType, so two programs of one type make Add throw, which lands in the
			// general catch.
			if(_baseCheque.LoyaltyPrograms.Any())
			{
				_baseCheque.BeginTransactionLp();
				var resultDebit = new Dictionary<LoyaltyType, ILpTransResult>();
				var resultCharge = new Dictionary<LoyaltyType, ILpTransResult>();
				ILpTransResult result;
				foreach (var lpProgram in _baseCheque.LoyaltyPrograms.Values)
				{
					try
					{
						//Сначала возврщаем списания
						result = lpProgram.RefundDebit(_baseCheque, _returnCheque, refundChequeList);
						if(result != null)
							resultDebit.Add(lpProgram.LoyaltyType, result);

						//Потом реверсим начисления
						result = lpProgram.RefundCharge(_baseCheque, _returnCheque, refundChequeList);
						if(result != null)
							resultCharge.Add(lpProgram.LoyaltyType, result);
					}
					catch(PCXInternalException exPcx)
					{
						// A PCXInternalException is logged and the loop goes on to the next
						// program; that program's results are then missing from the slips.
						ARMLogger.Error(exPcx.Message);
						ARMLogger.Error(exPcx.ToString());
					}
					catch(Exception ex)
					{
						// Any other failure rolls back the base cheque's loyalty transaction and
						// rethrows.
						ARMLogger.Error(ex.Message);
						ARMLogger.Error(ex.ToString());
						LoyaltyProgsRollbackProceed(_baseCheque);
						throw ex;
					}
				}

				// Commit happens after every program has run; then one non-fiscal slip is printed
				// per merged debit and charge result.
				_baseCheque.CommitLp();
                foreach(var loyaltyResult in LoyaltyProgManager.GetMergedLpResults(resultDebit, resultCharge))
				{
					string loyaltySlipCheque = loyaltyResult.ToSlipCheque(
						LoyaltyProgHelper.GetSlipChequeHeader(),
						LoyaltyProgHelper.GetSlipChequeFooter()
					);
					ChequeManager.PrintNonFiscalDoc(loyaltySlipCheque);
				}
			}
		}

		/// <summary>
		/// Raised by UpdateGoodsDay with null sender and arguments.
		/// </summary>
		public event EventHandler UpdateGoodsDayEvent;

		private void UpdateGoodsDay()
		{
			if(UpdateGoodsDayEvent != null)
			{
				UpdateGoodsDayEvent(null, null);
			}
		}

		/// <summary>
		/// Обратное начисление/списание бонусов
		/// </summary>
		private bool LSPointRefund(CHEQUE saleCheque, List<DISCOUNT2_CARD_POLICY> discountCardList)
		{
			// Acts only with LSPoint enabled and when the PCX record for the base cheque has the
			// LSPoint client id type. Lines of saleCheque when given, and of _returnCheque, keep
			// the client price; PartialReturnPromo decides whether to go on, and a card with the
			// client id is added when a list is passed.
			if(AppConfigurator.EnableLSPoint)
			{
				var cheque = PCX_CHEQUE_BL.Load(_baseCheque.ID_CHEQUE_GLOBAL);
				if(cheque != null && cheque.CLIENT_ID_TYPE == LoyaltyType.LSPoint.ToInt())
				{
					if(saleCheque != null)
					{
						saleCheque.CHEQUE_ITEMS.ForEach(item => { item.KEEP_CLIENT_PRICE = true; });
					}

					if(_returnCheque != null)
					{
						_returnCheque.CHEQUE_ITEMS.ForEach(item => { item.KEEP_CLIENT_PRICE = true; });
					}

					// A false result is returned unchanged, and PrintCheque stops the refund on
					// it.
					if(!LSPointWorker.Instance.PartialReturnPromo(_baseCheque, saleCheque, cheque))
						return false;

					if(discountCardList != null)
					{
						var cardForAddPos = new LSPointCard();
						cardForAddPos.BARCODE = cheque.CLIENT_ID;
						discountCardList.Add(cardForAddPos);
					}
				}
			}

			return true;
		}

		private void LoyaltyProgsRollbackProceed(CHEQUE cheque)
		{
			cheque.RollbackLp();
		}

		private void ApplyProgramBIN(Guid idDiscount2ProgramBin,CHEQUE saleCheque,CHEQUE baseCheque)
		{
			// An empty program id means there is nothing to apply.
			if(idDiscount2ProgramBin == Guid.Empty)
				return;

			foreach(var chequeItem in saleCheque.CHEQUE_ITEMS)
			{
				// Lines are matched by item id; lines missing from baseCheque or without the
				// program's discount are skipped.
				var baseItem = baseCheque.CHEQUE_ITEMS.Find(x => x.ID_CHEQUE_ITEM_GLOBAL == chequeItem.ID_CHEQUE_ITEM_GLOBAL);
				if(baseItem == null) continue;

				var dm = baseItem.Discount2MakeItemList;
				var binMakeItem = dm.Find(x => x.ID_DISCOUNT2_PROGRAM_GLOBAL == idDiscount2ProgramBin);

				if(binMakeItem == null) continue;
				
				var binMakeItemClone = (DISCOUNT2_MAKE_ITEM)binMakeItem.Clone();
				// The discount is scaled by the quantity share and rounded to two places. Example:
				// AMOUNT 30 on 3 base units with a line quantity of 1 gives 10.00.
				binMakeItemClone.AMOUNT = Math.Round(binMakeItem.AMOUNT * chequeItem.QUANTITY / baseItem.QUANTITY, 2);
				
				chequeItem.Discount2MakeItemList.Add(binMakeItemClone);
			}
		}

		private Guid RemoveProgramBIN(List<DISCOUNT_PROGRAM_ITEM> programs)
		{
			// Asks the server which of the given program ids is a BIN program; every entry with
			// that id is removed from the caller's list and the id returned, or an empty id when
			// none matched.
			var discounts2ProgramGuids = programs.ConvertAll(x => x.ID_DISCOUNT2_PROGRAM_GLOBAL);

			// оставили только БИН
			var binProgramBl = new Discount2ProgramBIN_BL();
			var binProgramGuid = binProgramBl.GetProgramBINFromList(discounts2ProgramGuids.ToArray(), new ArmServerConnectionString(true));

			// удаляем найденную программу БИН из списка программ
			if (binProgramGuid != Guid.Empty)
				programs.RemoveAll(x => x.ID_DISCOUNT2_PROGRAM_GLOBAL==binProgramGuid);

			return binProgramGuid;
		}

		private LoyaltyType GetTypeDiscountCard(int clientIdType)
		{
			var typeDiscount = LoyaltyType.NotSupported;
			// Undefined numbers map to NotSupported; a defined one is parsed from its text, which
			// gives the same member as a cast.
			if(Enum.IsDefined(typeof (LoyaltyType), clientIdType))
				typeDiscount = (LoyaltyType) Enum.Parse(typeof (LoyaltyType), clientIdType.ToString());
			return typeDiscount;
		}

		/// <summary>
		/// Установка привязки программ лояльности к чеку и заполнение списка карт лояльности
		/// </summary>
		private IEnumerable<ILoyaltyProgram> LinkLoyaltyPrograms(List<DISCOUNT2_CARD_POLICY> discountCardList)
		{
			// Builds the loyalty programs that took part in the base sale. The authorisation log
			// is read from the remote server when online, else from the local one.
			List<ILoyaltyProgram> loyaltyProgs = new List<ILoyaltyProgram>();

			var pcxQueryLogBl = new PCX_QUERY_LOG_BL();

			var authCaches = pcxQueryLogBl.GetLoyaltyProgsByCheque(_baseCheque.ID_CHEQUE_GLOBAL, DBUtils.IsOnline ? ServerType.RemoteASA : ServerType.LocalASA);

			// Offline, a cheque with logged loyalty authorisations can be refunded only when it
			// belongs to the open cash session.
			if((authCaches.Count > 0) && DBUtils.IsOffline)
			{
				// Здесь мы проверяем, был ли чек пробит в текущей открытой смене
				bool chequeFromCurrentCashSession = ((CashSessionManager.CurrentCashSession != null) &&
													 (_baseCheque.ID_CASH_SESSION_GLOBAL == CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL));
				if(!chequeFromCurrentCashSession)
				{
					throw new Exception("К чеку была применена программа лояльности, возврат чека в режиме offline невозможен!");
				}
			}

			foreach (var authCache in authCaches)
			{
				switch (authCache.Key)
				{
					// ProApteka and Mindbox programs are built straight from the logged client id;
					// every other type goes through the overload, which may ask for a card scan
					// and add discount cards.
					case LoyaltyType.ProApteka:
					case LoyaltyType.Mindbox:
						var loyaltyProg = LoyaltyProgManager.GetLoyaltyProgram(authCache.Key, Guid.Empty, authCache.Value);
						loyaltyProgs.Add(loyaltyProg);
						break;
					default:
						LinkLoyaltyPrograms(authCache.Key, Guid.Empty, authCache.Value, discountCardList, loyaltyProgs);
						break;
				}
			}

			// Если программа Mindbox не привязана, ищем карту Mindbox среди скидок чека
			if(!loyaltyProgs.Any(l => l.LoyaltyType == LoyaltyType.Mindbox))
			{
				// When the log gave no Mindbox program, a Mindbox discount with a barcode on any
				// base line creates one.
				var discount =
					_baseCheque.CHEQUE_ITEMS.SelectMany(i => i.Discount2MakeItemList)
						.FirstOrDefault(d => d.ID_DISCOUNT2_PROGRAM_GLOBAL == ARM_DISCOUNT2_PROGRAM.MindboxDiscountGUID);

				if (discount != null && !string.IsNullOrEmpty(discount.BARCODE))
				{
					var prog = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Mindbox, Guid.Empty, discount.BARCODE);
					loyaltyProgs.Add(prog);
				}
			}

			return loyaltyProgs;
		}

		/// <summary>
		/// Offline (and not IBox) with a client id throws; offline without one adds nothing.
		/// Online, or for IBox, it loads the PCX debit and credit lines of the base cheque for this
		/// type, works out the accrual that belongs to returned quantities, asks for the card where
		/// needed and adds the program and a discount card.
		/// </summary>
		private void LinkLoyaltyPrograms(LoyaltyType loyaltyType, Guid loyaltyInstance, string clientId, List<DISCOUNT2_CARD_POLICY> discountCardList, List<ILoyaltyProgram> loyaltyProgs)
		{
			Dictionary<Guid, CHEQUE_ITEM> cacheItems = new Dictionary<Guid, CHEQUE_ITEM>();
			Dictionary<Guid, CHEQUE_ITEM> refundableItems = new Dictionary<Guid, CHEQUE_ITEM>();
			Dictionary<Guid, CHEQUE_ITEM> markedItems = new Dictionary<Guid, CHEQUE_ITEM>();
			Dictionary<Guid, PCX_CHEQUE_ITEM> hashmarkedItems = new Dictionary<Guid, PCX_CHEQUE_ITEM>();
			Dictionary<Guid, PCX_CHEQUE_ITEM> chequeItemPcxList = new Dictionary<Guid, PCX_CHEQUE_ITEM>();

			if(!DBUtils.IsOnline && loyaltyType != LoyaltyType.IBox)
			{
				if (!String.IsNullOrEmpty(clientId))
				{
					string clientName = String.Empty;
					// Only Sberbank fills the name; for other types the message shows an empty
					// name.
					switch (loyaltyType)
					{
						case LoyaltyType.Sberbank:
							clientName = "Сбербанк";
							break;
					}

					throw new Exception(String.Format("К возвращаемому чеку была применена карта {0}.\r\n" +
													  "Невозможно осуществить возврат в режиме оффлайн.", clientName));
				}
			}
			else
			{
				decimal baseSum = 0;
				decimal sum = 0;
				var bl = new PCX_CHEQUE_ITEM_BL();
				var debit = new List<PCX_CHEQUE_ITEM>();
				var credit = new List<PCX_CHEQUE_ITEM>();
				// For NotSupported no PCX lines are loaded, so no card is asked for below.
				if (loyaltyType != LoyaltyType.NotSupported)
				{
					debit.AddRange(bl.List(_baseCheque.ID_CHEQUE_GLOBAL, OperTypeEnum.Debit, (int)loyaltyType));
					credit.AddRange(bl.List(_baseCheque.ID_CHEQUE_GLOBAL, OperTypeEnum.Credit, (int)loyaltyType));
				}

				var baseMarkedItems = new Dictionary<Guid, PCX_CHEQUE_ITEM>();
				var baseRefundableItems = new Dictionary<Guid, PCX_CHEQUE_ITEM>();

				// Both dictionaries are keyed by item id; a second PCX line for the same item
				// makes Add throw.
				foreach (var debitItem in debit)
				{
					baseMarkedItems.Add(debitItem.ID_CHEQUE_ITEM_GLOBAL, debitItem);
					chequeItemPcxList.Add(debitItem.ID_CHEQUE_ITEM_GLOBAL, (PCX_CHEQUE_ITEM)debitItem.Clone());
				}

				foreach (var item in credit)
				{
					// baseSum totals every credit line, the whole accrual of the sale for this
					// type.
					baseSum += item.SUMM;
					baseRefundableItems.Add(item.ID_CHEQUE_ITEM_GLOBAL, item);
					hashmarkedItems.Add(item.ID_CHEQUE_ITEM_GLOBAL, (PCX_CHEQUE_ITEM)item.Clone());
				}

				// Everything below needs a client id; without one no program or card is added for
				// this type.
				if (!String.IsNullOrEmpty(clientId))
				{
					// Выделяем позиции, которые остаются в продаже
					foreach (var item in _saleItems)
					{
						// Remaining sale lines keyed by lot; two remaining lines with one lot
						// would make Add throw.
						cacheItems.Add(item.ID_LOT_GLOBAL, item);
					}

					// Выделяем позиции, которые были в базовом чеке
					foreach (var item in _baseCheque.CHEQUE_ITEMS)
					{
						refundableItems.Add(item.ID_CHEQUE_ITEM_GLOBAL, item);
						// A base line whose lot is gone from the sale list is refunded whole; one
						// with less remaining is refunded by the difference. Example: base
						// quantity 5 with 3 left gives a refund line of 2.
						if (!cacheItems.ContainsKey(item.ID_LOT_GLOBAL))
						{
							var refundableItem = (CHEQUE_ITEM)item.Clone();
							markedItems.Add(item.ID_CHEQUE_ITEM_GLOBAL, refundableItem);
						}
						else if (cacheItems[item.ID_LOT_GLOBAL].QUANTITY < item.QUANTITY)
						{
							var refundableItem = (CHEQUE_ITEM)item.Clone();
							refundableItem.QUANTITY = item.QUANTITY - cacheItems[item.ID_LOT_GLOBAL].QUANTITY;
							markedItems.Add(item.ID_CHEQUE_ITEM_GLOBAL, refundableItem);
						}
					}

					// Далее обрабатываем частично или полностью возвращаемые позиции
					foreach (var markedItem in markedItems)
					{
						var refundableItem = markedItem.Value;
						// Найдем базовую позицию
						var baseItem = refundableItems[refundableItem.ID_CHEQUE_ITEM_GLOBAL];

						// Вычисляем сумму начисления бонусов по возвращаемой части
						if (baseRefundableItems.ContainsKey(markedItem.Value.ID_CHEQUE_ITEM_GLOBAL))
						{
							// Вычисляем базовую сумму
							var summBase = baseRefundableItems[refundableItem.ID_CHEQUE_ITEM_GLOBAL].SUMM;
							var item2Refund = markedItems[refundableItem.ID_CHEQUE_ITEM_GLOBAL];
							var quantity = item2Refund.QUANTITY;
							var quantityBase = baseItem.QUANTITY;

							// Accrual for the returned part, rounded down. Example: credit SUMM 50
							// on 5 units with 2 returned adds RoundDown(50 * 2 / 5) = 20 to sum.
							sum += (UtilsArm.RoundDown((summBase * quantity) / quantityBase));
						}

						// Проверим все ли позиции возвращаются? Тогда чистим списки для расчетов из сумм
						if (refundableItem.QUANTITY == baseItem.QUANTITY)
						{
							// A fully returned line drops out of both working copies; a partly
							// returned one has its copies scaled to the kept share, so debit SUMM
							// 40 on 4 units with 1 returned becomes Round(3 * 40 / 4) = 30.
							chequeItemPcxList.Remove(refundableItem.ID_CHEQUE_ITEM_GLOBAL);
							hashmarkedItems.Remove(refundableItem.ID_CHEQUE_ITEM_GLOBAL);
						}
						else
						{
							// Пересчитываем суммы
							if (chequeItemPcxList.ContainsKey(refundableItem.ID_CHEQUE_ITEM_GLOBAL))
							{
								var marked = chequeItemPcxList[refundableItem.ID_CHEQUE_ITEM_GLOBAL];
								marked.SUMM = UtilsArm.Round(((baseItem.QUANTITY - refundableItem.QUANTITY) * marked.SUMM) / baseItem.QUANTITY);
							}

							if (hashmarkedItems.ContainsKey(refundableItem.ID_CHEQUE_ITEM_GLOBAL))
							{
								var hashmarked = hashmarkedItems[refundableItem.ID_CHEQUE_ITEM_GLOBAL];
								hashmarked.SUMM = UtilsArm.Round(((baseItem.QUANTITY - refundableItem.QUANTITY) * hashmarked.SUMM) / baseItem.QUANTITY);
							}
						}
					}

					// Продолжаем работать с картой бонусов лояльности
					var cardNumber = String.Empty;
					// A card is asked for only when this type has PCX history on the base cheque;
					// a cancelled scan aborts the refund with an exception.
					if (debit.Count > 0 || credit.Count > 0)
					{
						switch (loyaltyType)
						{
							case LoyaltyType.Golden:
								// Golden builds its program from the logged client id; the scan
								// form is created but not shown, and cardNumber stays empty.
								using (var formScan = new FrmScanBarcode())
								{
									LoyaltyProgManager.LoadGlobalConfigFromDinectSettings();
									var loyaltyProgram = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Golden, Guid.Empty, clientId);
									loyaltyProgs.Add(loyaltyProgram);
								}
								break;

							case LoyaltyType.IBox:
								using (var scope = new FrmScanBarcode())
								{
									if (scope.ShowDialog() != DialogResult.OK)
										throw new Exception("Операция возврата прервана.");

									cardNumber = scope.Barcode;

									// IBox and Vitamin cards also pass an EAN-13 check digit test
									// before being compared with the sale card.
									UtilsArm.ValidateEan13Crc(cardNumber);

									// The trimmed scan must equal the client id the sale used; a
									// mismatch aborts the refund.
									if (!String.IsNullOrEmpty(clientId) && clientId != cardNumber.Trim())
									{
										throw new Exception("Введенный ШК и ШК карты использованной для покупки различаются. Операция возврата прервана.");
									}

									var loyaltyProgram = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.IBox, Guid.Empty, cardNumber);
									loyaltyProgs.Add(loyaltyProgram);
								}
								break;

							case LoyaltyType.Vitamin:
								using (var scope = new FrmScanBarcode())
								{
									if (scope.ShowDialog() != DialogResult.OK)
										throw new Exception("Операция возврата прервана.");

									cardNumber = scope.Barcode;

									UtilsArm.ValidateEan13Crc(cardNumber);

									if (!String.IsNullOrEmpty(clientId) && clientId != cardNumber.Trim())
									{
										throw new Exception("Введенный ШК и ШК карты использованной для покупки различаются. Операция возврата прервана.");
									}

									var loyaltyProgram = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Vitamin, Guid.Empty, cardNumber);
									loyaltyProgs.Add(loyaltyProgram);
								}
								break;

							case LoyaltyType.Sberbank:
								// No scan here: the card number comes from the client id, and the
								// PCX cheque, charge first then debit, supplies CARD_NUMBER for
								// the program.
								var pcxChequeSberbank = PCX_CHEQUE_BL.LoadCharge(_baseCheque.ID_CHEQUE_GLOBAL) ??
											 PCX_CHEQUE_BL.LoadDebit(_baseCheque.ID_CHEQUE_GLOBAL);

								cardNumber = clientId;

								if (!String.IsNullOrEmpty(clientId) && clientId != cardNumber.Trim())
								{
									throw new Exception("Введенный ШК и ШК карты использованной для покупки различаются. Операция возврата прервана.");
								}

								var loyaltyProg = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Sberbank, Guid.Empty, cardNumber, pcxChequeSberbank.CARD_NUMBER);
								loyaltyProgs.Add(loyaltyProg);
								break;

							case LoyaltyType.Domestic:
								using (var scope = new FrmScanBarcode())
								{
									if (scope.ShowDialog() != DialogResult.OK)
										throw new Exception("Операция возврата прервана.");

									cardNumber = scope.Barcode;
									if (!String.IsNullOrEmpty(clientId) && clientId != cardNumber.Trim())
									{
										throw new Exception("Введенный ШК и ШК карты использованной для покупки различаются. Операция возврата прервана.");
									}

									var loyaltyProgram = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Domestic, Guid.Empty, cardNumber);
									loyaltyProgs.Add(loyaltyProgram);
								}
								break;

							case LoyaltyType.GoldenMiddle:
								using (var scope = new FrmScanBarcode())
								{
									if (scope.ShowDialog() != DialogResult.OK)
										throw new Exception("Операция возврата прервана.");

									cardNumber = scope.Barcode;
									if (!String.IsNullOrEmpty(clientId) && clientId != cardNumber.Trim())
									{
										throw new Exception("Введенный ШК и ШК карты использованной для покупки различаются. Операция возврата прервана.");
									}

									var loyaltyProgram = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.GoldenMiddle, Guid.Empty, cardNumber);
									loyaltyProgs.Add(loyaltyProgram);
								}
								break;

							case LoyaltyType.Mindbox:
								using (var scope = new FrmScanBarcode())
								{
									if (scope.ShowDialog() != DialogResult.OK)
										throw new Exception("Операция возврата прервана.");

									cardNumber = scope.Barcode;
									if (!String.IsNullOrEmpty(clientId) && clientId != cardNumber.Trim())
									{
										throw new Exception("Введенный ШК и ШК карты использованной для покупки различаются. Операция возврата прервана.");
									}

									var loyaltyProgram = LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Mindbox, loyaltyInstance, cardNumber);
									loyaltyProgs.Add(loyaltyProgram);
                                }
								break;
							// Any other type with PCX history throws.
							default:
								throw new NotImplementedException();
						}

					}

					// DiscountSum is the accrual left on kept lines: baseSum 50 and sum 20 give
					// 30. IBox, Vitamin, Domestic and GoldenMiddle add a card only when sum is
					// positive; Sberbank, Golden and Mindbox add one regardless, Sberbank with
					// zero.
					if (sum > 0 && loyaltyType == LoyaltyType.IBox)
					{
						var discountCard = new PCXDiscount2Card(4);
						discountCard.BARCODE = cardNumber;
						discountCard.DiscountSum = baseSum - sum;
						discountCardList.Add(discountCard);
					}

					if (sum > 0 && loyaltyType == LoyaltyType.Vitamin)
					{
						var discountCard = new PCXDiscount2Card(14);
						discountCard.BARCODE = cardNumber;
						discountCard.DiscountSum = baseSum - sum;
						discountCardList.Add(discountCard);
					}

					if (sum > 0 && loyaltyType == LoyaltyType.Domestic)
					{
						var discountCard = new LoyaltyDomestic();
						discountCard.BARCODE = cardNumber;
						discountCard.DiscountSum = baseSum - sum;
						discountCardList.Add(discountCard);
					}

					if (sum > 0 && loyaltyType == LoyaltyType.GoldenMiddle)
					{
						var discountCard = new LoyaltyGoldenMiddleCard();
						discountCard.BARCODE = cardNumber;
						discountCard.DiscountSum = baseSum - sum;
						discountCardList.Add(discountCard);
					}

					if (loyaltyType == LoyaltyType.Sberbank)
					{
						var discountCard = new PCXDiscount2Card(6);
						discountCard.BARCODE = cardNumber;
						discountCard.DiscountSum = 0;
						discountCardList.Add(discountCard);
					}

					if (loyaltyType == LoyaltyType.Golden)
					{
						var discountCard = new DiscountMobileCard();
						discountCard.BARCODE = cardNumber;
						discountCard.SumDiscount = (baseSum - sum);
						discountCardList.Add(discountCard);
					}

					if (loyaltyType == LoyaltyType.Mindbox)
					{
						var discountCard = new MindboxCard();
						discountCard.BARCODE = cardNumber;
						discountCard.DiscountSum = baseSum - sum;
						discountCardList.Add(discountCard);
					}
				}
			}
		}

		private void FillPaidBonuses(CHEQUE originalSaleCheque, CHEQUE saleCheque, ref List<DISCOUNT_CARD_ITEM> saleChequeCards)
		{
			// Only the first bonus card of the original sale counts; without one the list is left
			// unchanged.
			var originalCards = new DISCOUNT2_CARD_POLICY_BL().ListChequeDiscountCard(originalSaleCheque.ID_CHEQUE_GLOBAL);
			var bonusCard = originalCards.Find(card => card.IS_BONUS);

			if(bonusCard != null)
			{
				var originalBonuses = DISCOUNT2_CARD_BONUS_BL.GetBonusPaid(originalSaleCheque.ID_CHEQUE_GLOBAL);
				var specialDiscountParam = new SpecialDiscountParamInt();
				// Paid bonuses are split by the ratio of sums before discount and rounded up.
				// Example: 100 bonuses paid on 1000, new cheque at 300 before discount, gives
				// ceil(30) = 30.
				specialDiscountParam.Value = (int)Math.Ceiling((decimal)originalBonuses * saleCheque.SumWithoutDiscount / originalSaleCheque.SumWithoutDiscount);

				var specialDiscount = new SpecialDiscountParam();
				specialDiscount.Value = specialDiscountParam;

                // An existing entry for the same card is replaced, not duplicated.
                var oldBonusCard = saleChequeCards.Find(card => card.ID_DISCOUNT2_CARD_GLOBAL == bonusCard.ID_DISCOUNT2_CARD_GLOBAL);
                if(oldBonusCard != null)
                {
                    saleChequeCards.Remove(oldBonusCard);
                }

                saleChequeCards.Add(new DISCOUNT_CARD_ITEM(bonusCard.ID_DISCOUNT2_CARD_GLOBAL, specialDiscount.DecimalValue ?? 0m, bonusCard.BARCODE));
			}
		}

		private void SetDigitalChequeInfo()
		{
			// Edits the return cheque's electronic receipt details through the dialog opened with
			// F4.
			CHEQUE cheque = _returnCheque;
			using (var frm = new FrmDigitalCheque())
			{
				var ci = cheque.DigitalChequeInfo;
				if (ci != null)
				{
					frm.ClientID = ci.ClientID;
					frm.ClientEmail = ci.ClientEmail;
				}

				// OK with RemoveData clears the details; OK otherwise stores them and tells the
				// cashier no paper cheque will be printed.
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					if (frm.RemoveData)
						cheque.ClearDigitalChequeInfo();
					else
					{
						cheque.SetDigitalChequeInfo(frm.ClientID, frm.ClientEmail);

						//выводим инфу для пользователя
						DigitalChequeInfo info = cheque.DigitalChequeInfo;
						string msg = string.Format("Электронный чек будет отправлен на адрес покупателя {0}. Бумажный чек не будет распечатан", info.ClientID);
						if (!string.IsNullOrWhiteSpace(info.ClientEmail))
							msg += string.Format(" E-mail: {0}", info.ClientEmail);

						MessageBox.Show(this, msg, "Электронный чек", MessageBoxButtons.OK);
					}
				}
			}
		}

		/// <summary>
		/// Handled keys return true so they do not reach the focused control. Arrows and paging go
		/// to the focused grid, Tab switches grids, Escape cancels the dialog, F9 prints, Enter
		/// treats txtSearch text as a KIZ code; others go to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Escape:
					DialogResult = DialogResult.Cancel;
					break;

				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Up:
				case Keys.Down:
					return PostMessageToFocusedControl(msg);

                case Keys.F4:
					SetDigitalChequeInfo();
					break;
				
				case Keys.F7:
					SetFocusedControl(grdDetail);
					break;

				case Keys.F8:
					SetFocusedControl(grdMaster);
					break;

				case Keys.F9:
					F9();
					break;

				case Keys.Tab:
					if(_focusedControl == grdMaster)
					{
						SetFocusedControl(grdDetail);
					}
					else
					{
						SetFocusedControl(grdMaster);
					}
					break;

				case Keys.Space:
					// Space moves the current row one way or the other; marked lines are refused
					// because they must move by code. Both grids are refreshed afterwards because
					// the bound lists were changed in place.
					if(_focusedControl == grdMaster && grdMaster.BindingSource.Current != null)
					{
						CHEQUE_ITEM item = (CHEQUE_ITEM) grdMaster.BindingSource.Current;
						if(item.IS_KIZ)
						{
							UtilsArm.ShowMessageInformationOK("Для перемещения маркированного товара сканируйте его КИЗ.");
							break;
						}

						MoveItemToRefund(item.ID_LOT_GLOBAL);
					}
					else if(_focusedControl == grdDetail && grdDetail.BindingSource.Current != null)
					{
						CHEQUE_ITEM item = (CHEQUE_ITEM) grdDetail.BindingSource.Current;
						if (item.IS_KIZ)
						{
							UtilsArm.ShowMessageInformationOK("Для перемещения маркированного товара сканируйте его КИЗ.");
							break;
						}

						MoveItemFromRefund(item.ID_LOT_GLOBAL);
					}
					grdMaster.BindingSource.CurrencyManager.Refresh();
					grdDetail.BindingSource.CurrencyManager.Refresh();
					Object2Control();
					break;

				case Keys.Enter:
					ProcessReturnMovement();
					break;

				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}
			return true;
		}

		/// <summary>
		/// Обработка перемещения позиций с единичным количеством (КИЗ)
		/// </summary>
		private void ProcessReturnMovement()
		{
			// Text starting with "MDE" is taken as Base64 already; any other text is
			// Base64-encoded from ASCII and decoded back as UTF-8, which returns plain ASCII text
			// unchanged. "MDE" text that is not valid Base64 makes FromBase64String throw.
			var base64 = txtSearch.Text.StartsWith("MDE") ? txtSearch.Text : Convert.ToBase64String(Encoding.ASCII.GetBytes(txtSearch.Text));
			var decodedContent = Encoding.UTF8.GetString(Convert.FromBase64String(base64));

			if (!Kiz.Extensions.Parsers.KizParser.IsKiz(decodedContent))
			{
				UtilsArm.ShowMessageInformationOK("КИЗ не распознан");
				return;
			}
			
			var kiz = new Kiz.Extensions.Markings.KizItem(decodedContent);
			
			// The code is looked up in the sale lines first, then in the refund lines, where a hit
			// means moving it back. A code found in neither is ignored without a message.
			CHEQUE_ITEM item = _saleItems.FirstOrDefault(x => x.Kiz.Select(y => y.GTIN_SGTIN).Contains(kiz.GTIN_SGTIN));
			bool isReverseDirection = false;
			if (item == null)
			{
				item = _returnItems.FirstOrDefault(x => x.Kiz.Select(y => y.GTIN_SGTIN).Contains(kiz.GTIN_SGTIN));
				if (item == null)
				{
					return;
				}

				isReverseDirection = true;
			}

			// Marked lines sold in parts cannot be moved by code.
			if (item.IS_KIZ && item.IsRatioDisassemled)
			{
				UtilsArm.ShowMessageInformationOK("Невозможен возврат делённого маркированного товара.");
				return;
			}

			MoveItemByKiz(_saleItems, _returnItems, item.ID_LOT_GLOBAL, kiz.GTIN_SGTIN, isReverseDirection);

			grdMaster.BindingSource.CurrencyManager.Refresh();
			grdDetail.BindingSource.CurrencyManager.Refresh();
			Object2Control();
		}

		/// <summary>
		/// Вычисляем позиции в чеке продажи с учетом возвращаемых позиций
		/// </summary>
		private List<CHEQUE_ITEM> GetSaleItems(IEnumerable<CHEQUE_ITEM> baseItemList, IEnumerable<CHEQUE_ITEM> refundItemList)
		{
			// Each base line is cloned and reduced by earlier refund lines of the same lot, in
			// quantity, sum and each matching discount. Example: 5 units for 500 with earlier
			// refunds of 2 units for 200 leaves 3 units for 300. Lines with nothing left are
			// dropped.
			var saleItems = new List<CHEQUE_ITEM>();
			// Расчитываем позиции исходного чека, которые	
			// еще не были возвращены
			foreach (var item in baseItemList)
			{
				var saleItem = (CHEQUE_ITEM)item.Clone();
				// The clone's item id is reset; lines are matched by lot from here on.
				saleItem.ID_CHEQUE_ITEM_GLOBAL = new Guid();
				var saleItemSumm = saleItem.SUMM;

				decimal saleItemQuantity = saleItem.QUANTITY;
				foreach (var refundItem in refundItemList.Where(ci => ci.ID_LOT_GLOBAL == saleItem.ID_LOT_GLOBAL))
				{
					saleItemQuantity -= refundItem.QUANTITY;
					saleItemSumm -= refundItem.SUMM;

					foreach (var item4Discount in refundItem.Discount2MakeItemList)
					{
						// Every discount on an earlier refund line needs a match on the base line
						// by program, card, type and card type; without one the next line throws.
						var discount = FindSameDiscount(saleItem.Discount2MakeItemList, item4Discount);
						discount.AMOUNT -= item4Discount.AMOUNT;
					}
				}

				if (saleItemQuantity > 0)
				{
					saleItem.QUANTITY = saleItemQuantity;
					saleItem.SUMM = saleItemSumm;
					saleItems.Add(saleItem);
				}
			}

			return saleItems;
		}

		/// <summary>
		/// Инициализация данных
		/// </summary>
		private void FrmReturnCheque_Load(object sender, EventArgs e)
		{
			// Loads everything the form works with; the grids are bound only at the end, once the
			// sale and refund lists are final.
			SetFocusedControl(grdMaster);

			// Data comes from the remote server when online, otherwise from the local database.
			ServerType serverType = (MultiServerBL.OnlineState == OnlineState.Online) ? ServerType.RemoteASA : ServerType.LocalASA;
			CHEQUE_BL chequeBl = new CHEQUE_BL();
			CHEQUE_PAYMENT_BL paymentBl = new CHEQUE_PAYMENT_BL();
			CHEQUE_ITEM_PROFIT_BL profitBl = new CHEQUE_ITEM_PROFIT_BL();

			_baseCheque = chequeBl.Load(this.IdChequeBaseGlobal, serverType);
			// A non-empty id means the loaded cheque was a prepayment: it moves to
			// _baseChequePrepayment, the linked cheque becomes the base, and IdChequeBaseGlobal is
			// updated so payments below load for the base.
			Guid baseChequeIdForPrepaymentReturn = chequeBl.GetBaseChequeIdForPrepaymentReturn(_baseCheque.ID_DOCUMENT_BASE_GLOBAL, serverType);
			if(baseChequeIdForPrepaymentReturn != Guid.Empty)
			{
				_baseChequeIsPrepayment = true;
				this.IdChequeBaseGlobal = baseChequeIdForPrepaymentReturn;
				_baseChequePrepayment = _baseCheque;
				_baseCheque = chequeBl.Load(baseChequeIdForPrepaymentReturn, serverType);
			}

			// Checked after the switch, so a prepayment whose linked cheque cannot be loaded also
			// ends here.
			if(_baseCheque == null)
				throw new Exception("Не задан чек продажи для которого формируется чек возврата. В случае чека предоплаты возврат возможен только в ON-LINE режиме");

			// Only sale cheques can be refunded.
			if(_baseCheque.CHEQUE_TYPE_ENUM != ChequeType.Sale)
				throw new Exception("Невозможно сформировать чек возврата не по чеку подажи");

			// Earlier refunds, the base cheque and, in the IsGardeliaLic prepayment case, the
			// prepayment cheque get their lines filled in one call.
			refundChequeList = chequeBl.GetRefundChequeList(_baseCheque.ID_CHEQUE_GLOBAL, serverType);
			List<CHEQUE> cheques2Process = new List<CHEQUE>();
			cheques2Process.AddRange(refundChequeList);
			cheques2Process.Add(_baseCheque);

			// For Gardelia prepayments the prepayment cheque's items are also filled, because the
			// sale list is then built from them.
			if (AppConfigurator.IsGardeliaLic && _baseChequeIsPrepayment && _baseCheque.ID_CHEQUE_GLOBAL != _baseChequePrepayment.ID_CHEQUE_GLOBAL)
			{
				cheques2Process.Add(_baseChequePrepayment);
			}

			CHEQUE_EXTENSIONS.FillItems(cheques2Process, serverType, chequeBl);

			// Payments are loaded for IdChequeBaseGlobal, which by now holds the base cheque id.
			_baseCheque.SetChequePayments(paymentBl.List(String.Format("ID_CHEQUE_GLOBAL = '{0}'", IdChequeBaseGlobal), serverType));
			string whereExpr = profitBl.GetWhereExpression(_baseCheque.CHEQUE_ITEMS);
			_baseCheque.SetChequeProfits(profitBl.List(whereExpr, serverType));
			_baseCheque.CalculateFields();

			if(_baseCheque.ID_DOCUMENT_BASE_GLOBAL != Guid.Empty)
			{
				_isEshopCheque = chequeBl.IsEshopCheque(_baseCheque.ID_DOCUMENT_BASE_GLOBAL);
			}

			if(_baseChequeIsPrepayment)
			{
				_baseChequePrepayment.SetChequePayments(paymentBl.List(String.Format("ID_CHEQUE_GLOBAL = '{0}'", _baseChequePrepayment.ID_CHEQUE_GLOBAL), serverType));
				bool isCardPrepayment = (_baseChequePrepayment.CHEQUE_PAYMENT_TYPE == PaymentType.Card);
				bool isMixPrepayment = (_baseChequePrepayment.CHEQUE_PAYMENT_TYPE == PaymentType.MixCashToCard) && _baseChequePrepayment.CHEQUE_PAYMENTS.Any(p => p.SEPARATE_TYPE_ENUM == PaymentType.Card);

				// For prepayments AcquiringReturn is recomputed here, overriding what the caller
				// set: true when the prepayment was by card or mixed with a card part, and an
				// acquiring option is enabled or the base cheque was paid by online internet
				// acquiring.
				AcquiringReturn = (isCardPrepayment || isMixPrepayment)
					&& (AppConfigurator.EnableAcquiringSber ||
					    AppConfigurator.EnableAcquiringMKB ||
					    AppConfigurator.EnableAcquiringIngenico ||
					    _baseCheque.IS_ONLINE_INTERNET_AQUIRING);

				_baseChequePrepayment.CalculateFields();
			}

			// The refund starts empty in Edit state, linked to the base cheque and carrying its
			// SNO and sale date; its lines and payments are filled at print time.
			_returnCheque = new CHEQUE();
			_returnCheque.CHEQUE_TYPE_ENUM = ChequeType.Refund;
			_returnCheque.DOCUMENT_STATE_ENUM = DocumentState.Edit;
			_returnCheque.ID_DOCUMENT_BASE_GLOBAL = _baseCheque.ID_CHEQUE_GLOBAL;
			_returnCheque.ID_TABLE_DATA_DOCUMENT_BASE = 7;
			_returnCheque.ID_CHEQUE_GLOBAL = Guid.NewGuid();
			_returnCheque.MNEMOCODE = null;
			_returnCheque.SNO = _baseCheque.SNO;
			_returnCheque.CalculateFields(); // иначе касса не знает чек возврата или прихода.
			_returnCheque.DATE_OF_SALE_CHEQUE = _baseCheque.DATE_CHEQUE;
			_returnCheque.ChequeBase = _baseCheque;

			// Разметим интернет-заказы в целом
			_baseCheque.MarkItemsAsInternetOrder();
			if (_baseCheque.IsInternetOrder)
			{
				_returnCheque.CHEQUE_ITEMS.ForEach(item => { item.IsInternetOrder = true; });
			}

			// Далее необходимо вычислить фактически проданное, которое будет уменьшаемым для возврата
			_saleItems = (_baseChequeIsPrepayment && AppConfigurator.IsGardeliaLic && (_baseCheque.ID_CHEQUE_GLOBAL != _baseChequePrepayment.ID_CHEQUE_GLOBAL))
				? GetSaleItems(
					_baseChequePrepayment.CHEQUE_ITEMS,
					refundChequeList.SelectMany(c => c.CHEQUE_ITEMS)
					).ToList()
				: GetSaleItems(
					_baseCheque.CHEQUE_ITEMS,
					refundChequeList.SelectMany(c => c.CHEQUE_ITEMS)
					).ToList();

			// Если чек с предоплатой, то позиция должна быть одна
			if(_baseChequeIsPrepayment && (!AppConfigurator.IsGardeliaLic))
			{
				// Подменим наименование позиции в нашем чеке
				string internetOrderComment = PREPAYMENT_BL.GetInternetOrderComment(_baseCheque.ID_CHEQUE_GLOBAL);
				// A non-Gardelia prepayment cheque is expected to have one line, which takes the
				// internet order comment as its name.
				_saleItems[0].GOODS_NAME = internetOrderComment;
			}

			// The refund list starts empty unless ForceFullRefund fills it below. _saleItems,
			// built just above, comes from the prepayment cheque's lines in the IsGardeliaLic
			// prepayment case and from the base cheque's lines otherwise, less earlier refunds in
			// both cases.
			_returnItems = new List<CHEQUE_ITEM>();

			// Определяем список позиций, доступных для возврата
			if(ForceFullRefund)
			{
				// Если чек полностью состоит из маркированного делённого товара, возврат невозможен

				if (_saleItems.All(x => x.IS_KIZ))
				{
					// If every line is marked and every one was sold in parts, nothing can be
					// refunded and the form closes.
					if (_saleItems.All(x => x.IsRatioDisassemled))
					{
						UtilsArm.ShowMessageErrorOK("Невозможно произвести возврат по чеку, чек полностью состоит из маркированного делённого товара.");
						Close();
						return;
					}
				}

				// Добавляем в список позиции, которые не являются идентифицированными КИЗом
				var removed = new List<CHEQUE_ITEM>();
				// All unmarked lines move to the refund at once; marked ones stay and must be
				// scanned. With nothing left both grids are disabled, so lines cannot be moved
				// back.
				foreach(var item in _saleItems.Where(x=>!x.IS_KIZ))
				{
					_returnItems.Add(item);
					removed.Add(item);
				}
				// Перемещаем их из списка проданных позиций
				foreach(var item in removed)
				{
					_saleItems.Remove(item);
				}

				// Необходимо запросить идентификаторы КИЗ у оставшейся части Возвращаемого товара
				if (_saleItems.Count == 0)
				{
					grdMaster.Enabled = false;
					grdDetail.Enabled = false;
				}
				else
				{
					UtilsArm.ShowMessageExclamationOK("Необходимо просканировать КИЗы возвращаемого товара",  "Ошибка");
				}
			}

			if(_baseCheque.HasPrepaymentItems() && _baseCheque.SumUsedAsPrepayment > 0)
			{
				// With prepayment items partly used, the first sale line is priced at what
				// remains. Example: SUMM 1000 with 400 used as prepayment sets sum, price and
				// price with VAT to 600.
				var summ = _baseCheque.SUMM - _baseCheque.SumUsedAsPrepayment;
				var firstOrDefault = _saleItems.FirstOrDefault();
				if(firstOrDefault != null)
				{
					var saleItem = firstOrDefault;
					saleItem.SUMM = summ; // Сумма
					saleItem.PRICE = summ; // Цена
					saleItem.LOT_PRICE_VAT = summ; // Цена + НДС
				}
			}

			// Binding the live lists means later moves only need a CurrencyManager refresh.
			grdMaster.DataSource = _saleItems;
			grdDetail.DataSource = _returnItems;
			Object2Control();
		}

		/// <summary>
		/// Вычисляем кол-во при возврате в случае если единица измерения - шт
		/// </summary>
		private decimal GetQuantity(CHEQUE_ITEM sourceItem)
		{
			decimal quantity = 0;

			// One unit or a weighed line moves whole without a prompt; otherwise the cashier
			// enters an amount up to the current quantity. Cancel returns 0, which MoveItem treats
			// as no move.
			if(sourceItem.QUANTITY == 1 || sourceItem.IS_WEIGHT)
			{
				quantity = sourceItem.QUANTITY;
			}
			else
			{
				using(FrmReturnQuantity numpad = new FrmReturnQuantity())
				{
					numpad.Quantity = sourceItem.QUANTITY;
					numpad.MaxQuantity = sourceItem.QUANTITY;
					if(numpad.ShowDialog() != DialogResult.OK)
					{
						return 0;
					}
					quantity = numpad.Quantity;
				}
			}

			return quantity;
		}

		private CHEQUE_ITEM FindOrCreateItem(List<CHEQUE_ITEM> sourceList, Guid idLotGlobal)
		{
			CHEQUE_ITEM baseItem = null;
			if (AppConfigurator.IsGardeliaLic && _baseChequeIsPrepayment && (_baseCheque.ID_CHEQUE_GLOBAL != _baseChequePrepayment.ID_CHEQUE_GLOBAL))
			{
				baseItem = _baseChequePrepayment.CHEQUE_ITEMS.FirstOrDefault(ci => ci.ID_LOT_GLOBAL == idLotGlobal);
			}
			else
			{
				baseItem = _baseCheque.CHEQUE_ITEMS.FirstOrDefault(ci => ci.ID_LOT_GLOBAL == idLotGlobal);
			}

			// baseItem is looked up by lot in the base cheque, or in the prepayment cheque for the
			// Gardelia prepayment case. The lot must exist there, because its fields are
			// dereferenced next.
			CHEQUE_ITEM item = sourceList.FirstOrDefault(i => i.ID_LOT_GLOBAL == baseItem.ID_LOT_GLOBAL);
			// A missing row is created as a zeroed clone of the base line with no codes, so the
			// split in the move methods fills its sum and discounts.
			if(item == null)
			{
				item = (CHEQUE_ITEM) baseItem.Clone();
				item.Discount2MakeItemList.ForEach(d => d.AMOUNT = 0);
				item.SUMM = 0;
				item.QUANTITY = 0;
				item.Kiz.Clear();
				sourceList.Add(item);
			}

			return item;
		}

		/// <summary>
		/// Перемещение позиции по КИЗу.
		/// </summary>
		/// <param name="saleItemList">Список позиций продажи.</param>
		/// <param name="refundItemList">Список позиций возврата.</param>
		/// <param name="idLotGlobal">Идентификатор партии.</param>
		/// <param name="gtinSgtin">GTIN_SGTIN</param>
		/// <param name="isReverseDirection">В обратную сторону.</param>
		private void MoveItemByKiz(List<CHEQUE_ITEM> saleItemList, List<CHEQUE_ITEM> refundItemList, Guid idLotGlobal, string gtinSgtin, bool isReverseDirection)
		{
			// Moves exactly one unit, identified by a scanned code, between the lists.
			List<CHEQUE_ITEM> sourceItemList = isReverseDirection ? refundItemList : saleItemList;

			// A lot may have several rows: the row that holds the scanned code is moved from.
			CHEQUE_ITEM saleItem = saleItemList.FirstOrDefault(i => i.ID_LOT_GLOBAL == idLotGlobal && i.Kiz.Any(k => k.GTIN_SGTIN == gtinSgtin)) ?? FindOrCreateItem(saleItemList, idLotGlobal);
			// Rows holding the code are preferred in both lists, falling back to the first row of
			// the lot or a new zeroed one.
			CHEQUE_ITEM refundItem = refundItemList.FirstOrDefault(i => i.ID_LOT_GLOBAL == idLotGlobal && i.Kiz.Any(k => k.GTIN_SGTIN == gtinSgtin)) ?? FindOrCreateItem(refundItemList, idLotGlobal);
			
			CHEQUE_ITEM sourceItem = isReverseDirection ? refundItem : saleItem;
			CHEQUE_ITEM destinationItem = isReverseDirection ? saleItem : refundItem;
			int quantity = 1;
			
			// Totals over both rows are taken before the move so the split below keeps them.
			var totalSum = sourceItem.SUMM + destinationItem.SUMM;
			var totalQuantity = sourceItem.QUANTITY + destinationItem.QUANTITY;

			destinationItem.QUANTITY += quantity;
			sourceItem.QUANTITY -= quantity;

			var moveKizItem = sourceItem.Kiz.FirstOrDefault(x => x.GTIN_SGTIN == gtinSgtin);
			if(moveKizItem == null)
				return;

			sourceItem.Kiz.Remove(moveKizItem);
			destinationItem.Kiz.Add(moveKizItem);

			// The moved code is checked with the destination's new quantity as a return operation.
			ChequeManager.CheckKizMark(moveKizItem.BARCODE, moveKizItem.NUMERATOR, moveKizItem.DENOMINATOR, destinationItem.QUANTITY, KMProcessType.Return);

			// The refund row gets CalculateCeilingSum of its share and the sale row the rest, so
			// the two sums add up to the earlier total. Example: 100 over 3 units, moving one;
			// whatever the refund row gets, the sale row keeps 100 minus it.
			refundItem.SUMM = ChequeManager.CalculateCeilingSum(refundItem.QUANTITY, totalQuantity, totalSum);
			saleItem.SUMM = totalSum - refundItem.SUMM;

			// Each sale discount is paired with the same discount on the refund row and split the
			// same way with CalculateFloorSum, keeping the pair's total.
			foreach (DISCOUNT2_MAKE_ITEM discountItem in saleItem.Discount2MakeItemList.OrderBy(d => d.AMOUNT))
			{
				DISCOUNT2_MAKE_ITEM insideDiscountItem = FindSameDiscount(refundItem.Discount2MakeItemList, discountItem);
				decimal itemTotalSum = (discountItem.AMOUNT + insideDiscountItem.AMOUNT);
				insideDiscountItem.AMOUNT = ChequeManager.CalculateFloorSum(refundItem.QUANTITY, totalQuantity, itemTotalSum);
				discountItem.AMOUNT = itemTotalSum - insideDiscountItem.AMOUNT;
			}

			destinationItem.CalculateFields();
			sourceItem.CalculateFields();

			// An emptied source row is removed from its list.
			if(sourceItem.QUANTITY == 0)
				sourceItemList.Remove(sourceItem);
		}

		/// <summary>
		/// Перемещение позиции между списками продажи и возврата.
		/// </summary>
		/// <param name="saleItemList">Список позиций продажи.</param>
		/// <param name="refundItemList">Список позиций возврата.</param>
		/// <param name="idLotGlobal">Идентификатор партии.</param>
		/// <param name="isReverseDirection">В обратную сторону.</param>
		private void MoveItem(List<CHEQUE_ITEM> saleItemList, List<CHEQUE_ITEM> refundItemList, Guid idLotGlobal, bool isReverseDirection = false)
		{
			// Moves a cashier-chosen quantity of one lot between the lists; the direction decides
			// which row gives and which takes.
			List<CHEQUE_ITEM> sourceItemList = isReverseDirection ? refundItemList : saleItemList;

			CHEQUE_ITEM saleItem = FindOrCreateItem(saleItemList, idLotGlobal);
			CHEQUE_ITEM refundItem = FindOrCreateItem(refundItemList, idLotGlobal);


			CHEQUE_ITEM sourceItem = isReverseDirection ? refundItem : saleItem;
			CHEQUE_ITEM destinationItem = isReverseDirection ? saleItem : refundItem;

			//Если был частичный прием платы, то возвращаем остаток (фиксируется меньшая сумма платежа)
			if (_baseCheque.HasPrepaymentItems() && _baseCheque.SumUsedAsPrepayment > 0)
			{
					// With prepayment items partly used, the destination is priced at the
					// remaining sum before totals are taken, so that amount enters the split.
					var summ = _baseCheque.SUMM - _baseCheque.SumUsedAsPrepayment;
					destinationItem.SUMM = summ;
					destinationItem.PRICE = summ;
					destinationItem.LOT_PRICE_VAT = summ;
			}

			var quantity = this.GetQuantity(sourceItem);
			// A cancelled or zero quantity leaves the rows' values unchanged.
			if(quantity == 0) return;

			var totalSum = sourceItem.SUMM + destinationItem.SUMM;
			var totalQuantity = sourceItem.QUANTITY + destinationItem.QUANTITY;

			destinationItem.QUANTITY += quantity;
			sourceItem.QUANTITY -= quantity;

			// Same split as in MoveItemByKiz. Example: a sale row of 4 units for 400 and an empty
			// refund row, moving 1: totals are 400 and 4, the refund row gets its
			// CalculateCeilingSum share of 400 and the sale row the rest.
			refundItem.SUMM = ChequeManager.CalculateCeilingSum(refundItem.QUANTITY, totalQuantity, totalSum);
			saleItem.SUMM = totalSum - refundItem.SUMM;

			foreach (var discountItem in saleItem.Discount2MakeItemList.OrderBy(d => d.AMOUNT))
			{
				var insideDiscountItem = FindSameDiscount(refundItem.Discount2MakeItemList, discountItem);
				var itemTotalSum = (discountItem.AMOUNT + insideDiscountItem.AMOUNT);
				insideDiscountItem.AMOUNT = ChequeManager.CalculateFloorSum(refundItem.QUANTITY, totalQuantity, itemTotalSum);
				discountItem.AMOUNT = itemTotalSum - insideDiscountItem.AMOUNT;
			}

			// Пересчитываем суммы
			destinationItem.CalculateFields();
			sourceItem.CalculateFields();

			if(sourceItem.QUANTITY == 0)
				sourceItemList.Remove(sourceItem);
		}

		private void MoveItemToRefund(Guid idLotGlobal)
		{
			MoveItem(_saleItems, _returnItems, idLotGlobal);
		}

		private DISCOUNT2_MAKE_ITEM FindSameDiscount(IEnumerable<DISCOUNT2_MAKE_ITEM> haystack, DISCOUNT2_MAKE_ITEM needle)
		{
			// Discounts match on program, card, type and card type; null when none does.
			return haystack.FirstOrDefault(d => d.ID_DISCOUNT2_PROGRAM_GLOBAL == needle.ID_DISCOUNT2_PROGRAM_GLOBAL
			                                    && d.ID_DISCOUNT2_CARD_GLOBAL == needle.ID_DISCOUNT2_CARD_GLOBAL
			                                    && d.TYPE == needle.TYPE
			                                    && d.ID_DISCOUNT2_CARD_TYPE_GLOBAL == needle.ID_DISCOUNT2_CARD_TYPE_GLOBAL);
		}

		private void MoveItemFromRefund(Guid idLotGlobal)
		{
			MoveItem(_saleItems, _returnItems, idLotGlobal, true);
		}

		private void Object2Control()
		{
			decimal totalQuantity = 0;
			decimal totalSumm = 0;

			// Totals shown under the grids. A line's prepaid part is not counted: SUMM 500 with
			// PREPAYMENTDEST.Summ 200 adds 300.
			foreach (var item in _returnItems)
			{
				totalQuantity += item.QUANTITY;
				totalSumm += item.SUMM - (item.PREPAYMENTDEST == null ? 0 : item.PREPAYMENTDEST.Summ);
			}

			lblSumValue.Text = totalSumm.ToString("#0.00");
			lblUnitCountValue.Text = totalQuantity.ToString("#0.000");

			// With prepayment items the unit count labels are hidden, and nothing here shows them
			// again.
			if(_baseCheque.HasPrepaymentItems())
			{
				lblUnitCountValue.Hide();
				lblUnitCount.Hide();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Обработчик закрытия формы
		/// </summary>
		private void FrmReturnCheque_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Raises the end event when the form closes with lines still chosen, for example after
			// Escape; after a successful print the list is empty and the event was already raised.
			if((_returnItems != null) && (_returnItems.Count > 0) && (_returnCheque != null))
			{
				// Если в чеке возврата остались позиции, сообщаем о завершении операции возврата
				BusinessLogicEvents.Instance.OnRedemptionChequeEnd(this, new RedemptionCheckEndEvent(_returnCheque));
			}
		}

		/// <summary>
		/// Перевод заказа в состояние "Выполнен"
		/// </summary>
		/// <param name="aCheque">Чек</param>
		private void InternetOrder_SetDocState_DONE(CHEQUE aCheque)
		{
			// Works only online; offline nothing happens.
			if(!DBUtils.IsOffline)
			{
				CHEQUE_BL.InternetOrder_SetDocState_DONE(aCheque, ServerType.RemoteASA);
			}
		}

		/// <summary>
		/// Сформировать комментарий при возврате заказа из интернет-магазина
		/// </summary>
		/// <returns>True, если выполнено успешно</returns>
		private bool CreateCommentForEshopOrder()
		{
			using (FrmCreateCommentForEshopChequeReturn frm = new FrmCreateCommentForEshopChequeReturn())
			{
				// Only OK creates the shop return record with the comment and the return cheque;
				// any other result makes PrintCheque stop before printing.
				frm.ShowDialog();

				if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
				{
					new CHEQUE_BL().CreateEshopReturn(_baseCheque.ID_DOCUMENT_BASE_GLOBAL, frm.Comment, _returnCheque);
					return true;
				}

				return false;
			}
		}

		private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Caps Lock handling for typed input is left to the scanner helper.
			KeyboardScannerProcessor.SupressCapsLock(e);
		}

		private void txtSearch_DataReceived(ralraRex.CommonEx.Controls.ScannerDataReceivedEventArgs e)
		{
			// A scan is written into the search box and processed the same way Enter processes
			// typed text.
			txtSearch.Text = e.BarCode;
			ProcessReturnMovement();
		}
	}
}
