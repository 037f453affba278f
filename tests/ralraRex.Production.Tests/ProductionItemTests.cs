using System;
using ralraRex.Client.Core.Constants;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Production.BusinessObjects;
using Xunit;

namespace ralraRex.Production.Tests
{
    public class ProductionItemTests
    {
        [Fact]
        public void IngredientIsRecalculatedFromTheLineAndOnlyItsOwnLots()
        {
            var item = new PRODUCTION_ITEM { ExitQty = 5 };
            item.Numerator = 1;
            item.Denominator = 2;
            item.Quantity = 2;
            var ingredient = new PRODUCTION_CALCULATION_CARD_ITEM { IdGoods = 7, Quantity = 10, Numerator = 1, Denominator = 1 };
            item.Items.Add(ingredient);

            // 2 * 1/2 * 10 / 5 units of the ingredient are needed for the line.
            Assert.Equal(2m, ingredient.QuantityProd);

            var lot = new PRODUCTION_ITEM_LOT { CalculationCardItemIdGoods = 7, Numerator = 1, Denominator = 1, Quantity = 1, Price = 4 };
            item.Lots.Add(lot);
            // A lot's quantity changed in the grid reaches the line through the lot list.
            lot.Quantity = 3;
            item.Lots.Add(new PRODUCTION_ITEM_LOT { CalculationCardItemIdGoods = 8, Numerator = 1, Denominator = 1, Quantity = 5, Price = 1 });

            Assert.Equal(3m, ingredient.QuantityLot);
            Assert.Equal(12m, ingredient.Cost);
            Assert.Equal(12m, item.Cost);
        }

        [Fact]
        public void RemovingAnIngredientOrALotLeavesTheLineCostRight()
        {
            var item = new PRODUCTION_ITEM { ExitQty = 1, Numerator = 1, Denominator = 1, Quantity = 1 };
            var kept = new PRODUCTION_CALCULATION_CARD_ITEM { IdGoods = 7, Quantity = 1, Numerator = 1, Denominator = 1 };
            var removed = new PRODUCTION_CALCULATION_CARD_ITEM { IdGoods = 8, Quantity = 1, Numerator = 1, Denominator = 1 };
            item.Items.Add(kept);
            item.Items.Add(removed);
            var lot = new PRODUCTION_ITEM_LOT { CalculationCardItemIdGoods = 7, Numerator = 1, Denominator = 1, Quantity = 1, Price = 4 };
            item.Lots.Add(lot);
            item.Lots.Add(new PRODUCTION_ITEM_LOT { CalculationCardItemIdGoods = 8, Numerator = 1, Denominator = 1, Quantity = 1, Price = 3 });

            item.Items.Remove(removed);
            Assert.Equal(4m, item.Cost);

            // A lot taken out of the line no longer reaches it when it changes.
            item.Lots.Remove(lot);
            lot.Quantity = 2;
            Assert.Equal(0m, item.Cost);
        }

        [Fact]
        public void PriceFormulaIsArithmeticOnTheLineValuesOnly()
        {
            var context = new ProductionItemFormulaCalculationContext { Cost = 100, AdpriceSal = 20 };
            double price;
            Assert.True(ProductionItemFormulaCalculatator.TryCalculate(context, "Себестоимость * (1 + Наценка / 100)", out price));
            Assert.Equal(120d, price);

            // A formula naming anything but the line's values and Math is refused, not run.
            Assert.ThrowsAny<Exception>(() => ProductionItemFormulaCalculatator.TryCalculate(context, "Environment.ProcessorCount", out price));
        }
    }
}
