/*
 * Builds a base cheque of two one-unit rows of the same lot, each holding one code. Clones those
 * rows into a sale list and calls the refund form's private MoveItemByKiz by reflection. The call
 * moves the unit with code "second" into an empty refund list. The test then checks that the code,
 * quantity and sum land on the right side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The refund screen moves a scanned marked unit from the sale row that holds its code.
    /// </summary>
    public class ReturnChequeKizTests
    {
        [Fact]
        public void ScannedCodeMovesFromTheRowOfTheSameLotThatHoldsIt()
        {
            Guid lot = Guid.NewGuid();
            var baseCheque = new CHEQUE();
            foreach (string code in new[] { "first", "second" })
            {
                // SUMM is QUANTITY times LOT_PRICE_VAT (1 × 10), so a refund sum of 10 shows that
                // one whole unit moved.
                var row = new CHEQUE_ITEM { ID_LOT_GLOBAL = lot, QUANTITY = 1, LOT_PRICE_VAT = 10, SUMM = 10 };
                row.Kiz.Add(new KizItem { GTIN_SGTIN = code });
                baseCheque.CHEQUE_ITEMS.Add(row);
            }
            // The sale list is made from Clone of each base row, so it is a separate list from the
            // base cheque's CHEQUE_ITEMS.
            List<CHEQUE_ITEM> sale = baseCheque.CHEQUE_ITEMS.Select(i => i.Clone()).ToList();
            var refund = new List<CHEQUE_ITEM>();

            using (var form = new FrmReturnCheque())
            {
                typeof(FrmReturnCheque).GetField("_baseCheque", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, baseCheque);
                // The arguments are the sale list, the refund list, the lot id, the scanned code
                // and a false flag. Both rows share the lot, so only the code decides which row
                // gives up its unit.
                typeof(FrmReturnCheque).GetMethod("MoveItemByKiz", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { sale, refund, lot, "second", false });
            }

            Assert.Equal("first", sale.Single().Kiz.Single().GTIN_SGTIN);
            Assert.Equal(1, sale.Single().QUANTITY);
            Assert.Equal("second", refund.Single().Kiz.Single().GTIN_SGTIN);
            Assert.Equal(10, refund.Single().SUMM);
        }
    }
}
