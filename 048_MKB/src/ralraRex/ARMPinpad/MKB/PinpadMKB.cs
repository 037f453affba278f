/*
 * Runs card payments, refunds, rollbacks, reports and day closing on a payment terminal through
 * DualConnector's DCLink. Each operation fills an ISAPacket query, opens a DCLink, calls
 * InitResources, then sends the query through Exchange, which runs ExchangeData on the wait form's
 * background worker and hands back any exception through an out parameter for the caller to
 * rethrow. The terminal returns its receipt as one string; rows that start with fixed marker
 * prefixes are either dropped or used to cut the text into separate slips. A failed initialization
 * or exchange makes the code call Abort for the cheque involved. Abort itself always works with a
 * null cheque, so a failure inside a rollback does not start another one. The static transaction
 * counter goes into every charge, refund and rollback query and moves on only after a charge or
 * refund succeeds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DualConnector;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMUtils;
using ralraRex.MetaData;
using ralraRex.Pinpad;

namespace ralraRex.ARMPinpad.MKB
{
    /// <summary>
    /// Обеспечивает обработку операций оплаты кредитных карт
    /// </summary>
    public class PinpadMKB : IPinpad
    {
        #region Private Constants

        /// <summary>
        /// Terminal timestamp format: fourteen digits (year, month, day, hour, minute, second) with
        /// no separators, filled from the local clock when each query is built.
        /// </summary>
        private const string PinPadDateTimeFormat = "yyyyMMddHHmmss";

        /// <summary>
        /// ShowMessage uses this delegate to call itself again on the UI thread when it is reached
        /// from the worker thread.
        /// </summary>
        private delegate void ShowMessageDelegate(String message);

        /// <summary>
        /// UserCommand values go into CommandMode2 and are sent only with Operation.RunUserCommand;
        /// Operation values go into OperationCode. None is the "no command" marker, and Service
        /// skips CommandMode2 when it is selected.
        /// </summary>
        public enum UserCommand
        {
            /// <summary>
            /// нет
            /// </summary>
            None = 0,
            /// <summary>
            /// короткий отчет
            /// </summary>
            ShortReport = 20,
            /// <summary>
            /// полный отчет
            /// </summary>
            FullReport = 21,
            
            /// <summary>
            /// копия чека
            /// </summary>
            ChequeCopy = 22
        }
        /// <summary>
        /// Операции (видов вызова)
        /// </summary>
        public enum Operation
        {
            /// <summary>
            /// Авторизация
            /// </summary>
            Charge = 1,
            /// <summary>
            /// Отмена (сторнирование)
            /// </summary>
            Cancel = 4,
            /// <summary>
            /// Возврат
            /// </summary>
            Refund = 29,
            /// <summary>
            /// Откат
            /// </summary>
            Abort = 53,
            /// <summary>
            /// Подведение итогов за день
            /// </summary>
            CheckSummary = 59,
            /// <summary>
            /// Проверка связи
            /// </summary>
            CheckConnection = 26,
            /// <summary>
            /// Сервисные операции
            /// </summary>
            RunUserCommand = 63
        }


        #endregion
        /// <summary>
        /// Static, so every PinpadMKB instance in the process shares one counter, which starts at
        /// 0. It is read into TerminalTrxID and incremented only after a successful Charge or
        /// Refund; Abort sends the current value without changing it.
        /// </summary>
        private static Int32 _transactionNumber;
        /// <summary>
        /// Reads the terminal id from configuration on every access rather than caching it, so each
        /// query reads the current setting.
        /// </summary>
        private string _terminalId
        {
            get
            {
                string id = AppConfigManager.PinpadMKB;
                // An empty or missing id throws NotCriticalCardException at the moment the query's
                // TerminalID is set, which can be before InitResources or any exchange.
                if (string.IsNullOrEmpty(id))
                {
                    throw new NotCriticalCardException(Resource.InvalidTerminalId);
                }

                return id;
            }
        }

        #region Private Methods

        /// <summary>
        /// Wraps ExchangeData so that the call runs off the UI thread while a modal wait form is
        /// shown. It never throws the exchange's error itself: the error comes back in exception,
        /// and response may be null when exception is set, so every caller must check exception
        /// first.
        /// </summary>
        private ISAPacket Exchange(DCLink dclink, ISAPacket query, Guid? chequeId, bool deleteOnError, out System.Exception exception)
        {
            exception = null;
            // Captured by the DoWork lambda; the out parameter cannot be used inside a lambda, so
            // the error is copied to it after the dialog returns.
            Exception _ex = null;
            ISAPacket response = null;

            // выводим окно (диалоговое) с сообщ. о подкл. к терм.
            using (FrmWaiting _waitingForm = new FrmWaiting())
            {
                // асинх. выполняем запрос
                _waitingForm.BkWorker.DoWork += (param0, param1) =>
                {
                    try
                    {
                        #region Async action

                        // ExchangeData returns null only after a nonzero DCLink result other than
                        // 13, once it has already tried a rollback.
                        response = ExchangeData(dclink, query, chequeId, deleteOnError);

                        if (response == null)
                        {
                            // This message box is shown from the worker thread, not through
                            // ShowMessage.
                            System.Windows.Forms.MessageBox.Show(PinpadSysMessageUtils.GetMessageServiceNotResponding());
                            _ex = new NotCriticalCardException(PinpadSysMessageUtils.GetMessageServiceNotResponding());
                            return;
                        }

                        #endregion
                    }
                    catch (System.Exception e)
                    {
                        // Any exception from the worker, including the NotCriticalCardException
                        // for missing connection, is kept here instead of being lost on the worker
                        // thread.
                        _ex = e;
                    }
                };

                // закрываем окно когда запрос обработался
                _waitingForm.ShowDialog();
            }

            // ShowDialog blocks until the form closes, so _ex has its final value by now.
            exception = _ex;

            // возвращаем результат запроса
            return response;
        }

        /// <summary>
        /// Sends a rollback (Operation.Abort) for the current transaction number and returns the
        /// receipt with all marker rows removed. amount and pars are optional; without pars, no
        /// reference number or authorization code is sent.
        /// </summary>
        private string Abort(System.Guid? chequeId, bool delete, uint amount = 0u, ACQUIRING_PARAMS pars = null)
        {
            // A null cheque means there is nothing to roll back. This early return also stops
            // recursion, because ExchangeData and InitResources call Abort with the cheque they
            // were given, and Abort passes null to both.
            if (chequeId == null)
            {
                return string.Empty;
            }

            ARMLogger.Trace("Вызван метод отката транзакции эквайринга");

            using (var dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();
                query.Amount = amount.ToString();
                query.CurrencyCode = "643"; // "RUR"
                query.OperationCode = (int)Operation.Abort;
                query.CardEntryMode = 3; // по стандарту ISO
                query.TerminalDateTime = System.DateTime.Now.ToString(PinpadMKB.PinPadDateTimeFormat);
                query.TerminalTrxID = _transactionNumber;
                // set params for refund
                if (pars != null)
                {
                    query.ReferenceNumber = pars.REF_NUMBER;
                    query.AuthorizationCode = pars.AUTHCODE;
                }
                query.TerminalID = _terminalId;

                // The result of initialization is not checked here. If it fails, InitResources
                // calls Abort(null), which returns at once, and the exchange below is still
                // attempted.
                InitResources(dclink, null);

                System.Exception _ex;
                // Passes null as the cheque, so a failed rollback exchange does not trigger
                // another rollback through ExchangeData.
                var response = Exchange(dclink, query, null, delete, out _ex);

                if (_ex != null)
                {
                    throw _ex;
                }

                var strReceipt = response.ReceiptData;

                var receipt = string.Empty;

                if (string.IsNullOrEmpty(strReceipt))
                {
                    ARMLogger.Trace("Метод MKB.Abort отработал, но вернул пустой слип чек");
                }
                else
                {
                    // Rows are kept in order, and each kept row gets a trailing '\n'. Example:
                    // "0xDF^^h\nA\n~0xDA^^s\nB" gives "A\nB\n".
                    foreach (var row in strReceipt.Split('\n'))
                    {
                        if (!row.StartsWith(@"0xDF^^") && !row.StartsWith(@"~0xDA^^") && !row.StartsWith(@"~0xDB^^"))
                        {
                            receipt += row + '\n';
                        }
                    }
                }

                return receipt;
            }
        }

        /// <summary>
        /// A rollback requested from outside passes delete = true, which is handed on to the
        /// exchange as deleteOnError = true.
        /// </summary>
        string IPinpad.Abort(System.Guid chequeId, uint amount, ACQUIRING_PARAMS pars)
        {
            // The Guid converts to a non-null Guid?, so the null early return in Abort never
            // applies to this path.
            return this.Abort(chequeId, true, amount, pars);
        }

        #endregion

        #region IPinpad implementation

        /// <summary>
        /// Asks the terminal for a full report as a user command and returns ReceiptData exactly as
        /// received, without the marker filtering done by CloseDay and Abort.
        /// </summary>
        string IPinpad.FullReport()
        {
            ARMLogger.Trace("Вызван метод MKB.FullReport");

            string strReceipt;

            using (DCLink dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();
                query.TerminalID = _terminalId;
                query.OperationCode = (int) Operation.RunUserCommand;
                query.CommandMode2 = (int) UserCommand.FullReport;

                // The cheque is null, so a failed initialization rolls nothing back; it only turns
                // into an exception.
                if (!InitResources(dclink, null))
                {
                    ARMLogger.Trace("Произошла ошибка инициализации эквайринга от МКБ");                    
                    throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageInitializationError());
                }

                System.Exception _ex;
                // отрпавляем запрос
                ISAPacket response = Exchange(dclink, query, null, false, out _ex);
                
                if (_ex != null)
                {
                    throw _ex;
                }

                strReceipt = response.ReceiptData;
            }

            return strReceipt;
        }

        /// <summary>
        /// Same sequence as FullReport; only CommandMode2 differs (ShortReport, 20).
        /// </summary>
        string IPinpad.ShortReport()
        {
            ARMLogger.Trace("Вызван метод MKB.ShortReport");

            string strReceipt;

            using (DCLink dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();
                query.TerminalID = _terminalId;
                query.OperationCode = (int)Operation.RunUserCommand;
                query.CommandMode2 = (int)UserCommand.ShortReport;

                if (!InitResources(dclink, null))
                {
                    ARMLogger.Trace("Произошла ошибка инициализации эквайринга от МКБ");                    
                    throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageInitializationError());
                }

                System.Exception _ex;
                // отрпавляем запрос
                ISAPacket response = Exchange(dclink, query, null, false, out _ex);

                if (_ex != null)
                {
                    throw _ex;
                }

                strReceipt = response.ReceiptData;
            }

            return strReceipt;
        }

        /// <summary>
        /// Closes the terminal's day (Operation.CheckSummary) and returns the receipt with marker
        /// rows removed, in the same way as Abort.
        /// </summary>
        string IPinpad.CloseDay()
        {
            ARMLogger.Trace("Вызван метод MKB.CloseDay");

            using (DCLink dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();
                query.TerminalID = _terminalId;
                query.OperationCode = (int)Operation.CheckSummary;
                query.TerminalDateTime = System.DateTime.Now.ToString(PinpadMKB.PinPadDateTimeFormat);

                if (!InitResources(dclink, null))
                {
                    ARMLogger.Trace("Произошла ошибка инициализации эквайринга от МКБ");                    
                    throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageInitializationError());
                }

                System.Exception _ex;
                var response = this.Exchange(dclink, query, null, false, out _ex);

                if (_ex != null)
                {
                    throw _ex;
                }

                var strReceipt = response.ReceiptData;

                var receipt = string.Empty;

                if (string.IsNullOrEmpty(strReceipt))
                {
                    ARMLogger.Trace("Метод MKB.CloseDay вернул пустой слип-чек");
                }
                else
                {
                    // A null or empty ReceiptData returns string.Empty after the trace above.
                    foreach (var row in strReceipt.Split('\n'))
                    {
                        if (!row.StartsWith(@"0xDF^^") && !row.StartsWith(@"~0xDA^^") && !row.StartsWith(@"~0xDB^^"))
                        {
                            receipt += row + '\n';
                        }
                    }
                }

                return receipt;
            }
        }

        /// <summary>
        /// Lets the cashier pick a service operation in a dialog, sends it, and returns the receipt
        /// cut into separate slips. Cancelling either dialog returns null rather than an empty
        /// list.
        /// </summary>
        IList<String> IPinpad.Service()
        {
            using (DCLink dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();

                using (AskServiceFrm frm = new AskServiceFrm())
                {
                    if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return null;
                    }

                    // The dialog supplies the operation code directly, so any Operation value it
                    // offers goes to the terminal unchanged.
                    query.OperationCode = (int)frm.SelectedOperation;
                    if (frm.SelectedCommand != UserCommand.None)
                    {
                        query.CommandMode2 = (int)frm.SelectedCommand;
                    }

                    // Only a refund asks for an amount; other operations are sent with no amount
                    // or currency.
                    if (frm.SelectedOperation == Operation.Refund)
                    {
                        using (AskChequeSum sum = new AskChequeSum())
                        {
                            if (sum.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                            {
                                return null;
                            }

                            // Converts to minor units and truncates: 12.345 becomes 1234.5 and
                            // then 1234. The explicit decimal-to-int conversion throws
                            // OverflowException when the value is outside the int range.
                            query.Amount = (((int)(sum.Result * 100)).ToString());
                            query.CurrencyCode = "643";
                        }
                    }
                }

                // The terminal id is read only after both dialogs, so a cancelled dialog never
                // reaches the configuration check.
                query.TerminalID = _terminalId;

                if (!InitResources(dclink, null))
                {
                    ARMLogger.Trace("Произошла ошибка инициализации эквайринга от МКБ");                    
                    throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageInitializationError());
                }
                System.Exception _ex;
                ISAPacket response = Exchange(dclink, query, null, false, out _ex);
                if (_ex != null)
                {
                    throw _ex;
                }

                String strReceipt = response.ReceiptData;

                IList<String> lstReceipt = new List<String>();

                if (string.IsNullOrEmpty(strReceipt))
                {
                    ARMLogger.Trace("Метод MKB.Service вернул пустой слип-чек");
                }
                else
                {
                    StringBuilder cheque = null;
                    String[] mass = strReceipt.Split('\n');
                    // A row starting with "0xDF^^" opens a new slip. A row equal to "~", or the
                    // final row, closes the open slip and adds it; rows in between are appended
                    // with AppendLine. Rows before the first opener are dropped, and the final row
                    // is not itself appended. Example: "0xDF^^a","x","~","0xDF^^b","y","z" gives
                    // two slips, "x" and "y".
                    for (int i = 0; i < mass.Length; i++)
                    {
                        string row = mass[i];
                        if (row.StartsWith(@"0xDF^^"))
                        {
                            cheque = new StringBuilder();
                        }
                        else if ((row == @"~" && cheque != null) || i == mass.Length - 1 && cheque != null)
                        {
                            lstReceipt.Add(cheque.ToString());
                            cheque = null;
                        }
                        else if (cheque != null)
                        {
                            cheque.AppendLine(row);
                        }
                    }
                }

                return lstReceipt;
            }
        }

        /// <summary>
        /// Returns money for an earlier card payment. pars must be non-null, because its
        /// authorization code, reference number and PAN are read without a check. A decline is
        /// returned as a failed transaction; a card mismatch rolls back and throws.
        /// </summary>
        ICardAuthorizeTransaction IPinpad.Refund(decimal amount, ralraRex.ARMCasher.BusinessObjects.CHEQUE refundCheque, ralraRex.ARMCasher.BusinessObjects.CHEQUE baseCheque, ACQUIRING_PARAMS pars)
        {
            ARMLogger.Trace("Вызван метод MKB.Refund; amount = {0}, chequeId = {1}", amount, baseCheque.ID_CHEQUE_GLOBAL);

            using (DCLink dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();

                // Same truncating conversion to minor units as in Service.
                query.Amount = ((int)(amount * 100)).ToString();
                query.CurrencyCode = "643";

                // After the original sale's cash session is closed, the code always uses Refund.
                // In an open session, a full-amount return uses Cancel and a partial return uses
                // Refund. Example: with the session open and SUMM 500, returning 500 sends 4 and
                // returning 200 sends 29.
                if (CHEQUE_BL.IsCashSessionClosed(baseCheque.ID_CASH_SESSION_GLOBAL))
                {
                    // если смена была закрыта, то устанавливаем операцию "возврат"
                    query.OperationCode = (int)Operation.Refund;
                }
                else
                {
                    // иначе, эквайринга считается "Полным возвратом" и устанавливаеться в 4
                    // (если сумма чека указанная к возврату, совпадает с полной суммой чека)
                    if (amount == baseCheque.SUMM)
                    {
                        ARMLogger.Trace("Сумма возврата по эквайрингу МКБ(ВТБ) равна полной сумме чека продажи (Будет выполнена отмена)");
                        query.OperationCode = (int)Operation.Cancel;
                    }
                    else
                    {
                        ARMLogger.Trace("Сумма возврата по эквайрингу МКБ(ВТБ) НЕ равна полной сумме чека продажи (Будет выполнен возврат)");
                        query.OperationCode = (int)Operation.Refund;
                    }
                }

                

                // parameters for refund 
                query.AuthorizationCode = pars.AUTHCODE;
                query.ReferenceNumber = pars.REF_NUMBER;
                query.CardEntryMode = 3; // по стандарту ISO

                query.TerminalDateTime = System.DateTime.Now.ToString(PinpadMKB.PinPadDateTimeFormat);
                query.TerminalTrxID = _transactionNumber;
                query.TerminalID = _terminalId;

                // The base cheque id is passed here, so a failed initialization tries to roll back
                // against that cheque before throwing.
                if (!InitResources(dclink, baseCheque.ID_CHEQUE_GLOBAL))
                {
                    ARMLogger.Trace("Произошла ошибка инициализации эквайринга от МКБ");                    
                    throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageInitializationError());
                }

                System.Exception _ex;
                // The cheque passed to Exchange is null, so a failed exchange here does not
                // attempt a rollback.
                var response = this.Exchange(dclink, query, null, false, out _ex);

                if (_ex != null)
                {
                    throw _ex;
                }

                var strReceipt = response.ReceiptData;

                // Any status other than 1 is treated as a decline. No counter increment and no
                // slips are produced for it.
                if (response.Status != 1)
                {

                    ARMLogger.Trace("INPAS отклонил транзакцию. Текст сообщения: " + response.TextResponse);

                    if (!string.IsNullOrEmpty(strReceipt))
                    {
                        ARMLogger.Trace(strReceipt);
                    }

                    return new MKBCardAuthorizeTransaction(true, response.TextResponse);
                }
                else
                {
                    ARMLogger.Trace("Эквайринг МКБ вернул {0}", response.AuthorizationCode == null ? "пустой код авторизации транзакции" : string.Format("код авторизации транзакции: {0}", response.AuthorizationCode));

                    // The card the terminal read must match the PAN saved with the original
                    // payment. Otherwise the refund just performed is rolled back, without
                    // deleteOnError, and an error is thrown.
                    if (response.PAN != pars.PAN)
                    {
                        ARMLogger.Trace("Номер карты не совпадает с картой, которой была оплачена покупка");

                        this.Abort(baseCheque.ID_CHEQUE_GLOBAL, false);

                        throw new ApplicationException(PinpadSysMessageUtils.GetMessageCardNumberNotMatch());
                    }

                    // The authorization code and reference number come from the query, which means
                    // from pars, not from the response. The amount passed is 0.
                    var sat = new MKBCardAuthorizeTransaction(false, this, query.AuthorizationCode, query.ReferenceNumber, response.PAN, baseCheque.ID_CHEQUE_GLOBAL, response.TextResponse, 0);

                    var receipt = string.Empty;

                    if (string.IsNullOrEmpty(strReceipt))
                    {
                        ARMLogger.Trace("Метод MKB.Refund вернул пустой слип-чек");
                    }
                    else
                    {
                        // "0xDF^^" rows are dropped. A row starting with any of the three other
                        // prefixes closes the current slip and adds it to Slips, even if the slip
                        // is empty. Unlike Charge, text after the last such row is not added.
                        foreach (var row in strReceipt.Split('\n'))
                        {
                            if (!row.StartsWith(@"0xDF^^"))
                            {
                                if (row.StartsWith(@"~0xDA^^") || row.StartsWith(@"~0xDB^^") || row.StartsWith(@"~0x4F"))
                                {
                                    sat.Slips.Add(receipt);
                                    receipt = string.Empty;
                                }
                                else
                                {
                                    receipt += row + '\n';
                                }
                            }
                        }
                    }

                    // Advanced only on success, so the next query carries a new TerminalTrxID.
                    _transactionNumber++;

                    return sat;                                        
                }
            }
        }

        /// <summary>
        /// Authorizes a payment of amount for the cheque. It returns a failed transaction when the
        /// terminal declines; otherwise it returns the authorization data and receipt slips, and
        /// the terminal id is kept for later refunds or rollbacks.
        /// </summary>
        ICardAuthorizeTransaction IPinpad.Charge(decimal amount, Guid chequeId)
        {
            ARMLogger.Trace("Вызван метод MKB.Charge; amount = {0}, chequeId = {1}", amount, chequeId);

            using (DCLink dclink = new DCLink())
            {
                ISAPacket query = new SAPacket();
                query.Amount = ((int)(amount * 100)).ToString();
                query.CurrencyCode = "643";
                query.OperationCode = (int)Operation.Charge;
                query.CardEntryMode = 3; // по стандарту ISO
                query.TerminalDateTime = System.DateTime.Now.ToString(PinpadMKB.PinPadDateTimeFormat);
                query.TerminalTrxID = _transactionNumber;
                query.TerminalID = _terminalId;

                // With a real cheque id, a failed initialization calls Abort for it, which opens
                // its own DCLink, before this method throws.
                if (!InitResources(dclink, chequeId))
                {
                    ARMLogger.Trace("Ошибка инициализации эквайринга МКБ");
                    throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageInitializationError());
                }

                System.Exception _ex;
                ISAPacket response = this.Exchange(dclink, query, null, false, out _ex);

                if (_ex != null)
                {
                    throw _ex;
                }

                ARMLogger.Trace(string.Format("MKB.Exchange успешно отработал. Response.Amount = {0}, Response.PAN = {1}", response.Amount, response.PAN));

                string strReceipt = response.ReceiptData;

                // The link is released before the response is parsed; nothing below uses dclink.
                dclink.Dispose();

                // A status of 1 with a null authorization code still counts as a decline.
                if (response.Status != 1 || response.AuthorizationCode == null)
                {
                    return new MKBCardAuthorizeTransaction(true, response.TextResponse);
                }
                else
                {
                    // The approved amount is stored in minor units. Example: 99.99 gives 9999.
                    var sat = new MKBCardAuthorizeTransaction(false, this, response.AuthorizationCode, response.ReferenceNumber, response.PAN, chequeId, response.TextResponse, (uint)(amount * 100));

                    string receipt = string.Empty;

                    if (string.IsNullOrEmpty(strReceipt))
                    {
                        ARMLogger.Trace("Метод MKB.Charge вернул пустой слип-чек");
                    }
                    else
                    {
                        foreach (string row in strReceipt.Split('\n'))
                        {
                            if (!row.StartsWith(@"0xDF^^"))
                            {
                                // Same slip splitting as in Refund, except that the third
                                // separator must also end with "^^".
                                if (row.StartsWith(@"~0xDA^^") || row.StartsWith(@"~0xDB^^") || row.StartsWith(@"~0x4F^^"))
                                {   
                                    sat.Slips.Add(receipt);
                                    receipt = string.Empty;
                                }
                                else
                                {
                                    receipt += row + '\n';
                                }
                            }
                        }
                    }

                    // Text after the last separator row becomes a final slip, so a receipt without
                    // separators still yields one slip.
                    if (!string.IsNullOrEmpty(receipt))
                    {
                        sat.Slips.Add(receipt);
                    }

                    _transactionNumber++;

                    return sat;                    
                }
            }
        }

        ICardAuthorizeTransaction IPinpad.Charge(decimal amount, CHEQUE cheque)
        {
            // The cast is needed because the Guid overload is an explicit interface implementation
            // and cannot be called through this directly.
            return ((IPinpad)this).Charge(amount, cheque.ID_CHEQUE_GLOBAL);
        }

        /// <summary>
        /// Терминал МКБ подводит итоги дня сам по себе, без привязки к смене кассы.
        /// </summary>
        string IPinpad.CloseDay(Guid idCashSessionGlobal)
        {
            // The session id is ignored; the call goes through the interface cast because
            // CloseDay() is explicitly implemented.
            return ((IPinpad)this).CloseDay();
        }

        #endregion IPinpad implementation

        #region Приватные методы

        /// <summary>
        /// Runs on the wait form's worker thread. It sends the query and returns the response on
        /// success. It throws NotCriticalCardException for result 13, and for any other nonzero
        /// result it returns null after a rollback attempt.
        /// </summary>
        private ISAPacket ExchangeData(DCLink dclink, ISAPacket query, Guid? chequeId, bool deleteOnError)
        {
            ARMLogger.Trace("Вызван метод ExchangeData");
            
            ISAPacket response = new SAPacket();
            // query and response go by ref, so DCLink fills the response object created above.
            int resp = dclink.Exchange(ref query, ref response, 180000);
            if (resp == 13)
            {   // отсутствует подключение к платежному терминалу
                // генерим ошибку с внятным описанием
                dclink.Dispose();
                // Thrown on the worker thread and caught by Exchange, which returns it through its
                // out parameter.
                throw new NotCriticalCardException(PinpadSysMessageUtils.GetMessageNoConnection());
            }
            if (resp != 0)
            {   // ошибка
                System.Windows.Forms.MessageBox.Show(string.Format("Exchange:{0}-{1}", resp, dclink.ErrorDescription));
                // Any other nonzero code rolls back the current transaction, if there is a cheque,
                // and returns null. Exchange then tells the user that the service is not
                // responding and hands an error back to the caller.
                this.Abort(chequeId, deleteOnError);

                return null;
            }
            // Shown for every successful exchange that has response text, approvals and declines
            // alike.
            if (response != null && !String.IsNullOrEmpty(response.TextResponse))
            {
                ShowMessage(response.TextResponse);
            }
            return response;
        }

        /// <summary>
        /// Shows a message from any thread. If the sale cheque form is open and is owned by another
        /// thread, the call is marshalled onto that form's thread through Invoke; otherwise the box
        /// is shown directly with frm as owner.
        /// </summary>
        private void ShowMessage(String message)
        {
            Form frm = Application.OpenForms["FrmSaleCheque"];
            if (frm != null && frm.InvokeRequired)
            {
                // Invoke blocks until the message box on the UI thread is closed, so the worker
                // waits for the cashier.
                frm.Invoke(new ShowMessageDelegate(ShowMessage), message);
            }
            else
            {
                MessageBox.Show(frm, message);
            }
        }

        /// <summary>
        /// Инициализация эквайринга
        /// </summary>
        /// <returns>false - произошла ошибка</returns>
        private bool InitResources(DCLink dclink, Guid? chequeId)
        {
            ARMLogger.Trace("Вызван метод инициализации эквайринга от МКБ");

            // Any nonzero code counts as failure: the code and DCLink's description are shown, the
            // given cheque is rolled back without deleteOnError, and false is returned. A null
            // cheque makes that rollback do nothing.
            int err = dclink.InitResources();
            if (err != 0)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("Init resource:{0}-{1}", err, dclink.ErrorDescription));
                this.Abort(chequeId, false);

                return false;
            }

            return true;
        }

        #endregion Приватные методы
    }
}
