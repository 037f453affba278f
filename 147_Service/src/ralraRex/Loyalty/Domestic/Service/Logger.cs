/*
 * Thin static wrapper around one named NLog logger. It writes error messages, plain informational
 * messages, and Russian one-line summaries of each API request and response. The Track overloads
 * all follow the same pattern: build the text in a StringBuilder, format amounts with the Decimal
 * extension, append the caller with the User extension, then write the line at Info level.
 */
using System;
using System.Security.Principal;
using System.Text;

namespace ralraRex.Loyalty.Domestic.Service
{
    internal static class Logger
    {
        private static NLog.Logger _logger;

        private static NLog.Logger Log
        {
            get
            {
                // The logger is fetched on first use and cached. NLog returns the logger
                // configured under this name, so repeated fetches resolve to the same logger.
                return _logger ?? (_logger = NLog.LogManager.GetLogger("LoyaltyDomesticServiceLogger"));
            }
        }

        public static void Error(Exception ex)
        {
            // Only the exception message is written, without the stack trace or inner exceptions.
            Log.Error(ex.Message);
        }

        public static void Message(string message)
        {
            Log.Info(message);
        }

        #region Tracking
        public static void Track(ApiCardListRequest request, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Запрос поиска карты");

            // The phone clause appears only when a phone was supplied. Otherwise the line just
            // says that a card search request was made.
            if (!string.IsNullOrEmpty(request.Phone))
            {
                sb.Append(" по телефону ").Append(request.Phone);
            }

            sb.User(user);

            Log.Info(sb.ToString());
        }
        public static void Track(ApiChargeRequest request, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Начисление на карту: ").Append(request.CardNumber);
            // N2 uses the current thread culture. Under ru-RU, which Program sets, 1234.5 becomes
            // "1 234,50": a group separator and a decimal comma.
            sb.Append(", Сумма чека: ").Decimal(request.Cheque.Sum);
            sb.Append(", ID чека: ").Append(request.Cheque.ChequeId);
            sb.User(user);

            Log.Info(sb.ToString());
        }

        public static void Track(ApiChargeResponce responce, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Начислено: ").Decimal(responce.ChargedPoints);
            sb.Append(", Баланс карты: ").Decimal(responce.Balance);
            sb.Append(", Транзакция: ").Append(responce.TransactionId);

            sb.User(user);

            Log.Info(sb.ToString());
        }

        public static void Track(ApiDebetRequest request, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Списание с карты: ").Append(request.CardNumber);
            sb.Append(", Сумма списания: ").Decimal(request.Cheque.DiscountSum);
            sb.Append(", ID чека: ").Append(request.Cheque.ChequeId);

            sb.User(user);

            Log.Info(sb.ToString());
        }

        public static void Track(ApiDebetResponce responce, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Списано с карты: ").Decimal(responce.DebitPoints);
            sb.Append(", Баланс карты: ").Decimal(responce.Balance);
            sb.Append(", Транзакция: ").Append(responce.TransactionId);

            sb.User(user);

            Log.Info(sb.ToString());
        }


        public static void Track(ApiRefundRequest request, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            // CHARGE is labelled as a refund of accrual. Every other operation type is labelled as
            // a refund of a write-off.
            sb.Append("Возврат ").Append(request.OperationType == OperationType.CHARGE ? "начисления" : "списания");
            sb.Append(" по карте: ").Append(request.CardNumber);
            sb.Append(", ID чека: ").Append(request.BaseChequeId);
            sb.Append(", ID чека возврата ").Append(request.ChequeId);
            sb.User(user);

            Log.Info(sb.ToString());
        }

        public static void Track(ApiRefundResponce responce, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            // Only REFUND_CHARGE is reported as points credited. Every other response type is
            // reported as points written off.
            sb.Append(responce.OperationType == OperationType.REFUND_CHARGE ? "Начислено" : "Списано");
            sb.Append(" при возврате: ").Decimal(responce.RefundPoints);
            sb.Append(", Баланс карты: ").Decimal(responce.Balance);
            sb.Append(", Транзакция: ").Append(responce.TransactionId);

            sb.User(user);

            Log.Info(sb.ToString());
        }


        public static void Track(ApiRollbackResponce responce, IPrincipal user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Операция отменена. Баланс карты: ").Decimal(responce.Balance);
            sb.Append(", Транзакция: ").Append(responce.TransactionId);

            sb.User(user);

            Log.Info(sb.ToString());
        }
        #endregion

        #region StringBuilder
        public static StringBuilder AppendCurrentDate(this StringBuilder sb)
        {
            return sb.Append(DateTime.Now.ToString("dd.MM.yyyy mm:ss")).Append(": ");
        }

        public static StringBuilder Decimal(this StringBuilder sb, decimal number)
        {
            return sb.Append(number.ToString("N2"));
        }

        public static StringBuilder User(this StringBuilder sb, IPrincipal principal)
        {
            // A separator is added only when the builder already holds text, so the user clause
            // never starts an empty line with a comma.
            if (sb.Length > 0)
            {
                sb.Append(", ");
            }
            // A null principal is printed as "#null" instead of failing on the Identity lookup.
            return sb.Append("Пользователь: ").Append(principal == null ? "#null" : principal.Identity.Name);
        }
        #endregion
    }
}
