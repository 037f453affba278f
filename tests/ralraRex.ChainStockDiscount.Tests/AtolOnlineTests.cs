using System;
using System.Reflection;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.Jobs;
using ralraRex.Cheque.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;
using Xunit;

namespace ralraRex.ChainStockDiscount.Tests
{
    public class AtolOnlineTests
    {
        [Fact]
        public void ProgramStopsWithoutTheAtolOnlineSettings()
        {
            var main = typeof(JobManager).Assembly.GetType("ralraRex.AtolOnline.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(1, (int)main.Invoke(null, null));
        }

        [Fact]
        public void SessionIsNotClosedWithoutAnOpenSession()
        {
            var manager = new JobManager(new JobCloseSession()) { Settings = new Settings { SessionDate = DateTime.Now.AddDays(-1) } };
            Assert.False(manager.CanCloseSession());

            manager.Settings = new Settings { IdCashSessionGlobal = Guid.NewGuid() };
            Assert.False(manager.CanCloseSession());
        }

        [Fact]
        public void DiscountsGoOnlyToLinesOfTheirLotAndProgramsAreTagged()
        {
            Guid lotA = Guid.NewGuid(), lotB = Guid.NewGuid(), program = Guid.NewGuid();
            var cheque = new CHEQUE_ONLINE();
            var first = new CHEQUE_ONLINE_ITEM { ID_LOT_GLOBAL = lotA, ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid() };
            var second = new CHEQUE_ONLINE_ITEM { ID_LOT_GLOBAL = lotB, ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid() };
            cheque.CHEQUE_ITEMS.Add(first);
            cheque.CHEQUE_ITEMS.Add(second);

            DiscountManager.ApplyDiscountToCheque(cheque, new[]
            {
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = lotA, ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 12.345m, INFO_ON_ITEM = 1 },
                new DISCOUNT_VALUE_INFO { ID_LOT_GLOBAL = Guid.NewGuid(), ID_DISCOUNT2_GLOBAL = program, TYPE = "PROGRAM", VALUE = 5m }
            });

            var made = Assert.Single(first.Discount2MakeItemList);
            Assert.Equal(program, made.ID_DISCOUNT2_PROGRAM_GLOBAL);
            Assert.Equal(first.ID_CHEQUE_ITEM_GLOBAL, made.ID_CHEQUE_ITEM_GLOBAL);
            Assert.Equal(12.35m, made.AMOUNT);
            Assert.True(made.INFO_ON_ITEM);
            Assert.Empty(second.Discount2MakeItemList);
        }
    }
}
