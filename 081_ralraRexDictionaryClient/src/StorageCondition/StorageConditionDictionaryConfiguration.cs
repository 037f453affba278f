/*
 * Supplies the storage-condition dictionary actions with their edit form and their business logic
 * object. The business logic object is fetched lazily and then cached for the lifetime of this
 * configuration.
 */
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.Dictionary.Client.StorageCondition
{
	class StorageConditionDictionaryConfiguration : DictionaryActionConfiguration
	{
		private STORAGE_CONDITION_BL businessLogicInterface;

		public StorageConditionDictionaryConfiguration()
		{
		}

		public override DialogBase CreateNewEditForm()
		{
			// Each call returns a new form.
			return new StorageConditionForm();				
		}

		public override IDictionaryBL BusinessLogicInterface
		{
			get
			{
				// The first access fetches the object from BLProvider. Later accesses on the same
				// instance reuse it.
				if (businessLogicInterface == null)
				{
					businessLogicInterface = (STORAGE_CONDITION_BL)BLProvider.Instance.GetBL(typeof(STORAGE_CONDITION_BL));
				}

				return businessLogicInterface;
			}
		}
	}
}
