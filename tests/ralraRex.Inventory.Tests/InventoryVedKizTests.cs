using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.MetaGe;
using Xunit;

namespace ralraRex.Inventory.Tests
{
	/// <summary>
	/// The inventory sheet's scan path: the KIZ controller the sheet form builds (ignoring codes not
	/// ready for sale) and the series check of the marked lines.
	/// </summary>
	public class InventoryVedKizTests
	{
		private class SheetView : IKizView<INVENTORY_VED_ITEM>
		{
			public TableEditorControl ItemsView { get { return null; } }
			public Control BarcodeView { get { return null; } }
			public IList<INVENTORY_VED_ITEM> Items { get; set; }
		}

		[Fact]
		public void SheetScanFlagsNotReadyAndRepeatedCodes()
		{
			var line = new INVENTORY_VED_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), IS_KIZ = true };
			var controller = new KizController<INVENTORY_VED_ITEM>(new SheetView { Items = new List<INVENTORY_VED_ITEM> { line } }, true);
			int changed = 0;
			controller.QuantityChanged += (s, e) => changed++;
			var kiz = new KizLot { ID_KIZ_GLOBAL = Guid.NewGuid(), ID_LOT_GLOBAL = line.ID_LOT_GLOBAL, BARCODE = "K1", IS_READY = false };

			var pair = controller.AddKiz(kiz);
			Assert.Same(line, pair.Entity);
			Assert.True(controller.IgnoreNotReady);
			Assert.True(controller.KizNotReady);
			Assert.False(controller.KizNotUnique);

			kiz.IS_READY = true;
			controller.AddKiz(kiz);
			Assert.True(controller.KizNotUnique);
			Assert.False(controller.KizNotReady);
			Assert.Single(line.Kiz);

			// The TCD import attaches without a refresh per code.
			controller.Attach(new KizLot { ID_KIZ_GLOBAL = Guid.NewGuid(), ID_LOT_GLOBAL = line.ID_LOT_GLOBAL, BARCODE = "K2", IS_READY = true }, false);
			Assert.Equal(2, line.Kiz.Count);
			Assert.Equal(1, changed);
		}

		[Fact]
		public void SummarySheetAddNeedsNoRowButEditAndCopyDo()
		{
			Assert.True(new ralraRex.Inventory.Client.InventorySved.Actions.InventorySvedAdd().IsEnabled(null, null));
			Assert.False(new ralraRex.Inventory.Client.InventorySved.Actions.InventorySvedEdit().IsEnabled(null, null));
			Assert.False(new ralraRex.Inventory.Client.InventorySved.Actions.InventorySvedCopy().IsEnabled(null, null));
		}

		[Theory]
		[InlineData("S1", "270300", null)]
		[InlineData("S2", "270300", "Серия")]
		[InlineData("S1", "270315", "Срок годности")]
		[InlineData("s1", "31.03.2027", null)]
		public void KizSeriesAndExpiryMustMatchTheLine(string batch, string expiry, string expected)
		{
			var kiz = new KizItem("K1") { BATCH = batch, EXPIRATION_DATE = expiry };
			string message = null, summary = null;

			GTINUtilsEx.KizItemSerieValidate(null, new List<KizItem> { kiz }, "S1", new DateTime(2027, 3, 31), ref message, ref summary);

			if (expected == null)
				Assert.Null(message);
			else
				Assert.StartsWith(expected, message);
		}
	}
}
