/*
 * Lays discount values on an in-memory cheque through DiscountManager and checks loyalty
 * compatibility against the cheque's discount programmes and its programmes already added. The
 * Cheque helper builds lines with recalculated totals. The Program stub supplies only a type and a
 * list of refused discounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Discount;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Loyalty;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The discount and loyalty side of the cash desk: discount rows laid on the cheque lines,
    /// and a loyalty programme's compatibility with the cheque's discounts.
    /// </summary>
    public class DiscountLoyaltyTests
    {
        /// <summary>
        /// Each sum becomes a one-unit line priced at that sum with its own lot. CalculateFields
        /// sets the totals, so SUMM starts at the sum of the prices; no sums gives an empty cheque.
        /// </summary>
        private static CHEQUE Cheque(params decimal[] sums)
        {
            var cheque = new CHEQUE();
            foreach (decimal sum in sums)
                cheque.CHEQUE_ITEMS.Add(new CHEQUE_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), LOT_PRICE_VAT = sum, PRICE = sum, QUANTITY = 1 });
            cheque.CalculateFields();
            return cheque;
        }

        [Fact]
        public void DiscountValuesBecomeRowsOnTheLinesOfTheirLotAndOthersAreDropped()
        {
            CHEQUE cheque = Cheque(100m, 50m);
            CHEQUE_ITEM first = cheque.CHEQUE_ITEMS[0];
            var program = Guid.NewGuid();

            // One value hits the first line's lot; the other names a lot that is on no line.
            DiscountManager.ApplyDiscountToCheque(cheque, new[]
            {
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = first.ID_LOT_GLOBAL, ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 10.004m, DISCOUNT2_NAME = "Акция" },
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = Guid.NewGuid(), ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 5m }
            });

            // Assert.Single proves the value for the unknown lot made no row.
            DISCOUNT2_MAKE_ITEM row = Assert.Single(cheque.DiscountList);
            Assert.Equal(first.ID_CHEQUE_ITEM_GLOBAL, row.ID_CHEQUE_ITEM_GLOBAL);
            Assert.Equal(program, row.ID_DISCOUNT2_PROGRAM_GLOBAL);
            // 10.004 is stored as 10, rounded to the kopeck.
            Assert.Equal(10m, row.AMOUNT);
            // The apply recalculates the total: 100 + 50 − 10 = 140.
            Assert.Equal(140m, cheque.SUMM);
        }

        /// <summary>
        /// Loyalty programme stub: only LoyaltyType and IsCompatibleTo carry behaviour, every
        /// transaction method does nothing or returns null, and each instance gets a new IdGlobal.
        /// </summary>
        private class Program : ILoyaltyProgram
        {
            public Program(LoyaltyType type, params Guid[] incompatible)
            {
                LoyaltyType = type;
                Incompatible = incompatible;
            }

            public Guid[] Incompatible { get; private set; }
            public string Name { get { return LoyaltyType.ToString(); } }
            public LoyaltyType LoyaltyType { get; private set; }
            public Guid IdGlobal { get; } = Guid.NewGuid();
            public int SortOrder { get { return 0; } }
            public bool IsExplicitDiscount { get { return true; } }
            public bool IsCompatibleTo(Guid idDiscount) { return !Incompatible.Contains(idDiscount); }
            public object GetLoyaltyParams() { return null; }
            public void PreOrderCalculation(CHEQUE cheque) { }
            public LoyaltyCardInfo GetLoyaltyCardInfo(bool refresh) { return null; }
            public DISCOUNT2_CARD_POLICY GetLoyaltyCard() { return null; }
            public void BeginTransaction() { }
            public void Debit(CHEQUE cheque, decimal points) { }
            public void Charge(CHEQUE cheque) { }
            public void Commit() { }
            public void Rollback() { }
            public ILpTransResult RefundDebit(CHEQUE b, CHEQUE r, System.Collections.Generic.List<CHEQUE> l) { return null; }
            public ILpTransResult RefundCharge(CHEQUE b, CHEQUE r, System.Collections.Generic.List<CHEQUE> l) { return null; }
        }

        [Fact]
        public void LoyaltyProgrammeClashesWithTheDiscountsItRefusesAndWithItsOwnTypeOnTheCheque()
        {
            var refused = new DISCOUNT2_PROGRAM { ID_DISCOUNT2_PROGRAM_GLOBAL = Guid.NewGuid(), NAME = "Акция" };
            var allowed = new DISCOUNT2_PROGRAM { ID_DISCOUNT2_PROGRAM_GLOBAL = Guid.NewGuid(), NAME = "Другая" };
            var wallet = new Program(LoyaltyType.Wallet, refused.ID_DISCOUNT2_PROGRAM_GLOBAL);
            // The wallet goes onto a separate empty cheque, not the one checked below, which gets
            // no programme until later; yet its refused list already counts in the first checks.
            Cheque().AddLp(wallet);

            CHEQUE cheque = Cheque(100m);
            cheque.DiscountProgramList.Add(allowed);
            // With only a compatible programme on the cheque, the check returns without throwing.
            cheque.CheckLoyaltyCompatibility(LoyaltyType.Wallet);

            cheque.DiscountProgramList.Add(refused);
            var clash = Assert.Throws<DiscountIncompatibilityException>(() => cheque.CheckLoyaltyCompatibility(LoyaltyType.Wallet));
            // The exception lists exactly the refused programme, compared by reference.
            Assert.Same(refused, Assert.Single(clash.DiscountProgList));

            cheque.DiscountProgramList.Remove(refused);
            cheque.AddLp(wallet);
            clash = Assert.Throws<DiscountIncompatibilityException>(() => cheque.CheckLoyaltyCompatibility(LoyaltyType.Wallet));
            // With the refused programme gone but a wallet on the cheque itself, checking Wallet
            // again still throws, now with an empty programme list: the clash is a second
            // programme of the same type.
            Assert.Empty(clash.DiscountProgList);
        }
    }
}
