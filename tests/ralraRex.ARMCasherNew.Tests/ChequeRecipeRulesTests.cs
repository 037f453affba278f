/*
 * Exercises the cheque rules on objects built in memory only. The Item helper hangs lines on a
 * fresh CHEQUE, and each test calls the static rule directly and compares exact decimals or
 * states, so no database, screen or fiscal device is involved.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.RetailRecipe;
using ralraRex.ARMCommon;
using ralraRex.MetaData.Core.Enums;
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Interfaces;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The cheque rules ChequeManager rests on before it saves and prints a cheque: which lines are
    /// sold under an electronic recipe, that a sale waits for the recipe to be confirmed, and how
    /// credit is spread over the lines of the fiscal cheque.
    /// </summary>
    public class ChequeRecipeRulesTests
    {
        /// <summary>
        /// Gives each line its own lot Guid, so a lot picked for a recipe matches one line only. It
        /// also links the line back to its cheque, which IsRecipe needs since it is given only the
        /// line but depends on the cheque's RetailRecipeApply.
        /// </summary>
        private static CHEQUE_ITEM Item(CHEQUE cheque, decimal summ)
        {
            var item = new CHEQUE_ITEM { ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid(), ID_LOT_GLOBAL = Guid.NewGuid(), SUMM = summ, Cheque = cheque };
            cheque.CHEQUE_ITEMS.Add(item);
            return item;
        }

        [Fact]
        public void RecipeLineIsAnInternetOrderRecipeLineOrALotPickedForTheAppliedRecipe()
        {
            var cheque = new CHEQUE();
            CHEQUE_ITEM orderLine = Item(cheque, 100m);
            CHEQUE_ITEM pickedLine = Item(cheque, 100m);
            CHEQUE_ITEM otherLine = Item(cheque, 100m);
            orderLine.INTERNET_ORDER_RECIPE_SOURCE = "emias";

            // Until RetailRecipeApply is set a plain line is no recipe line: membership comes from
            // the cheque's applied recipe, not from the line.
            Assert.False(RetailRecipeManager.IsRecipe(pickedLine));

            var recipeItem = new ERecipeItem();
            // The applied recipe maps one recipe item to the lots taken for it; only the taken
            // STOCK_DETAIL's ID_LOT_GLOBAL, equal to pickedLine's lot, matters here.
            cheque.RetailRecipeApply = new RetailRecipeApplyEventArgs(new ERecipe(),
                new Dictionary<IERecipeItem, List<RetailRecipeLotTakeEventArgs>>
                {
                    { recipeItem, new List<RetailRecipeLotTakeEventArgs> { new RetailRecipeLotTakeEventArgs { StockDetail = new STOCK_DETAIL { ID_LOT_GLOBAL = pickedLine.ID_LOT_GLOBAL } } } }
                }, false, cheque.ID_CHEQUE_GLOBAL);

            Assert.True(RetailRecipeManager.IsRecipe(orderLine));
            Assert.True(RetailRecipeManager.IsRecipe(pickedLine));
            // otherLine has no order recipe source, and its lot is not among the taken lots.
            Assert.False(RetailRecipeManager.IsRecipe(otherLine));
        }

        [Fact]
        public void SaleWaitsForLinesWhoseRecipeIsNotConfirmed()
        {
            var cheque = new CHEQUE();
            CHEQUE_ITEM line = Item(cheque, 100m);
            Assert.True(cheque.RetailRecipeStateIsOk);

            // A line whose recipe is still UNSELECTED holds the whole cheque back; a fresh line's
            // default state passes.
            line.RecipeState = RetailRecipeState.UNSELECTED;
            Assert.False(cheque.RetailRecipeStateIsOk);

            line.RecipeState = RetailRecipeState.WillBeSold;
            Assert.True(cheque.RetailRecipeStateIsOk);
        }

        [Fact]
        public void PartOfALineIsPricedUpAndItsDiscountDownToTheKopeck()
        {
            // A refund of 1 of 3 units bought for 10.00: the refunded sum rounds up, its share of
            // the discount rounds toward zero, also for a negative sum.
            Assert.Equal(3.34m, ChequeManager.CalculateCeilingSum(1m, 3m, 10m));
            // 1 of 3 units of 10.00 is 3.333…: the ceiling sum gives 3.34 and the floor 3.33, and
            // for -10.00 the floor gives -3.33, not -3.34.
            Assert.Equal(3.33m, ChequeManager.CalculateFloorSum(1m, 3m, 10m));
            Assert.Equal(-3.33m, ChequeManager.CalculateFloorSum(1m, 3m, -10m));
            Assert.Equal(10m, ChequeManager.CalculateCeilingSum(3m, 3m, 10m));
        }

        [Fact]
        public void RobotUnloadMarksTheLineAndForbidsCuttingItBelowWhatCameOut()
        {
            var cheque = new CHEQUE();
            CHEQUE_ITEM line = Item(cheque, 300m);
            line.QUANTITY = 3m;

            // With the arguments 3 and 2 the line stays NotPicked; with 3 and 3 it becomes
            // Finished, the line being found by cheque id and lot.
            ArmRobotBL.UpdateItemUnloadState(cheque, cheque.ID_CHEQUE_GLOBAL, 3m, 2m, line.ID_LOT_GLOBAL);
            Assert.Equal(UnloadState.NotPicked, line.UnloadState);
            ArmRobotBL.UpdateItemUnloadState(cheque, cheque.ID_CHEQUE_GLOBAL, 3m, 3m, line.ID_LOT_GLOBAL);
            Assert.Equal(UnloadState.Finished, line.UnloadState);

            line.QUANTITY = 2m;
            // A Finished line cut below the 3 units that came out must throw exactly Exception.
            Assert.Throws<Exception>(() => ArmRobotBL.VerifyUnloadState(line));
        }

        [Fact]
        public void CreditIsSpreadOverLinesToTheKopeck()
        {
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
            var lines = new Dictionary<Guid, decimal> { { a, 10m }, { b, 10m }, { c, 10m } };

            // 10 over three lines of 10 is 3.333… each; three times 3.33 makes 9.99, and the
            // missing kopeck goes to line a, so a gets 3.34 and b and c get 3.33, total 10.00.
            IDictionary<Guid, decimal> shares = LoyaltyProgManager.Distribute(lines, 30m, 10m, false);
            Assert.Equal(10m, shares[a] + shares[b] + shares[c]);
            Assert.Equal(3.34m, shares[a]);
            Assert.Equal(3.33m, shares[c]);

            // A whole-cheque discount leaves a kopeck on every line; credit may take the lines whole.
            IDictionary<Guid, decimal> discount = LoyaltyProgManager.Distribute(lines, 30m, 30m);
            // Spreading 30 over lines worth 30 would give 10.00 each, but the discount form keeps
            // 0.01 per line, so b gets 9.99.
            Assert.Equal(9.99m, discount[b]);
            Assert.Equal(10m, LoyaltyProgManager.Distribute(lines, 30m, 30m, false)[b]);
        }
    }
}
