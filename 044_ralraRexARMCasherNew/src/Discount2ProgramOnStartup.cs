/*
 * Holds the data exchanged by the discount market act code: an act row mapped from stored
 * procedure columns, and the lists that restrict lot selection for an act.
 */
using System;
using ralraRex.ARMBusinessLogic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasherNew
{
	public class Discount2ProgramOnStartup
	{
		[DataProperty("ID_DISCOUNT2_PROGRAM_GLOBAL")]
		public Guid IdDiscount2ProgramGlobal { get; set; }

		[DataProperty("NAME")]
		public string Name { get; set; }

		[DataProperty("DESCRIPTION")]
		public string Description { get; set; }
	}

	public class Discount2ProgramOnStartupLotSelectorParams
	{
		public long[] Goods { get; private set; }

		public long[] Groups { get; private set; }

		public Guid[] Classifiers { get; private set; }

		public bool Undivided { get; private set; }

		public Discount2ProgramOnStartupLotSelectorParams(long[] goods, long[] groups, Guid[] classifiers, bool undivided)
		{
			Goods = goods;
			Groups = groups;
			Classifiers = classifiers;
			Undivided = undivided;
		}

		public bool Empty
		{
			// Undivided is not counted, so parameters with only that flag set are still empty. All
			// three arrays must be non-null, as the reader always supplies.
			get { return Goods.Length == 0 && Groups.Length == 0 && Classifiers.Length == 0; }
		}
	}
}
