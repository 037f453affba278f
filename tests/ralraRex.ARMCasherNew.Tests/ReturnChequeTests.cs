using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.Loyalty;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The return of a sale cheque (FrmReturnCheque): the loyalty slips printed after the refund
    /// and the quantity window, which never returns more than was sold.
    /// </summary>
    public class ReturnChequeTests
    {
        [Fact]
        public void RefundSlipsAreOnePerProgrammeDebitFirst()
        {
            var debit = new Dictionary<LoyaltyType, ILpTransResult>
            {
                { LoyaltyType.Mindbox, new LpTransResult("Mindbox", new[] { "Возвращено 50" }) }
            };
            var charge = new Dictionary<LoyaltyType, ILpTransResult>
            {
                { LoyaltyType.Mindbox, new LpTransResult("Mindbox", new[] { "Отменено 10" }) },
                { LoyaltyType.Domestic, new LpTransResult("Своя", new[] { "Отменено 3" }) }
            };

            var slips = LoyaltyProgManager.GetMergedLpResults(debit, charge).Select(r => r.ToSlipCheque("H", "F")).ToList();

            Assert.Equal(2, slips.Count);
            Assert.Equal(string.Join(Environment.NewLine, "H", "Своя", "Отменено 3", "F"), slips[0]);
            Assert.Equal(string.Join(Environment.NewLine, "H", "Mindbox", "Возвращено 50", "Отменено 10", "F"), slips[1]);
        }

        [Fact]
        public void ReturnQuantityIsCappedBySoldQuantity()
        {
            using (var window = new FrmReturnQuantity())
            {
                window.Quantity = 5m;
                window.MaxQuantity = 2.5m;
                Assert.Equal(2.5m, window.Quantity);

                window.Quantity = 7m;
                Assert.Equal(2.5m, window.Quantity);
            }
        }
    }
}
