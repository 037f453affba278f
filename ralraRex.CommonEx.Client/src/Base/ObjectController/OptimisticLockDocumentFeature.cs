using System;
using System.Data;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// Keeps the user from overwriting a document somebody else saved meanwhile: the document's
	/// timestamp is taken when the form shows it and compared before the user's save is checked;
	/// when it changed, the save is refused.
	/// </summary>
	public class OptimisticLockDocumentFeature : ObjectControllerFeature
	{
		private bool _tracking;
		private long _timestamp;

		/// <summary>
		/// The document's timestamp in the database; by default read by its global id.
		/// </summary>
		public virtual long LoadTimestamp(object editObject)
		{
			return GetTimestamp(((IBusinessObject)editObject).RowGuid);
		}

		/// <summary>
		/// The timestamp (version) the database keeps for the document of this global id; 0 when it
		/// has none.
		/// </summary>
		protected static long GetTimestamp(Guid idDocumentGlobal)
		{
			object value = CustomDataService.ExecStoredProc("USP_DOCUMENT_GET_TIMESTAMP",
				CustomDataService.CreateSqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier, idDocumentGlobal)).AsScalar();
			return value == null || value == DBNull.Value ? 0L : Convert.ToInt64(value);
		}

		private static bool IsExisting(EEditMode editMode)
		{
			return editMode == EEditMode.Edit || editMode == EEditMode.ForceEdit || editMode == EEditMode.EditCounted;
		}

		public override void LoadComplete(object editObject, bool isReadOnly, EEditMode editMode)
		{
			_tracking = !isReadOnly && IsExisting(editMode);
			if (_tracking)
				_timestamp = LoadTimestamp(editObject);
		}

		/// <summary>
		/// Refuses the save (the user is told, the save stops) when the document was saved by
		/// somebody else since it was shown.
		/// </summary>
		public override void BeforeValidate(object editObject, EEditMode editMode)
		{
			if (!_tracking)
				return;
			if (LoadTimestamp(editObject) != _timestamp)
			{
				ValidationUtils.ShowError("Документ был изменён другим пользователем после того, как вы его открыли. " +
					"Сохранение невозможно: закройте документ и откройте его снова.");
				throw new OperationCanceledException();
			}
		}

		/// <summary>
		/// The user's own save changes the timestamp: the new one is kept for the next save.
		/// </summary>
		public override void AfterSave(object editObject, EEditMode editMode)
		{
			_tracking = true;
			_timestamp = LoadTimestamp(editObject);
		}
	}
}
