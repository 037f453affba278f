using System;
using System.Runtime.Serialization;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The lot windows of the cash desk: splitting a pack (FrmDisassemblingLot), the marking code a
    /// preferential recipe line takes from the lot found by that code (FrmRecipe), the waiting window
    /// of the goods dictionary search.
    /// </summary>
    public class LotsRecipeDisassemblingTests
    {
        [Fact]
        public void MarkedLotIsSplitOnlyFromOneScannedPackOfTheCheque()
        {
            var lot = new STOCK_DETAIL { IS_KIZ = true, ID_LOT_GLOBAL = Guid.NewGuid() };
            var line = new CHEQUE_ITEM { QUANTITY = 1 };
            // The window is not built: the marking checks come first in InitForm, before any control
            // or the database is touched.
            var form = (FrmDisassemblingLot)FormatterServices.GetUninitializedObject(typeof(FrmDisassemblingLot));

            var fromLotsWindow = Assert.Throws<ApplicationException>(() => form.InitForm(lot, null, DateTime.Today));
            Assert.Contains("основного окна", fromLotsWindow.Message);
            var notScanned = Assert.Throws<ApplicationException>(() => form.InitForm(lot, line, DateTime.Today));
            Assert.Contains("отсканировать КИЗ", notScanned.Message);
            line.Kiz.Add(new KizItem());
            line.Kiz.Add(new KizItem());
            Assert.Throws<NotImplementedException>(() => form.InitForm(lot, line, DateTime.Today));
        }

        [Fact]
        public void RecipeLineTakesTheCodeAndPackShareOfItsLot()
        {
            var lot = new STOCK_DETAIL { ID_LOT_GLOBAL = Guid.NewGuid(), IS_KIZ = true, KIZ_NUMERATOR = 1, KIZ_DENOMINATOR = 4 };
            lot.Kiz.Add(new KizItem { KIZ = "0104606203098910215ABCDEFGHIJKL" });

            KizItem kiz = KizController.CreateKiz(lot);

            Assert.Equal(lot.ID_LOT_GLOBAL, kiz.ID_LOT_GLOBAL);
            Assert.Equal(lot.Kiz[0].GTIN_SGTIN, kiz.GTIN_SGTIN);
            Assert.Equal(0.25m, kiz.QUANTITY);
            Assert.NotSame(lot.Kiz[0], kiz);
        }

        [Fact]
        public void SearchWaitsForItsWorkAndAFailedSearchLeavesNoResult()
        {
            string[] found = null;
            using (var wait = new FrmWaitProgress())
            {
                wait.BackgroundWorker.DoWork += (o, e) => found = new[] { "Аспирин" };
                wait.ShowDialog();
            }
            Assert.Equal(new[] { "Аспирин" }, found);

            found = null;
            using (var wait = new FrmWaitProgress())
            {
                wait.BackgroundWorker.DoWork += (o, e) => { throw new InvalidOperationException("нет связи"); };
                wait.ShowDialog();
            }
            Assert.Null(found);
        }
    }
}
