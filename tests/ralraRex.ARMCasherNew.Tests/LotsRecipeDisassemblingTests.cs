using System;
using System.Runtime.Serialization;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The lot window of the cash desk that splits a pack (FrmDisassemblingLot).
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
    }
}
