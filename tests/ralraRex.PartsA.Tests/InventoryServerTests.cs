/*
 * Creates the non-public DependentInventoryCreator through reflection and feeds it an inventory of
 * 85 items. It checks that the items are split into draft dependent lists of at most forty, each
 * pointing back at the base inventory.
 */
using System;
using System.Collections.Generic;
using ralraRex.Interfaces;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Server;
using Xunit;

namespace ralraRex.PartsA.Tests
{
    public class InventoryServerTests
    {
        [Fact]
        public void AnInventoryIsSplitIntoDraftListsOfFortyItems()
        {
            // The type is looked up in the assembly that holds InventoryItem_BL; passing true
            // throws if it is missing. CreateInstance with true also accepts a non-public
            // constructor.
            Type creatorType = typeof(InventoryItem_BL).Assembly.GetType("ralraRex.Inventory.Server.DependentInventoryCreator", true);
            object creator = Activator.CreateInstance(creatorType, true);
            var inventory = new InventoryDocument { IdInventory = 7, Mnemocode = "INV-1" };
            for (int i = 0; i < 85; i++)
                inventory.Items.Add(new InventoryItem());

            var lists = (List<InventoryDocument>)creatorType.GetMethod("CreateDependentInventories").Invoke(creator, new object[] { inventory });

            // 85 items split as 40 + 40 + 5.
            Assert.Equal(new[] { 40, 40, 5 }, lists.ConvertAll(list => list.Items.Count));
            // The third list's mnemocode is its 1-based position "3"; it does not contain the base
            // "INV-1".
            Assert.Equal("3", lists[2].Mnemocode);
            Assert.All(lists, list =>
            {
                Assert.Equal(EInventoryDocumentType.DEPENDENT, list.Type);
                Assert.Equal(7, list.IdBaseInventory);
                Assert.Equal(EDocumentState.DRAFT, list.State);
            });
        }
    }
}
