using System.Globalization;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// Remembers the store the user last saved a document of this type with (in the user's
	/// settings) and puts it into new documents whose store is still empty. The derived feature
	/// says where the document keeps its store; a document with several stores (e.g. a main and a
	/// transit store) tells them apart by storeTypeCheckMode. The user turns the feature off for a
	/// document type with the setting STORE_REMINDER_&lt;document type&gt; = 0.
	/// </summary>
	public abstract class StoreReminderFeature : ObjectControllerFeature
	{
		/// <summary>
		/// The document type (ID_DOCUMENT_TYPE of DIC_DOCUMENT_TYPE).
		/// </summary>
		protected abstract int DocumentTypeId { get; }

		protected abstract string Mnemocode { get; }

		protected abstract long GetStore(object editObject, int storeTypeCheckMode);

		protected abstract void SetStore(object editObject, int storeTypeCheckMode, long idStore);

		/// <summary>
		/// The name the store is remembered under.
		/// </summary>
		protected virtual string StoreNodeName
		{
			get { return "ID_STORE"; }
		}

		/// <summary>
		/// Which of the document's stores the feature keeps.
		/// </summary>
		protected virtual int StoreTypeCheckMode
		{
			get { return 1; }
		}

		/// <summary>
		/// The feature acts on new documents, unless the user turned it off for the document type.
		/// </summary>
		protected bool CanUseFeature(EEditMode editMode)
		{
			if (editMode != EEditMode.Add)
				return false;
			return Utils.RegistryLoad(EnabledKey, "1") != "0";
		}

		protected bool StoreIsEmpty(long idStore)
		{
			return idStore <= 0;
		}

		private string EnabledKey
		{
			get { return "STORE_REMINDER_" + DocumentTypeId.ToString(CultureInfo.InvariantCulture); }
		}

		private string StoreKey(string storeNodeName)
		{
			return EnabledKey + "_" + Mnemocode + "_" + storeNodeName;
		}

		/// <summary>
		/// Puts the remembered store into the document.
		/// </summary>
		protected void LoadStore(object editObject, int storeTypeCheckMode, string storeNodeName)
		{
			long idStore;
			string value = Utils.RegistryLoad(StoreKey(storeNodeName));
			if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out idStore) && !StoreIsEmpty(idStore))
				SetStore(editObject, storeTypeCheckMode, idStore);
		}

		/// <summary>
		/// Remembers the document's store when it differs from the one remembered.
		/// </summary>
		protected virtual void SaveStore(object editObject, int storeTypeCheckMode, string storeNodeName)
		{
			long idStore = GetStore(editObject, storeTypeCheckMode);
			if (StoreIsEmpty(idStore))
				return;
			string value = idStore.ToString(CultureInfo.InvariantCulture);
			if (Utils.RegistryLoad(StoreKey(storeNodeName)) != value)
				Utils.RegistrySave(StoreKey(storeNodeName), value);
		}

		public override void AfterLoad(object editObject, EEditMode editMode)
		{
			if (!CanUseFeature(editMode))
				return;
			if (!StoreIsEmpty(GetStore(editObject, StoreTypeCheckMode)))
				return;
			LoadStore(editObject, StoreTypeCheckMode, StoreNodeName);
		}

		public override void AfterSave(object editObject, EEditMode editMode)
		{
			if (!CanUseFeature(editMode))
				return;
			SaveStore(editObject, StoreTypeCheckMode, StoreNodeName);
		}
	}
}
