using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMPinpad;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The card terminals of the till: CardTerminal creates the pinpad the PinpadType names (the
    /// Sber pinpad takes refunds only, an unknown type is refused), a card payment is skipped when
    /// no acquiring is enabled, and the Sber terminal's answer is cut into slips.
    /// </summary>
    public class CardTerminalTests
    {
        [Fact]
        public void PinpadIsCreatedFromItsType()
        {
            // PinpadSber settles no day: its refusal shows that PinpadType.Sber made a PinpadSber.
            Assert.Throws<NotSupportedException>(() => CardTerminal.CloseDay(PinpadType.Sber));
            var unknown = Assert.Throws<NotImplementedException>(() => CardTerminal.CloseDay(PinpadType.None));
            Assert.Equal("Неподдерживаемый тип пинпада.", unknown.Message);
        }

        [Fact]
        public void CardPaymentIsSkippedWithoutAcquiring()
        {
            AppConfigurator.EnableAcquiringSber = false;
            AppConfigurator.EnableAcquiringMKB = false;
            System.Collections.Generic.IEnumerable<string> slips;

            new ACQUIRING_BL().AcquiringPay(new CHEQUE(), out slips);

            Assert.Empty(slips);
        }

        [Fact]
        public void SberAnswerIsCutIntoSlipsAndCardNumber()
        {
            Assert.Equal(new[] { "slip 1", "slip 2" },
                CardTerminalSber.GetSberSlipCheques("slip 1\u0001 \r\n\u0001slip 2").ToArray());
            Assert.Equal(new[] { "first", "second" }, CardTerminalSber.GetSberSlipCheques("first~Ssecond").ToArray());
            Assert.Equal("4279380000000002", CardTerminalSber.GetCardNumberFromTrack2("4279380000000002=2512\0"));
        }
    }
}
