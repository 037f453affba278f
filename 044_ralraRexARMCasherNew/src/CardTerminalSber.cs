/*
 * Drives a bank card pinpad through PinpadWrapper: card reads, purchase and refund authorization,
 * commit or rollback of a card transaction, end-of-day reconciliation and report printing, all
 * tied to cheques. Every terminal operation first calls Init, which loads the pinpad library from
 * the configured path once. Payments and refunds write an ACQUIRING_LOG record before the terminal
 * call and update that same record after it, through one shared ACQUIRING_LOG_BL instance. Answers
 * are checked by CheckAuthorize or the close-day and report checks, which turn result codes into
 * typed exceptions. On success the slip text is split into separate slips and printed as
 * non-fiscal documents, and for payments a callback then adds the card payment to the cheque and
 * prints the fiscal cheque.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMUtils;
using System.IO;
using ralraRex.ARMPinpadWrapper;

using ralraRex.MetaData.Client;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic.Events;
using System.Windows.Forms;
using ralraRex.ARMCasherNew;
using ralraRex.ARMCommon;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasherNew.Properties;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    public partial class CardTerminalSber
    {
        public static bool UseOnlyLikePaymentMeans { get; set; }
        /// <summary>
        /// The numeric values are what SavePreCallLog and the close-day and report log helpers
        /// store in ACQUIRING_LOG.TTYPE, so changing them changes the logged operation type.
        /// </summary>
        public enum Actions { Sale = 1, Return = 3, CloseDay = 4, PrintReport = 5 };

        static bool isFakeCard = false;

        /// <summary>
        /// Called by Init before the library is loaded, so a wrong path surfaces as an
        /// InvalidPathException with a readable message instead of a failure inside the wrapper.
        /// </summary>
        private static void CheckPilotNtExistance()
        {
            if (!File.Exists(AppConfigurator.Pilot_nt_path))
            {
                throw new InvalidPathException("Не удалось найти библиотеку сбербанка для работы с пинпадом. Проверьте настройку ККМ в F3 TAIL: «Полный путь к библиотеке Pilot_nt.dll»");
            }
        }

        private static void ReadCard(ref string Last4Digit, ref string Hash)
        {
            // Init must come before any PinpadWrapper call, because it loads the library when
            // PinpadWrapper.IsInitialized is false.
            Init();
            // Any non-zero return code is treated as failure and becomes a generic exception; the
            // ref arguments are whatever the wrapper left in them.
            if (PinpadWrapper.ReadCardSber(ref Last4Digit, ref Hash) != 0)
            {
                throw new System.Exception("Ошибка");
            }
        }

        /// <summary>
        /// Использование карты Сбербанка для начисления бонусов - Получение карты клиента
        /// </summary>
        public static int ReadSberCardForBonus(ref string Last4Digit, ref string Hash)
        {
            Init();
            // Unlike the private ReadCard, the wrapper's return code is handed back unchanged, so
            // the caller decides what a non-zero code means.
            return PinpadWrapper.ReadCardSber(ref Last4Digit, ref Hash);
        }

        /// <summary>
        /// Откат транзакции оплаты банковской картой.
        /// </summary>
        public static void RollbackTrx(SberCardAuthorizeTransaction transaction)
        {
            // A null transaction is a no-op, so callers may pass the result of a payment that
            // never happened.
            if (transaction == null) return;
            ARMLogger.Trace("Вызов метода RollbackTrx (откат транзакции оплаты картой)");

            // The terminal identifies the transaction to undo by its amount and authorization
            // code; Sum is the value the transaction was built with, which is in hundredths of the
            // currency unit (see Print).
            int ret = PinpadWrapper.RollbackTrx(transaction.Sum, new StringBuilder(transaction.AuthorizationCode));

            // A non-zero code becomes a NotCriticalCardException; nothing is raised through
            // BusinessLogicEvents for a rollback.
            CheckTransactionOperation(ret);
        }


        /// <summary>
        /// Подтверждение транзакции оплаты банковской картой.
        /// </summary>
        public static void CommitTrx(SberCardAuthorizeTransaction transaction)
        {
            if (transaction == null) return;
            ARMLogger.Trace("Вызов метода CommitTrx (подтверждение транзакции оплаты картой)");

            // Same amount and authorization code pair as RollbackTrx, confirming the transaction
            // instead of undoing it.
            int ret = PinpadWrapper.CommitTrx(transaction.Sum, new StringBuilder(transaction.AuthorizationCode));

            CheckTransactionOperation(ret);
            // The acquiring-payment cheque event is raised only after CheckTransactionOperation
            // has passed, so a failed commit never records the payment against the cheque.
            BusinessLogicEvents.Instance.OnChequeTransaction(typeof(CardTerminalSber), new ChequeTransactionEvent(transaction.ChequeId, typeof(CardTerminalSber).Name, ChequeTransactionBl.OperTypeAcquiringPayment));
        }

        /// <summary>
        /// Shared result check for CommitTrx and RollbackTrx: zero is success; any other code is
        /// traced and thrown as NotCriticalCardException.
        /// </summary>
        private static void CheckTransactionOperation(int code)
        {
            string msg = String.Format("Попытка отката или подтверждения транзакции оплаты картой завершилась ошибкой: {0}", code);
            if (code != 0)
            {
                ARMLogger.Trace(msg);
                // Codes 4140 and 4141 get a specific message saying the sum or authorization code
                // does not match the last successful transaction; every other code reports the raw
                // number.
                if (code == 4141 || code == 4140)
                    throw new NotCriticalCardException("Сумма и(или) код авторизации последней успешной транзакции не совпадает с переданными параметрами");
                else
                    throw new NotCriticalCardException(msg);
            }
        }

        /// <summary>
        /// Разблокируем клавиатуру пинпада после считывания карты для начисления бонусов
        /// </summary>
        public static void UnReadSberCardForBonus()
        {
            // Only Init is called here, which is what the summary refers to as unlocking the
            // pinpad after a bonus card read; a missing library is logged rather than thrown, so
            // this call cannot fail for that reason.
            try
            {
                Init();
            }
            catch (InvalidPathException ex)
            {
                ARMLogger.Error(ex.ToString());
            }
        }

        public static void ReadCardFull(ref string cardNo)
        {
            if (isFakeCard)
            {
                cardNo = "4279380000000002";
                return;
            }

            Init();
            if (PinpadWrapper.ReadCardFull(ref cardNo) != 0)
            {
                throw new Exception("Ошибка связи с пинпадом.");
            }
        }

        /// <summary>
        /// Инициализует библотеку для работы с терминалом Сбербанка.
        /// </summary>
        private static void Init()
        {
            // The library is loaded once; later calls skip both the file check and
            // PinpadWrapper.Init while PinpadWrapper.IsInitialized stays true.
            if (!PinpadWrapper.IsInitialized)
            {
                CheckPilotNtExistance();
                PinpadWrapper.Init(AppConfigurator.Pilot_nt_path);
            }
        }

        /// <summary>
        /// Вызов метода ReadCard из шлюза для sberpay
        /// </summary>
        public static int ReadCard(ref string track2)
        {
            ARMLogger.Trace("Чтение банковской карты");
            Init();
            ARMLogger.Trace("Инициализация прошла успешно");

            // The read result goes to a local first and is copied to track2 only after the call,
            // so track2 is overwritten even when res is non-zero.
            string cardInfo = string.Empty;
            int res = PinpadWrapper.ReadCard(ref cardInfo);
            ARMLogger.Trace("Чтение банковской карты завершено: {0}", res);

            track2 = cardInfo;
            return res;
        }


        public static ARM_DISCOUNT2_PROGRAM GetDpBySberSocialCard(ref string track2)
        {
            ARM_DISCOUNT2_PROGRAM dp = null;

            // When AppConfigurator.IsGardeliaLic is set, the pinpad is not touched at all and no
            // discount program is returned.
            if (AppConfigurator.IsGardeliaLic) return dp;

            Init();
            string cardId = string.Empty;
            // The read's return code is not looked at; the card id left by the wrapper is handed
            // to the caller through track2 in every case.
            PinpadWrapper.ReadCard(ref cardId);
            track2 = cardId;
            // The configured mask is a comma-separated list of card number prefixes; empty entries
            // are dropped. Example: mask "4276,5469" and card id "4276..." give
            // currentSberCardMask "4276".
            string[] sberCardMasks = AppConfigurator.DiscountCardMask.Mask.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string currentSberCardMask = sberCardMasks.FirstOrDefault(m => !String.IsNullOrEmpty(m) && cardId.StartsWith(m));
            // A discount program is looked up only when a card id was read and it starts with one
            // of the prefixes; otherwise null is returned.
            if (!String.IsNullOrEmpty(cardId) && currentSberCardMask != null)
            {
                var dpGuids = new List<Guid>();
                dpGuids.Add(AppConfigurator.DiscountCardMask.Guid);
                // The list is filtered again by the same GUID, so the result is the program with
                // that global ID, or null if the list does not contain it.
                dp = new ARM_DISCOUNT2_PROGRAM_BL().List(dpGuids, false).Find(dpItem => dpItem.ID_DISCOUNT2_PROGRAM_GLOBAL.Equals(AppConfigurator.DiscountCardMask.Guid));
            }

            return dp;
        }

        #region Методы для оплаты чека

        /// <summary>
        /// Регистрирует чек в функциональных сущностях.
        /// </summary>
        /// <param name="cheque">Чек.</param>
        private static ICardAuthorizeTransaction Print(CHEQUE cheque, Actions action, StringBuilder track2)
        {
            // Cheque_Payment is the default callback: after the slips are printed it adds the card
            // payment to the cheque and prints the fiscal cheque.
            return Print(cheque, action, track2, Cheque_Payment, null);
        }

        public static ICardAuthorizeTransaction Print(CHEQUE cheque, Action<CHEQUE, Actions, string, decimal, ACQUIRING_PARAMS> afterPrintSlip, StringBuilder track2, ACQUIRING_PARAMS aquaringParams = null)
        {
            // Always performs a Sale; refunds go through RefundMoneyEx.
            return Print(cheque, Actions.Sale, track2, afterPrintSlip, aquaringParams);
        }

        /// <summary>
        /// Проводит по терминалу Сбербанка оплату (или возврат) неоплаченной части чека: журнал
        /// эквайринга до и после вызова, проверка ответа, печать слип-чеков, затем afterPrintSlip
        /// (оплата картой и фискальный чек). В track2 после вызова — номер карты, в aquaringParams
        /// (если передан) — реквизиты операции.
        /// </summary>
        private static ICardAuthorizeTransaction Print(CHEQUE cheque, Actions action, StringBuilder track2,
            Action<CHEQUE, Actions, string, decimal, ACQUIRING_PARAMS> afterPrintSlip, ACQUIRING_PARAMS aquaringParams)
        {
            Init();
            // If the caller passed null, a fresh builder is used locally, and the card number
            // written into it at the end stays invisible to that caller.
            track2 = track2 ?? new StringBuilder(String.Empty);
            // Only the unpaid part is sent to the terminal. Example: SUMM 150.50 with 50.00
            // already paid gives sum 100.50, and request.Summ becomes 10050 (hundredths).
            decimal sum = cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM;

            // The pre-call log record is saved before the terminal is contacted, so a crash or
            // hang during authorization still leaves a trace with STATE 1.
            ACQUIRING_LOG logRecord = SavePreCallLog(action, cheque);
            AuthorizeRequest request = new AuthorizeRequest();
            request.Summ = sum * 100;
            request.TransactionType = action == Actions.Return ? AcquiringTransaction.Return : AcquiringTransaction.Purchase;
            // An RRN is passed to the terminal only when the caller supplied a non-empty one in
            // aquaringParams.
            if (aquaringParams != null && !String.IsNullOrEmpty(aquaringParams.RRN))
                request.RRN = aquaringParams.RRN;
            AuthorizeAnswer answer = PinpadWrapper.CardAuthorize(track2, request, cheque.GiveLife);
            // The post-call log is written before CheckAuthorize, so declined, cancelled and
            // failed answers are recorded too.
            SavePostCallLog(request, logRecord, answer);
            CheckAuthorize(answer);

            // The terminal's CardID is preferred; otherwise the number is cut out of the track2
            // data the wrapper filled in, which keeps at most its first 16 characters.
            string cardNumber = !String.IsNullOrEmpty(answer.CardID) ? answer.CardID : GetCardNumberFromTrack2(track2.ToString());
            // The caller's builder is reused to return the card number instead of the raw track2
            // data.
            track2.Clear().Append(cardNumber);
            List<string> slips = GetSberSlipCheques(answer.Cheque).ToList();
            SberCardAuthorizeTransaction transaction = new SberCardAuthorizeTransaction(cheque.ID_CHEQUE_GLOBAL,
                Convert.ToUInt32(request.Summ), request.TransactionType, answer.AuthCode, answer.RRN, slips);
            // When the caller supplies an ACQUIRING_PARAMS object, it is filled in place, so the
            // caller sees the provider, RRN, authorization code and PAN after the call.
            ACQUIRING_PARAMS acquiringParams = aquaringParams ?? new ACQUIRING_PARAMS();
            acquiringParams.PROVIDER = (int)PinpadType.Sber;
            acquiringParams.RRN = answer.RRN;
            acquiringParams.AUTHCODE = answer.AuthCode;
            acquiringParams.PAN = cardNumber;

            // Slips are printed before afterPrintSlip runs; PrintNonFiscal returns even when the
            // operator gives up printing, so the cheque is still registered in that case.
            foreach (string slip in slips)
                PrintNonFiscal(slip);
            if (afterPrintSlip != null)
                afterPrintSlip(cheque, action, cardNumber, sum, acquiringParams);
            return transaction;
        }

        public static void CheckConnection()
        {
            ARMLogger.Trace("Проверка соединения с интернет");
            // The quick IsOnline flag is tried first; the fuller InternetConnectionExists check
            // runs only when that flag is false.
            if (!ralraRex.Common.Ras.Internet.IsOnline)
                if (!ralraRex.Common.Ras.Internet.InternetConnectionExists())
                {
                    ARMLogger.Trace("Отсутствует соединение с интернет");
                    throw new NotCriticalCardException("Соединение прервано. Проверьте подключение к сети интернет и повторите попытку");
                }
        }


        /// <summary>
        /// Refunds a given sum against baseCheque; returnCheque is not used by the shown code. The
        /// sale's RRN, when saleChequeAquiringParams is supplied, is passed to the terminal.
        /// </summary>
        public static ICardAuthorizeTransaction RefundMoneyEx(decimal sum, CHEQUE baseCheque, CHEQUE returnCheque, ACQUIRING_PARAMS saleChequeAquiringParams, StringBuilder track2 = null)
        {
            ICardAuthorizeTransaction result = null;
            Init();

            track2 = track2 ?? new StringBuilder(String.Empty);
            // The KKM cheque number of the base cheque is logged with an empty cheque GUID.
            ACQUIRING_LOG logRecord = SavePreCallLog(Actions.Return, sum, Convert.ToInt32(baseCheque.KKM_CHEQUE_NUMBER), Guid.Empty);
            AuthorizeRequest request = new AuthorizeRequest();
            request.Summ = sum * 100;
            request.TransactionType = AcquiringTransaction.Return;
            if (saleChequeAquiringParams != null)
            {
                request.RRN = saleChequeAquiringParams.RRN;
            }
            // The third wrapper argument is false here, whereas Print passes cheque.GiveLife.
            AuthorizeAnswer answer = PinpadWrapper.CardAuthorize(track2, request, false);
            // Unlike Print, the post-call log is written only after this check passes, so a
            // declined refund leaves only the pre-call record with STATE 1.
            CheckAuthorize(answer);
            // The refund event is raised against the base cheque and is tagged with the
            // CardTerminal type name rather than CardTerminalSber.
            BusinessLogicEvents.Instance.OnChequeTransaction(typeof(CardTerminal), new ChequeTransactionEvent(baseCheque.ID_CHEQUE_GLOBAL, typeof(CardTerminal).Name, ChequeTransactionBl.OperTypeAcquiringRefund));

            // Slips are split out and stored in the transaction but not printed here; printing
            // them is left to the caller.
            result = new SberCardAuthorizeTransaction(baseCheque.ID_CHEQUE_GLOBAL, Convert.ToUInt32(request.Summ), request.TransactionType, answer.AuthCode, answer.RRN, GetSberSlipCheques(answer.Cheque).ToList());
            SavePostCallLog(request, logRecord, answer);
            return result;
        }

        [Obsolete]
        public static ICardAuthorizeTransaction RefundMoney(decimal sum, CHEQUE baseCheque, StringBuilder track2 = null)
        {
            ICardAuthorizeTransaction result = null;

            Init();

            track2 = track2 ?? new StringBuilder(String.Empty);

            ACQUIRING_LOG logRecord = SavePreCallLog(Actions.Return, sum, Convert.ToInt32(baseCheque.KKM_CHEQUE_NUMBER), Guid.Empty);
            AuthorizeRequest request = new AuthorizeRequest();
            request.Summ = sum * 100;
            request.TransactionType = AcquiringTransaction.Return;
            // The sale's RRN is taken from the first payment whose SEPARATE_TYPE is "TYPE2", and
            // only if it has acquiring parameters with a non-empty RRN; otherwise the refund is
            // sent without one.
            var salePayments = baseCheque.CHEQUE_PAYMENTS.Where(cp => cp.SEPARATE_TYPE == "TYPE2");
            if (salePayments.Count() > 0)
            {
                var salePayment = salePayments.First();
                ARMLogger.Trace(String.Format("Номер карты продажи: {0}", salePayment.CARD_NUMBER));
                if (salePayment.AcquiringParams != null && !string.IsNullOrEmpty(salePayment.AcquiringParams.RRN))
                {
                    request.RRN = salePayment.AcquiringParams.RRN;
                }
            }
            AuthorizeAnswer answer = PinpadWrapper.CardAuthorize(track2, request, false);
            CheckAuthorize(answer);
            BusinessLogicEvents.Instance.OnChequeTransaction(typeof(CardTerminal), new ChequeTransactionEvent(baseCheque.ID_CHEQUE_GLOBAL, typeof(CardTerminal).Name, ChequeTransactionBl.OperTypeAcquiringRefund));

            result = new SberCardAuthorizeTransaction(baseCheque.ID_CHEQUE_GLOBAL, Convert.ToUInt32(request.Summ), request.TransactionType, answer.AuthCode, answer.RRN, GetSberSlipCheques(answer.Cheque).ToList());
            SavePostCallLog(request, logRecord, answer);
            return result;
        }


        /// <summary>
        /// Метод возвращает только номер карты из track2.
        /// </summary>
        /// <param name="track2">Считанные данные с карты.</param>
        /// <returns>Номер карты.</returns>
        public static string GetCardNumberFromTrack2(string track2)
        {
            // Null or empty input returns null rather than an empty string.
            if (string.IsNullOrEmpty(track2)) return null;
            // NUL characters are stripped first, so input consisting only of NULs also yields
            // null.
            string cardNumber = track2.Replace(Convert.ToChar(0).ToString(), "");
            if (!string.IsNullOrEmpty(cardNumber))
            {
                // Only the first 16 characters are kept, e.g. a 37-character track with a
                // separator and expiry after the number gives just the 16-digit part; shorter
                // input is returned whole.
                return cardNumber.Length <= 16 ? cardNumber : cardNumber.Substring(0, 16);
            }
            return null;
        }

        public static bool IsCardEquals(string card1, string card2)
        {
            // An empty or null side counts as a match, so a missing number never blocks the
            // comparison.
            if (string.IsNullOrEmpty(card1) || string.IsNullOrEmpty(card2)) return true;

            int leng1 = card1.Length;
            int leng2 = card2.Length;
            // Only the common prefix length is compared, and '*' on either side matches any
            // character. Example: "4276****1234" and "4276123456781234" match; "12" and "1299"
            // also match.
            int maxLeng = Math.Min(leng1, leng2);

            int i = 0;
            while (i < maxLeng)
            {
                if (card1[i] != '*' && card2[i] != '*' && card1[i] != card2[i]) return false;
                i++;
            }

            return true;
        }

        private static void Cheque_Payment(CHEQUE cheque, Actions action, string cardID, decimal paymentSumm, ACQUIRING_PARAMS acquiringParams)
        {
            // Adds or reuses the card payment first, so the fiscal cheque printed next already
            // contains it.
            GetOrCreateCardPayment(cheque, cardID, paymentSumm, action, acquiringParams);
            List<CHEQUE> cheques = new List<CHEQUE>() { cheque };
            ChequeManager.PrintCheque(cheques, AppConfigurator.KKMSettings.kkmEnable, false, false, false);
        }

        private static void GetOrCreateCardPayment(CHEQUE cheque, string cardNumber, decimal paymentSumm, Actions action, ACQUIRING_PARAMS acruiringParams)
        {
            CHEQUE_PAYMENT cardPayment = null;
            // Only a Return looks for an existing card payment, matched by either
            // SEPARATE_TYPE_ENUM or TYPE_PAYMENT_ENUM; a Sale always adds a new one.
            if (action == Actions.Return)
            {
                cardPayment = cheque.CHEQUE_PAYMENTS.FirstOrDefault(payment => payment.SEPARATE_TYPE_ENUM == PaymentType.Payment_Card || payment.TYPE_PAYMENT_ENUM == PaymentType.Payment_Card);
            }
            // On a Return that already has a card payment, nothing is changed: the new sum, card
            // number and acquiring parameters are not applied.
            if (cardPayment != null) {
                return;
            }
            cardPayment = new CHEQUE_PAYMENT(paymentSumm, PaymentType.Payment_Card, cardNumber, acruiringParams);
            cheque.AddChequePayment(cardPayment);
        }

        private static bool PrintNonFiscal(string slipText, bool printHeader = false)
        {
            // Loops until printing succeeds or the operator declines a retry; declining shows the
            // slip text in a dialog so its content is not lost. The result is always true.
            while (true)
            {
                try
                {
                    ChequeManager.PrintNonFiscalDoc(slipText, printHeader);
                    break;
                }
                catch (Exception e)
                {
                    ARMLogger.Error(e.Message);
                    ARMLogger.Error(e.ToString());
                    if (UtilsArm.ShowMessageExclamationOKCancel(String.Format("Ошибка при печати банковского чека.\r\n{0}\r\nПовторить его печать?", e.Message)) != DialogResult.OK)
                    {
                        ARMLogger.Trace("Не удалось напечатать слип-чек платёжного терминала: " + e.Message);
                        using (FrmText frmText = new FrmText())
                            frmText.ShowDialog("Слип-чеки платёжного терминала", slipText);
                        break;
                    }
                }
            }

            return true;
        }

        public static IEnumerable<string> GetSberSlipCheques(string sberCheque)
        {
            ARMLogger.Trace("Слип, полученный от Сбера:");
            ARMLogger.Trace(sberCheque);

            List<string> result = new List<string>();
            string[] slipCheques = null;
            if (!string.IsNullOrEmpty(sberCheque))
            {
                // The separator is chosen by priority: the character with code 1 if present,
                // otherwise the "~S" or "~s" markers, otherwise '='. Example: "A~SB" gives "A" and
                // "B".
                if (sberCheque.IndexOf(Convert.ToChar(1)) != -1)
                {
                    slipCheques = sberCheque.Split(new char[] { Convert.ToChar(1) }, StringSplitOptions.RemoveEmptyEntries);
                }
                else if (sberCheque.IndexOf("~S") != -1 || sberCheque.IndexOf("~s") != -1)
                {
                    slipCheques = sberCheque.Split(new string[] { ("~S"), ("~s") }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    slipCheques = sberCheque.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                }
                if (slipCheques != null)
                {
                    foreach (string slipCheque in slipCheques)
                    {
                        // Pieces made only of whitespace and control characters are dropped, but
                        // kept pieces are added untrimmed so the slip layout is preserved.
                        if (slipCheque.Trim(new char[] { '\n', '\r', '\b', '\t', ' ' }).Length > 0)
                        {
                            result.Add(slipCheque);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The specific codes are tested before the generic one, so 99, 51 and 55 get their own
        /// exception types; "0" and "00" are success, yet an empty slip still fails.
        /// </summary>
        private static void CheckAuthorize(AuthorizeAnswer answer)
        {
            if (answer.AuthResultCode == "99")
                throw new PaymentCanceledException("Оплата отменена");
            if (answer.AuthResultCode == "51")
                throw new CardLimiteException("Недостаточно средств на карте");
            if (answer.AuthResultCode == "55")
                throw new IncorrectPINException("Покупатель ввел неправильный ПИН код");
            if (answer.AuthResultCode != "0" && answer.AuthResultCode != "00")
                throw new NotCriticalCardException(string.Format("Ошибка {0}", answer.AuthResultCode));
            if (String.IsNullOrEmpty(answer.Cheque))
                throw new Exception("Ошибка. Вернулся пустой слип-чек.");
        }

        private static void SavePostCallLog(AuthorizeRequest request, ACQUIRING_LOG logRecord, AuthorizeAnswer answer)
        {
            // Updates the record created by SavePreCallLog; saving the same object again stores
            // the reply time, card id, transaction type and result code.
            logRecord.REPLY_DATE = DateTime.Now;
            logRecord.CARDID = answer.CardID;
            logRecord.CTYPE = request.TransactionType.ToString();
            logRecord.RCODE = answer.AuthResultCode;
            logRecord.CHEQUE_EXISTS = !String.IsNullOrEmpty(answer.Cheque);
            _acquiringLogBl.Save(logRecord);
        }

        private static ACQUIRING_LOG SavePreCallLog(Actions action, decimal sum, int chequeNumber, Guid idChequeGlobal)
        {
            ACQUIRING_LOG logRecord = new ACQUIRING_LOG(PinpadType.Sber);
            logRecord.QUERY_DATE = DateTime.Now;
            logRecord.STATE = 1;
            // AMOUNT is in hundredths, like the request sum, while CHEQUE_SUM keeps the original
            // value, e.g. 100.50 is stored as 10050 and 100.50.
            logRecord.AMOUNT = sum * 100;
            logRecord.CHEQUE_SUM = sum;
            logRecord.TTYPE = (int)action;
            logRecord.USER_LOGIN = SecurityContextEx.USER_NAME;
            logRecord.KKM_CHEQUE_NUMBER = chequeNumber;
            logRecord.ID_CHEQUE_GLOBAL = idChequeGlobal;
            // The KKM serial number is asked from the driver only when the KKM is enabled;
            // otherwise it is left unset.
            if (AppConfigurator.KKMSettings.kkmEnable)
            {
                logRecord.KKM_SERIAL_NUMBER = ralraRex.KKMWrapper.KkmWrapper.Driver.GetKKMNumber();
            }
            _acquiringLogBl.Save(logRecord);
            return logRecord;
        }

        /// <summary>
        /// Single instance shared by all log helpers in this class; each operation saves its record
        /// twice through it, before and after the terminal call.
        /// </summary>
        private static ACQUIRING_LOG_BL _acquiringLogBl = new ACQUIRING_LOG_BL();


        private static ACQUIRING_LOG SavePreCallLog(Actions action, CHEQUE cheque)
        {
            // Logs the cheque's total SUMM together with its KKM number and global ID.
            return CardTerminalSber.SavePreCallLog(action, cheque.SUMM, Convert.ToInt32(cheque.KKM_CHEQUE_NUMBER), cheque.ID_CHEQUE_GLOBAL);
        }

        private static ICardAuthorizeTransaction Print(CHEQUE cheque, string track2)
        {
            // The card number Print writes back lands in this temporary builder and is not
            // returned to the caller.
            return CardTerminalSber.Print(cheque, Actions.Sale, new StringBuilder(track2));
        }

        public static ICardAuthorizeTransaction Print(CHEQUE cheque)
        {
            // Existing payments are cleared first, so the whole cheque starts with an empty
            // payment list before Print computes the unpaid part.
            cheque.ClearChequePayments();
            return CardTerminalSber.Print(cheque, string.Empty);
        }

        /// <summary>
        /// Проведение сверки итогов (закрытие кассовой смены).
        /// </summary>
        public static void CloseDay()
        {
            ARMLogger.Trace("Вызван метод сверки итогов для терминала Сбербанка");
            Init();

            ACQUIRING_LOG logRecord = LogPrecallCloseDay();
            CloseDayAnswer answer;
            // The answer is logged before the result is examined, so failed reconciliations are
            // recorded as well.
            int result = PinpadWrapper.CloseCashSession(out answer);
            LogPostcallCloseDay(logRecord, answer);

            // A non-zero wrapper result is only shown to the operator and skips the answer checks;
            // a zero result goes through CheckCloseDayState, which throws before anything is
            // printed when the return code or the slip is bad.
            if (result != 0)
            {
                MessageBox.Show("Код закрытия смены эквайринга: " + result);
            }
            else
            {
                CheckCloseDayState(answer);
            }
            // The reconciliation slip is printed with the header flag set, and through the retry
            // loop of PrintNonFiscal.
            PrintNonFiscal(answer.Cheque, true);

            ARMLogger.Trace("Вызов метод сверки итогов для терминала Сбербанка завершён");
        }

        /// <summary>
        /// Печать текущего отчета о выполненных операциях/итогах смены.
        /// </summary>
        public static void PrintReport()
        {
            ARMLogger.Trace("Вызван метод печати текущего отчета для терминала Сбербанка");
            Init();

            ACQUIRING_LOG logRecord = LogPrecallPrintReport();
            PrintReportAnswer answer;
            // Same pattern as CloseDay: log, call, update the log, check, then print the report
            // slip with a header.
            int result = PinpadWrapper.PrintReport(out answer);
            LogPostcallPrintReport(logRecord, answer);

            if (result != 0)
            {
                MessageBox.Show("Код печати текущего отчета эквайринга: " + result);
            }
            else
            {
                CheckPrintReportState(answer);
            }
            PrintNonFiscal(answer.Cheque, true);

            ARMLogger.Trace("Вызов метода печати текущего отчета для терминала Сбербанка завершён");
        }

        private static void CheckCloseDayState(CloseDayAnswer answer)
        {
            // "0" and "00" are both success; any other code throws with the terminal's description
            // included.
            if (answer.ReturnCode != "0" && answer.ReturnCode != "00")
                throw new Exception(string.Format("Ошибка Код:{0}\r\n{1}", answer.ReturnCode, answer.Description));
            if (String.IsNullOrEmpty(answer.Cheque))
                throw new Exception("Ошибка. Вернулся пустой слип-чек.");
        }

        private static void CheckPrintReportState(PrintReportAnswer answer)
        {
            if (answer.ReturnCode != "0" && answer.ReturnCode != "00")
                throw new Exception(string.Format("Ошибка Код:{0}\r\n{1}", answer.ReturnCode, answer.Description));
            if (String.IsNullOrEmpty(answer.Cheque))
                throw new Exception("Ошибка. Пустой слип-чек.");
        }

        private static void LogPostcallCloseDay(ACQUIRING_LOG logRecord, CloseDayAnswer answer)
        {
            logRecord.REPLY_DATE = DateTime.Now;
            logRecord.RCODE = answer.ReturnCode;
            logRecord.CHEQUE_EXISTS = !String.IsNullOrEmpty(answer.Cheque);
            _acquiringLogBl.Save(logRecord);
        }

        private static ACQUIRING_LOG LogPrecallCloseDay()
        {
            ACQUIRING_LOG logRecord = new ACQUIRING_LOG(PinpadType.Sber);
            logRecord.QUERY_DATE = DateTime.Now;
            logRecord.STATE = 1;
            logRecord.TTYPE = (int)Actions.CloseDay;
            logRecord.USER_LOGIN = SecurityContextEx.USER_NAME;
            // Unlike SavePreCallLog, the serial number here comes from settings, with an empty
            // string when none is configured, and the driver is not queried.
            logRecord.KKM_SERIAL_NUMBER = AppConfigurator.KKMSettings.KkmSerialNumber ?? String.Empty;
            _acquiringLogBl.Save(logRecord);
            return logRecord;
        }

        private static ACQUIRING_LOG LogPrecallPrintReport()
        {
            ACQUIRING_LOG logRecord = new ACQUIRING_LOG(PinpadType.Sber);
            logRecord.QUERY_DATE = DateTime.Now;
            logRecord.STATE = 1;
            logRecord.TTYPE = (int)Actions.PrintReport;
            logRecord.USER_LOGIN = SecurityContextEx.USER_NAME;
            logRecord.KKM_SERIAL_NUMBER = AppConfigurator.KKMSettings.KkmSerialNumber ?? String.Empty;
            _acquiringLogBl.Save(logRecord);
            return logRecord;
        }

        private static void LogPostcallPrintReport(ACQUIRING_LOG logRecord, PrintReportAnswer answer)
        {
            logRecord.REPLY_DATE = DateTime.Now;
            logRecord.RCODE = answer.ReturnCode;
            logRecord.CHEQUE_EXISTS = !String.IsNullOrEmpty(answer.Cheque);
            _acquiringLogBl.Save(logRecord);
        }
        #endregion
    }
}
