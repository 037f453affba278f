using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client
{
	/// <summary>
	/// Remembers the last sender stores used for document type 37. Mode 1 is the main store and
	/// mode 4 is the transit store.
	/// </summary>
	internal class StoreReminderFeatureInterfirmMoving : StoreReminderFeature
	{
		protected override int StoreTypeCheckMode
		{
			get { return 1; }
		}

		protected override int DocumentTypeId
		{
			get { return 37; }
		}

		protected override string Mnemocode
		{
			get { return @"INTERFIRM_MOVING"; }
		}

		public override void AfterLoad(object editObject, ralraRex.MetaData.Core.EEditMode editMode)
		{
			// если свойство включения фичи не отмечено в настройках - выходим
			if (!CanUseFeature(editMode))
			{
				return;
			}

			// если склад задан - выходим
			if (!StoreIsEmpty(GetStore(editObject, 1)))
			{
				return;
			}

			// фактический склад - при загрузке запоминаем
			LoadStore(editObject, 1, @"ID_STORE_MAIN");

			// фактический транзит - при загрузке запоминаем
			LoadStore(editObject, 4, @"ID_STORE_TRANSIT");
		}

		public override void AfterSave(object editObject, ralraRex.MetaData.Core.EEditMode editMode)
		{
			// если свойство включения фичи не отмечено в настройках - выходим
			if (!CanUseFeature(editMode))
			{
				return;
			}

			// фактический склад - при сохранении сравниваем с первоначальным
			SaveStore(editObject, 1, @"ID_STORE_MAIN");

			// фактический транзит - при сохранении сравниваем с первоначальным
			SaveStore(editObject, 4, @"ID_STORE_TRANSIT");
		}

		/// <summary>
		/// Only modes 1 and 4 are supported, and any other mode throws. Both map to the FROM
		/// stores, never the TO stores.
		/// </summary>
		protected override long GetStore(object editObject, int storeTypeCheckMode)
		{
			// фактический склад
			if (storeTypeCheckMode == 1)
			{
				return ((INTERFIRM_MOVING)editObject).ID_STORE_FROM_MAIN;
			}

			// фактический транзит
			if (storeTypeCheckMode == 4)
			{
				return ((INTERFIRM_MOVING)editObject).ID_STORE_FROM_TRANSIT;
			}

			throw new ArgumentException(@"storeTypeCheckMode");
		}

		protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
		{
			// фактический склад
			if (storeTypeCheckMode == 1)
			{
				((INTERFIRM_MOVING)editObject).ID_STORE_FROM_MAIN = idStore;
				return;
			}

			// фактический транзит
			if (storeTypeCheckMode == 4)
			{
				((INTERFIRM_MOVING)editObject).ID_STORE_FROM_TRANSIT = idStore;
				return;
			}

			throw new ArgumentException(@"storeTypeCheckMode");
		}
	}
}
