using System;
using System.Xml.Linq;
using ralraRex.Inventory.Client.InventorySession;
using Xunit;

namespace ralraRex.Inventory.Tests
{
    /// <summary>
    /// Opening (full, or partial over chosen lots) and closing an inventory session.
    /// </summary>
    public class InventorySessionOpenCloseTests
    {
        [Fact]
        public void PartialSessionNeedsLotsEachOnceAndAnOpenSessionBlocksAnother()
        {
            using (var form = new InventorySessionOpenForm())
            {
                Assert.False(form.IsPart);
                Assert.Null(form.ValidateLots());
                form.IsPart = true;
                Assert.NotNull(form.ValidateLots());
                Guid lot = Guid.NewGuid();
                form.AddLot(lot, "a");
                form.AddLot(lot, "a");
                Assert.Null(form.ValidateLots());
                Assert.Equal(new[] { lot }, form.LotGuids);
                Assert.Equal(lot.ToString(), XElement.Parse(INVENTORY_SESSION_BL.LotsXml(form.LotGuids)).Element("ID").Value);
            }
            Assert.Equal("PART", INVENTORY_SESSION_BL.DocMode(InventoryMode.Part));
            Assert.Equal(string.Empty, INVENTORY_SESSION_BL.OpenSessionMessage(false, null));
            Assert.Contains("01.02.2024 10:30", INVENTORY_SESSION_BL.OpenSessionMessage(true, new DateTime(2024, 2, 1, 10, 30, 0)));
        }

        [Fact]
        public void CloseFormNamesTheSessionKindAndAMissingSession()
        {
            Assert.Equal("Сессия не найдена", InventorySessionCloseForm.Describe(null));
            Assert.Contains("частичную", InventorySessionCloseForm.Describe(Tuple.Create(DateTime.Today, "part ")));
            Assert.Contains("полную", InventorySessionCloseForm.Describe(Tuple.Create(DateTime.Today, "FULL")));
        }
    }
}
