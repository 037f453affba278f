using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMPinpad;
using ralraRex.ARMPinpad.Ingenico;
using ralraRex.ARMPinpad.MKB;
using ralraRex.ARMPinpad.TaltaTo;
using ralraRex.ARMPinpadCreditEuropeBank;
using ralraRex.ARMSysMessage;
using ralraRex.CommonEx;
using Xunit;

namespace ralraRex.Pinpads.Tests
{
    /// <summary>
    /// The cash register creates the pinpad class of the chosen PinpadType and charges the cheque's
    /// unpaid sum through IPinpad; with no terminal attached each pinpad reports the terminal's
    /// error the way the cash register catches it. One case per way a pinpad reads its device.
    /// </summary>
    public class PinpadChargeTests : IDisposable
    {
        public PinpadChargeTests()
        {
            // The system messages as the till loads them from SYS_MESSAGE into its cache.
            MemoryCache.Default.Set("SysMessageCache", new Dictionary<string, string>
            {
                { "ARM_PINPAD_FAILED_GET_RESPONSE_CODE_FROM_PROCESSING", "Не удалось получить код ответа от процессинга" },
                { "ARM_PINPAD_NO_CONNECTION", "Нет связи с пинпадом" },
                { "ARM_PINPAD_FAILED_FIND_TALTATO_LIBRARY", "Не найдена библиотека пинпада" },
            }, ObjectCache.InfiniteAbsoluteExpiration);
        }

        public void Dispose()
        {
            MemoryCache.Default.Remove("SysMessageCache");
        }

        private static CHEQUE Cheque()
        {
            return new CHEQUE { ID_CHEQUE_GLOBAL = Guid.NewGuid() };
        }

        [Fact]
        public void IngenicoWithoutHostAnswerRefusesWithProcessingMessage()
        {
            IPinpad pinpad = new PinpadIngenico();

            var ex = Assert.Throws<IngenicoException>(() => pinpad.Charge(150m, Cheque()));

            Assert.Equal("Не удалось получить код ответа от процессинга", ex.Message);
        }

        [Fact]
        public void MkbWithoutTerminalConnectionIsNotCriticalCardError()
        {
            IPinpad pinpad = new PinpadMKB();

            var ex = Assert.Throws<NotCriticalCardException>(() => pinpad.Charge(150m, Cheque()));

            Assert.Equal("Нет связи с пинпадом", ex.Message);
        }

        [Fact]
        public void CreditEuropeBankRefusalNamesTheOperationThatFailed()
        {
            IPinpad pinpad = new PinpadCreditEuropeBank();

            var ex = Assert.Throws<NotCriticalCardException>(() => pinpad.Charge(150m, Cheque()));

            // The terminal's own text follows the operation: opening the port failed.
            Assert.StartsWith("КредитЕвропаБанк [Open] Ошибка: ", ex.Message);
        }

        [Fact]
        public void TaltaToWithoutItsLibraryIsNotCreated()
        {
            AppConfigurator.Torlafen_UCS_path = "/nonexistent/torlafen_ucs.dll";

            var ex = Assert.ThrowsAny<Exception>(() => new PinpadTaltaTo());

            Assert.Equal("Не найдена библиотека пинпада", ex.Message);
        }

        [Fact]
        public void MessagesThatCannotBeLoadedAreReportedNotFound()
        {
            // No database on this machine: the till's message table can't be read into the cache.
            MemoryCache.Default.Remove("SysMessageCache");

            Assert.Equal(SysMessage.GetCodeNotFoundText("ARM_PINPAD_NO_CONNECTION"), SysMessageForARM.GetMessage("ARM_PINPAD_NO_CONNECTION", 1));
        }
    }
}
