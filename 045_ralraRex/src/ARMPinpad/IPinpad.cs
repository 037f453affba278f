using ralraRex.ARMCasher.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Net;

namespace ralraRex.ARMPinpad
{
    /// <summary>
    /// Values match the framework's SecurityProtocolType bits, so Tls11 and Tls12 can be set under
    /// .NET Framework 4.0, whose enum has no names for them. For example, Tls | Tls11 | Tls12 = 192
    /// + 768 + 3072 = 4032.
    /// </summary>
    [Flags]
    enum SecurityProtocolTypeEx
    {
        Ssl3 = 48,
        Tls = 192,
        Tls11 = 768,
        Tls12 = 3072,
    }

    //переключение протоколов https
    public static class SecurityProtocolSwitcher
    {
        private static SecurityProtocolType? defaultProtocol;
        //необходимо переключить на протокол, который поддерживает .NET Framework 4.0
        public static void SwitchOnProtocols()
        {
            // The first call records the current setting, which RestoreToDefaultProtocol gives back.
            if (defaultProtocol == null)
            {
                defaultProtocol = ServicePointManager.SecurityProtocol;
            }

            // если случилась перезаписать протоколов
            // SecurityProtocol += SecurityProtocolType.Tls12; получаем исключение от .net (NotSupportException)
            // ServicePointManager:SecurityProtocol = 192 (0x000000C0) // content like Tls в .NET Framework 4.5
            // ServicePointManager:SecurityProtocol = 3264 (0x00000CC0) // content like SSl3,Tls12,Tls12Alt, ... в .NET Framework 4.6

            var intProtocols = (int)(SecurityProtocolTypeEx.Tls | SecurityProtocolTypeEx.Tls11 | SecurityProtocolTypeEx.Tls12);
            // Assigned as a whole value rather than OR-ed onto the current one, per the exception
            // noted above.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)intProtocols;

            // The value is written again if it reads back different after the first assignment.
            SecurityProtocolType protocols = (SecurityProtocolType)intProtocols;
            if (ServicePointManager.SecurityProtocol != protocols)
                ServicePointManager.SecurityProtocol = protocols;
        }

        /// <summary>
        /// Does nothing when SwitchOnProtocols has never been called, because no default has been
        /// recorded.
        /// </summary>
        public static void RestoreToDefaultProtocol()
        {
            if (defaultProtocol != null)
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)defaultProtocol;
        }
    }

    public enum PinpadType
    {
        None,
        Sber,
        MKB,
        Ingenico,
        CreditEuropeBank,
        SberQR,
        GardeliaInternetOrder,
        SberQRMobile,
        TaltaTo
    }

    public interface ICardAuthorizeTransaction
    {
        /// <summary>
        /// Тип пинпада, проводившего авторизацию
        /// </summary>
        PinpadType AcquiringType { get; }

        bool IsCancelled { get; }

        IList<string> Slips { get; }

        string AuthorizationCode { get; }

        string Message { get; }

        string RRN { get; }

        string ReferenceNumber { get; }

        string PAN { get; }

        uint Sum { get; }

        string Details { get; }

        void Commit();

        /// <summary>
        /// Returns a string, unlike Commit.
        /// </summary>
        string Rollback();

        bool PrintedOnline { get; }
    }

    public interface IPinpad
    {
        /// <summary>
        /// Проведение операции оплаты (покупка) полный вариант
        /// </summary>
        [Obsolete("Use Charge(decimal, CHEQUE) instead")]
        ICardAuthorizeTransaction Charge(decimal amount, Guid chequeId);

        /// <summary>
        /// Проведение операции оплаты (покупка)
        /// </summary>
        ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque);

        /// <summary>
        /// Проведение возврата (refund)
        /// </summary>
        ICardAuthorizeTransaction Refund(decimal amount, CHEQUE refundCheque, CHEQUE baseCheque, ACQUIRING_PARAMS pars);

        /// <summary>
        /// Закрытие смены, печать итога.
        /// Используетcя для входящего формата настроек чека
        /// </summary>
        string CloseDay();

        /// <summary>
        /// Закрытие смены, печать итога.
        /// Используetcя для исходящего формата настроек чека
        /// </summary>
        string CloseDay(Guid idCashSessionGlobal);

        /// <summary>
        /// Печать полной версии чека
        /// </summary>
        string FullReport();

        /// <summary>
        /// Печать краткой версии чека
        /// </summary>
        string ShortReport();

        /// <summary>
        /// Прерывание текущей транзакции.
        /// Важно: - метод всегда возвращает null
        /// </summary>
        string Abort(Guid chequeId, uint amount = 0, ACQUIRING_PARAMS pars = null);

        /// <summary>
        /// Возвращает список поддерживаемых операций,
        /// литералы запрашиваемых значений см. в ralraRex.Pinpad.PinpadServiceOperationRequest
        /// </summary>
        IList<string> Service();
    }
}
