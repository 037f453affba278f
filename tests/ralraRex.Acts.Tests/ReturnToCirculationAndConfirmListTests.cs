using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using System.Data;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 004: the return-to-circulation act's grid actions, created as the client's grid creates
	/// them; part 127: the acceptance/refusal acts' lines take only the codes sent with the movement.
	/// </summary>
	public class ReturnToCirculationAndConfirmListTests
	{
		private static IPluginGridAction Create(string className)
		{
			return (IPluginGridAction)MetaNetType.CreateInstance(new MetaNetType
			{
				AssemblyName = "ralraRex.ActDeduction.Client",
				TypeName = "ralraRex.ActDeduction.Client.NEW.Client." + className
			});
		}

		// A saved act is posted, a posted one unposted.
		[Fact]
		public void ReturnToCirculationActionsFollowTheActState()
		{
			var table = new DataTable();
			table.Columns.Add("DOCUMENT_STATE", typeof(string));

			Assert.True(Create("ActReturnToCirculationAdd").IsEnabled(null, null));
			Assert.True(Create("ActReturnToCirculationProc").IsEnabled(null, table.Rows.Add("SAVE")));
			Assert.False(Create("ActReturnToCirculationProc").IsEnabled(null, table.Rows.Add("PROC")));
			Assert.True(Create("ActReturnToCirculationUnproc").IsEnabled(null, table.Rows.Add("PROC")));
		}

		// After the list is cleared a sent code is confirmed once (as the sent code), a code not
		// sent is refused.
		[Fact]
		public void OnlySentCodesAreConfirmed()
		{
			var sent = new KizItem { GTIN_SGTIN = "0460000000001ABC", ID_KIZ_GLOBAL = Guid.NewGuid() };
			var list = new OnlyConfirmList(new[] { sent });
			Assert.Single(list);

			list.Clear();
			list.Add(new KizItem { GTIN_SGTIN = "0460000000001ABC" });
			list.Add(new KizItem { GTIN_SGTIN = "0460000000001ABC" });
			Assert.Same(sent, Assert.Single(list));

			Assert.Throws<InvalidOperationException>(() => list.Add(new KizItem { GTIN_SGTIN = "0460000000001XYZ" }));
			Assert.Single(list);
		}
	
		private class View : IKizView<ACT_RETURN_TO_CIRCULATION_ITEM>
		{
			public TableEditorControl ItemsView { get { return null; } }
			public Control BarcodeView { get { return null; } }
			public IList<ACT_RETURN_TO_CIRCULATION_ITEM> Items { get; } = new List<ACT_RETURN_TO_CIRCULATION_ITEM>();
		}

		// A scanned code is tied to its lot's line and raises the line to its codes; a repeated
		// code changes nothing, a code not ready for sale is taken off again.
		[Fact]
		public void ScannedCodeRaisesItsLineOnce()
		{
			var view = new View();
			var line = new ACT_RETURN_TO_CIRCULATION_ITEM { ID_LOT_GLOBAL = Guid.NewGuid() };
			view.Items.Add(line);
			var controller = new KizController<ACT_RETURN_TO_CIRCULATION_ITEM>(view);
			Guid code = Guid.NewGuid();

			controller.IncreaseInQuantity(new KizLot { ID_LOT_GLOBAL = line.ID_LOT_GLOBAL, ID_KIZ_GLOBAL = code, IS_READY = true });
			controller.IncreaseInQuantity(new KizLot { ID_LOT_GLOBAL = line.ID_LOT_GLOBAL, ID_KIZ_GLOBAL = code, IS_READY = true });
			Assert.True(controller.KizNotUnique);
			controller.IncreaseInQuantity(new KizLot { ID_LOT_GLOBAL = line.ID_LOT_GLOBAL, ID_KIZ_GLOBAL = Guid.NewGuid() });

			Assert.True(controller.KizNotReady);
			Assert.Equal(1m, line.QUANTITY);
			Assert.Single(line.Kiz);
		}
	}
}
