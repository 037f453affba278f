/*
 * Exercises the purchase contract rebind document outside its host. Each action is asked IsEnabled
 * with a null grid and a row whose DOC_STATE is SAVE, PROC or DEL, so only the row's state can
 * decide the answer. The controller and the duplicate check of PurchaseContractRebindItemUtils are
 * called directly.
 */
using System;
using System.Data;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.PurchaseContractRebind;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Contracts.Tests
{
    /// <summary>
    /// The purchase contract rebind document: its grid actions as the loader creates them, its
    /// edit form, and the duplicate-line rule of its add helper.
    /// </summary>
    public class PurchaseContractRebindTests
    {
        private static IPluginGridAction Action(string name)
        {
            // Created through Utils.CreateInstance from the assembly name and the full type name,
            // so renaming or moving an action fails here.
            return (IPluginGridAction)Utils.CreateInstance("ralraRex.Contracts", "ralraRex.Contracts.Client.PurchaseContractRebind." + name);
        }

        [Fact]
        public void ActionsFollowTheDocumentStateAndOpenTheRebindForm()
        {
            var table = new DataTable();
            table.Columns.Add("DOC_STATE", typeof(string));
            // The rows carry only DOC_STATE, so the actions must decide from that column alone.
            DataRow saved = table.Rows.Add("SAVE");
            DataRow posted = table.Rows.Add("PROC");
            DataRow deleted = table.Rows.Add("DEL");
            // Add needs no row, while Edit is refused when there is no row.
            Assert.True(Action("Add").IsEnabled(null, null));
            Assert.False(Action("Edit").IsEnabled(null, null));
            Assert.True(Action("Delete").IsEnabled(null, saved));
            Assert.True(Action("Proc").IsEnabled(null, saved));
            Assert.True(Action("UnProc").IsEnabled(null, posted));
            Assert.True(Action("LotMovement").IsEnabled(null, posted));
            Assert.True(Action("Restore").IsEnabled(null, deleted));
            Assert.False(Action("Restore").IsEnabled(null, saved));

            var controller = new PurchaseContractRebindController(null);
            using (var form = controller.EditForm)
                Assert.IsType<PurchaseContractRebindForm>(form);
            // A posted (PROC) document may not be modified.
            Assert.False(controller.CanModifyObject(new PURCHASE_CONTRACT_REBIND { DOC_STATE = "PROC" }));
        }

        [Fact]
        public void LotLinesRepeatByLotAndGoodsLinesByGoods()
        {
            Guid lot = Guid.NewGuid();
            var lotLine = new PURCHASE_CONTRACT_REBIND_ITEM { ID_LOT_GLOBAL = lot, ID_GOODS = 7 };
            var goodsLine = new PURCHASE_CONTRACT_REBIND_ITEM { ID_GOODS = 7 };
            // A lot line repeats another only with the same lot and goods. A line without a lot
            // repeats by goods alone. A lot line does not match a goods line of the same goods 7.
            Assert.True(PurchaseContractRebindItemUtils.IsDuplicate(lotLine, new PURCHASE_CONTRACT_REBIND_ITEM { ID_LOT_GLOBAL = lot, ID_GOODS = 7 }));
            Assert.False(PurchaseContractRebindItemUtils.IsDuplicate(lotLine, new PURCHASE_CONTRACT_REBIND_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), ID_GOODS = 7 }));
            Assert.True(PurchaseContractRebindItemUtils.IsDuplicate(goodsLine, new PURCHASE_CONTRACT_REBIND_ITEM { ID_GOODS = 7 }));
            Assert.False(PurchaseContractRebindItemUtils.IsDuplicate(lotLine, new PURCHASE_CONTRACT_REBIND_ITEM { ID_GOODS = 7 }));
        }
    }
}
