/*
 * Tests movement line rules: a repeated source lot, a quantity above what is accessible, and a lot
 * from another store. The validation errors report a broken rule through a non-empty Message and
 * an empty one when the rule holds. The last test checks a movement line's request quantity
 * counted in units.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Client;
using ralraRex.Movement.Client.Validation;
using ralraRex.Request.Client;
using Xunit;

namespace ralraRex.Movement.Tests
{
    public class MovementRulesTests
    {
        /// <summary>
        /// The defaults (quantity 1, accessible 1, store 1) satisfy every rule, so each test
        /// changes only the field it checks.
        /// </summary>
        private static MOVEMENT_ITEM Item(long lot, decimal qty = 1, decimal accessible = 1, long store = 1)
        {
            return new MOVEMENT_ITEM { ID_LOT_FROM = lot, QUANTITY = qty, ACCESSIBLE = accessible, ID_STORE_FROM = store };
        }

        [Fact]
        public void DuplicateLotCheckFindsSecondLineOfTheSameLot()
        {
            var a = Item(10);
            var b = Item(10);
            var c = Item(11);
            var movement = new MOVEMENT(new[] { a, b, c });

            // a shares lot 10 with b, so it is a duplicate; c is the only line of lot 11.
            Assert.True(MovementItemUtils.IsDuplicateLotFrom(movement, a));
            Assert.False(MovementItemUtils.IsDuplicateLotFrom(movement, c));
            Assert.False(string.IsNullOrEmpty(new DuplicateLotsValidationError(movement, a).Message));
        }

        [Fact]
        public void LinesOfOneLotWithDifferentMarkingCodesAreNoDuplicates()
        {
            var a = Item(10);
            var b = Item(10);
            a.ID_KIZ_GLOBAL = Guid.NewGuid();
            b.ID_KIZ_GLOBAL = Guid.NewGuid();
            // Two lines of the same lot with different ID_KIZ_GLOBAL values do not count as
            // duplicates.
            Assert.False(MovementItemUtils.IsDuplicateLotFrom(new MOVEMENT(new[] { a, b }), a));
        }

        [Fact]
        public void QuantityAboveAccessibleAndForeignLotAreErrors()
        {
            var movement = new MOVEMENT { ID_STORE_FROM = 1 };
            // 5 of 5 accessible passes and 6 of 5 fails. A line from store 1 passes for a movement
            // from store 1, and store 2 fails.
            Assert.True(string.IsNullOrEmpty(new InvalidQtyValidationError(movement, Item(1, 5, 5)).Message));
            Assert.False(string.IsNullOrEmpty(new InvalidQtyValidationError(movement, Item(1, 6, 5)).Message));
            Assert.True(string.IsNullOrEmpty(new InvalidLotStoreValidationError(movement, Item(1, store: 1)).Message));
            Assert.False(string.IsNullOrEmpty(new InvalidLotStoreValidationError(movement, Item(1, store: 2)).Message));
        }

        [Fact]
        public void RequestQuantityIsCountedInUnits()
        {
            IRequestDocItem item = new MOVEMENT_ITEM { QUANTITY = 3, NUMERATOR = 10, DENOMINATOR = 2 };
            // 3 × 10 / 2 = 15 units; with no NUMERATOR or DENOMINATOR set the quantity stays 3.
            Assert.Equal(15m, item.Quantity);
            item = new MOVEMENT_ITEM { QUANTITY = 3 };
            Assert.Equal(3m, item.Quantity);
        }
    }
}
