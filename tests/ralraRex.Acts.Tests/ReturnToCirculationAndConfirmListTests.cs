using System;
using System.Collections.Generic;
using System.Reflection;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.InterfirmMoving.Client;
using ralraRex.InterfirmMoving.Server;
using ralraRex.MetaData.Client;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using System.Data;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Acts.Tests
{
	/// <summary>
	/// Part 004: the return-to-circulation act's grid actions, created as the client's grid creates
	/// them; part 127: the acceptance/refusal acts' lines take only the codes sent with the movement.
	/// </summary>
	public class ReturnToCirculationAndConfirmListTests
	{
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

		private static void Scan(RefusalActForm form, Guid lot, Guid code, bool ready)
		{
			// The search panel hands on what it found for a scanned code: its lot with the code.
			var found = new DataRowItemKiz { Kiz = new KizLot { ID_LOT_GLOBAL = lot, ID_KIZ_GLOBAL = code, IS_READY = ready } };
			typeof(RefusalActForm).GetMethod("searchPanel_ValuesChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form,
				new object[] { null, new ValuesChangedEventArgs(SearchType.ByBarcode, null, new List<DataRowItem> { found }, null, GoodsFoundSource.KIZ, 1, null) });
		}

		// Part 127's refusal act: a scanned code joins the line of its lot, once; a repeated code
		// changes nothing, a code not ready for sale is taken off again and a code of another lot
		// adds no line.
		[Fact]
		public void ScannedCodeJoinsTheLineOfItsLotOnce()
		{
			// Two packs of the lot were sent.
			var line = new INTERFIRM_MOVING_REFUSAL_ACT_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), QUANTITY_REMAIN = 2 };
			var act = new INTERFIRM_MOVING_REFUSAL_ACT();
			act.Items.Add(line);
			Guid code = Guid.NewGuid();
			using (var form = new RefusalActForm())
			{
				// The act as the controller hands it to its form.
				typeof(BaseForm).GetField("_editObject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, act);

				Scan(form, line.ID_LOT_GLOBAL, code, true);
				Scan(form, line.ID_LOT_GLOBAL, code, true);
				Scan(form, line.ID_LOT_GLOBAL, Guid.NewGuid(), false);
				Scan(form, Guid.NewGuid(), Guid.NewGuid(), true);
			}

			Assert.Equal(code, Assert.Single(line.Kiz).ID_KIZ_GLOBAL);
			Assert.Single(act.Items);
		}
	}
}
