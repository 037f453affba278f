using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// Drives the editing of one kind of object (a document or a dictionary entry) from its list:
	/// locks the row, loads the object through the derived controller, shows it in the controller's
	/// edit form, saves it when the user asks, and releases the row when the form closes. The
	/// features added to the controller take part at each step. Operations on a row (process,
	/// delete, restore ...) run through LockableObjectOperation, under the row's lock.
	/// </summary>
	public abstract class BaseObjectController
	{
		private readonly IGridController _gridController;
		private readonly IDataService _dataService;
		private readonly List<ObjectControllerFeature> _features = new List<ObjectControllerFeature>();

		/// <summary>
		/// Whether this controller holds the lock of the row it works on.
		/// </summary>
		protected LockState lockState = LockState.Unlocked;

		/// <summary>
		/// The controller of the list the rows come from; null when the controller works without a
		/// list.
		/// </summary>
		protected BaseObjectController(IGridController gridController)
		{
			_gridController = gridController;
		}

		/// <summary>
		/// isAddFeatures: the controller itself asks the user to save a changed object when the
		/// edit form is closed (MonitorChangesFeatureBase).
		/// </summary>
		protected BaseObjectController(IGridController gridController, bool isAddFeatures)
			: this(gridController)
		{
			if (isAddFeatures)
				AddFeature(new MonitorChangesFeatureBase(this));
		}

		/// <summary>
		/// The rows' locks are taken and released through dataService (null: the default one).
		/// </summary>
		protected BaseObjectController(IDataService dataService, IGridController gridController)
			: this(gridController)
		{
			_dataService = dataService;
		}

		#region What the derived controller says

		/// <summary>
		/// A new edit form for the object (null when the controller has none).
		/// </summary>
		public abstract BaseForm EditForm { get; }

		/// <summary>
		/// Whether the edit form may move to the previous and next rows of the list.
		/// </summary>
		public abstract bool CanNavigate { get; }

		/// <summary>
		/// Whether a row is locked (under LockResourceCode) while it is edited or changed.
		/// </summary>
		public abstract bool Lockable { get; }

		public abstract string LockResourceCode { get; }

		/// <summary>
		/// Whether the user may change the object (e.g. a document not yet processed).
		/// </summary>
		public abstract bool CanModifyObject(IBusinessObject editObject);

		/// <summary>
		/// The object of the row for the edit mode: a new object for a new row, a copy of the row's
		/// object for a copy, the row's object otherwise.
		/// </summary>
		public abstract IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode);

		public abstract void Save(IBusinessObject item);

		#endregion

		#region The list

		public IGridController GridController
		{
			get { return _gridController; }
		}

		/// <summary>
		/// The controller of the list (as GridController).
		/// </summary>
		public IGridController GetGridController()
		{
			return _gridController;
		}

		public virtual bool HasNext
		{
			get { return ListAlive && _gridController.HasNext(); }
		}

		public virtual bool HasPrev
		{
			get { return ListAlive && _gridController.HasPrev(); }
		}

		/// <summary>
		/// Moves the list to the next row and returns it (null when there is none).
		/// </summary>
		protected virtual DataRowItem MoveNext()
		{
			return ListAlive ? _gridController.Next() : null;
		}

		protected virtual DataRowItem MovePrev()
		{
			return ListAlive ? _gridController.Prev() : null;
		}

		/// <summary>
		/// Shows the row's current state in the list.
		/// </summary>
		protected virtual void RefreshGrid(DataRowItem item)
		{
			if (ListAlive && item != null)
				_gridController.RefreshGrid(item);
		}

		private bool ListAlive
		{
			get { return _gridController != null && !_gridController.IsNullOrPluginFormDisposed(); }
		}

		/// <summary>
		/// The row of the object: its keys and text.
		/// </summary>
		public static DataRowItem ToDataRowItem(IBusinessObject obj)
		{
			if (obj == null)
				return null;
			return new DataRowItem(obj.RowId, obj.RowGuid, null, obj.RowText);
		}

		#endregion

		#region Features

		public void AddFeature(ObjectControllerFeature feature)
		{
			if (feature != null && !_features.Contains(feature))
				_features.Add(feature);
		}

		public IList<ObjectControllerFeature> Features
		{
			get { return _features.AsReadOnly(); }
		}

		#endregion

		#region Locks

		/// <summary>
		/// Locks the row under LockResourceCode; a row locked by somebody else gives LockException
		/// (and lockState LockedBefore).
		/// </summary>
		protected void Lock(DataRowItem item)
		{
			if (!Lockable || item == null)
				return;
			try
			{
				RowLock(item).Lock();
				lockState = LockState.Locked;
			}
			catch (LockException)
			{
				lockState = LockState.LockedBefore;
				throw;
			}
		}

		/// <summary>
		/// Releases the row's lock if this controller holds it.
		/// </summary>
		protected void Unlock(DataRowItem item)
		{
			if (!Lockable || item == null)
				return;
			if (lockState == LockState.Locked)
				RowLock(item).Unlock();
			lockState = LockState.Unlocked;
		}

		private MetaBindableLock RowLock(DataRowItem item)
		{
			return _dataService == null
				? new MetaBindableLock(LockResourceCode, item.Guid)
				: new MetaBindableLock(LockResourceCode, item.Guid.ToString(), _dataService);
		}

		private enum LockResult
		{
			Locked,
			ViewOnly,
			Cancel
		}

		/// <summary>
		/// Locks the row; when somebody else holds it, the user decides: take the lock over (and
		/// try again), only look at the object, or give up.
		/// </summary>
		private LockResult TryLock(DataRowItem item)
		{
			while (true)
			{
				try
				{
					Lock(item);
					return LockResult.Locked;
				}
				catch (LockException exception)
				{
					switch (UnlockForm.Show(exception))
					{
						case UnlockOption.TryToUnlock:
							RowLock(item).Unlock();
							continue;
						case UnlockOption.SuggestViewOnly:
							return LockResult.ViewOnly;
						default:
							return LockResult.Cancel;
					}
				}
			}
		}

		/// <summary>
		/// Runs the operation on the row while the row is locked (and releases it afterwards); a
		/// row the user can't lock is left alone.
		/// </summary>
		protected void LockableObjectOperation(LockableObjectOperationDelegate operation, DataRowItem item)
		{
			if (!Lockable || item == null)
			{
				operation(item);
				return;
			}
			if (TryLock(item) != LockResult.Locked)
				return;
			try
			{
				operation(item);
			}
			finally
			{
				Unlock(item);
			}
		}

		#endregion

		#region Editing

		private static bool IsExisting(EEditMode editMode)
		{
			return editMode == EEditMode.Edit || editMode == EEditMode.ForceEdit || editMode == EEditMode.EditCounted;
		}

		/// <summary>
		/// Opens the row's object (a new object for a null row) in the edit form; the form stays
		/// open beside the list.
		/// </summary>
		public void Edit(DataRowItem item, EEditMode editMode)
		{
			BaseForm form = Open(item, editMode);
			if (form != null)
				form.Show();
		}

		/// <summary>
		/// Opens the row's object in the edit form and waits until the form is closed; OK when the
		/// user closed it with OK.
		/// </summary>
		public DialogResult EditDialog(DataRowItem item, EEditMode editMode)
		{
			BaseForm form = Open(item, editMode);
			if (form == null)
				return DialogResult.Cancel;
			return form.ShowDialog();
		}

		/// <summary>
		/// Opens the given object (not loaded from a row, e.g. a document made from another one) in
		/// the edit form; the form stays open beside the list.
		/// </summary>
		public void ObjectEdit(IBusinessObject editObject, EEditMode editMode)
		{
			BaseForm form = Show(editObject, ToDataRowItem(editObject), editMode, editMode == EEditMode.View, false);
			if (form != null)
				form.Show();
		}

		/// <summary>
		/// Opens the given object (not loaded from a row) in the edit form and waits until the form
		/// is closed; item is the object's row afterwards.
		/// </summary>
		public DialogResult ObjectEditDialog(IBusinessObject editObject, EEditMode editMode, out DataRowItem item)
		{
			item = ToDataRowItem(editObject);
			BaseForm form = Show(editObject, item, editMode, editMode == EEditMode.View, false);
			if (form == null)
				return DialogResult.Cancel;
			DialogResult result = form.ShowDialog();
			item = ToDataRowItem(form.EditObject);
			return result;
		}

		private BaseForm Open(DataRowItem item, EEditMode editMode)
		{
			bool readOnly = editMode == EEditMode.View;
			bool locked = false;
			if (Lockable && item != null && IsExisting(editMode))
			{
				switch (TryLock(item))
				{
					case LockResult.Locked:
						locked = true;
						break;
					case LockResult.ViewOnly:
						readOnly = true;
						break;
					default:
						return null;
				}
			}
			try
			{
				IBusinessObject editObject = Load(item, editMode);
				if (editObject == null)
				{
					if (locked)
						Unlock(item);
					return null;
				}
				BaseForm form = Show(editObject, item, editMode, readOnly, locked);
				if (form == null && locked)
					Unlock(item);
				return form;
			}
			catch
			{
				if (locked)
					Unlock(item);
				throw;
			}
		}

		private BaseForm Show(IBusinessObject editObject, DataRowItem item, EEditMode editMode, bool readOnly, bool locked)
		{
			foreach (ObjectControllerFeature feature in _features)
				feature.AfterLoad(editObject, editMode);
			readOnly = readOnly || !CanModifyObject(editObject);
			BaseForm form = EditForm;
			if (form == null)
				return null;
			form.Attach(this, editObject, item, editMode, readOnly, locked);
			foreach (ObjectControllerFeature feature in _features)
				feature.LoadComplete(editObject, readOnly, editMode);
			return form;
		}

		/// <summary>
		/// Saves the form's object: takes the user's input, lets the features and the form check
		/// it, saves it through the derived controller and tells the features. false when the
		/// object is read-only, fails its checks or can't be saved (the user is told why).
		/// </summary>
		internal bool SaveObject(BaseForm form)
		{
			if (!form.CanModify)
				return false;
			IBusinessObject editObject = form.EditObject;
			EEditMode editMode = form.EditMode;
			IBaseFormMethods methods = form as IBaseFormMethods;
			try
			{
				if (methods != null)
					methods.Control2Object(editObject);
				foreach (ObjectControllerFeature feature in _features)
					feature.BeforeValidate(editObject, editMode);
				if (methods != null && !methods.ValidateObject(editObject))
					return false;
				foreach (ObjectControllerFeature feature in _features)
					feature.AfterValidate(editObject, editMode);
				Save(editObject);
				foreach (ObjectControllerFeature feature in _features)
					feature.AfterSave(editObject, editMode);
			}
			catch (OperationCanceledException)
			{
				return false;
			}
			catch (LockException exception)
			{
				ValidationUtils.ShowError(exception.Message);
				return false;
			}

			// A new object is an existing one once saved: it is edited (and locked) further as such.
			DataRowItem item = ToDataRowItem(editObject);
			if (!IsExisting(editMode))
			{
				bool locked = false;
				if (Lockable && item != null && item.Guid != Guid.Empty)
				{
					try
					{
						Lock(item);
						locked = true;
					}
					catch (LockException)
					{
					}
				}
				form.Saved(item, EEditMode.Edit, locked);
			}
			else
			{
				form.Saved(form.Item ?? item, editMode, form.Locked);
			}
			RefreshGrid(form.Item);
			return true;
		}

		/// <summary>
		/// Moves the form to the previous or next row of the list: releases the current row, locks
		/// and loads the other one.
		/// </summary>
		internal void Navigate(BaseForm form, bool forward)
		{
			if (!CanNavigate || !(forward ? HasNext : HasPrev))
				return;
			DataRowItem item = forward ? MoveNext() : MovePrev();
			if (item == null)
				return;
			if (form.Locked)
				Unlock(form.Item);
			bool readOnly = false;
			bool locked = false;
			if (Lockable)
			{
				switch (TryLock(item))
				{
					case LockResult.Locked:
						locked = true;
						break;
					default:
						readOnly = true;
						break;
				}
			}
			IBusinessObject editObject;
			try
			{
				editObject = Load(item, EEditMode.Edit);
			}
			catch
			{
				if (locked)
					Unlock(item);
				throw;
			}
			if (editObject == null)
			{
				if (locked)
					Unlock(item);
				return;
			}
			foreach (ObjectControllerFeature feature in _features)
				feature.AfterLoad(editObject, EEditMode.Edit);
			readOnly = readOnly || !CanModifyObject(editObject);
			form.Attach(this, editObject, item, EEditMode.Edit, readOnly, locked);
			foreach (ObjectControllerFeature feature in _features)
				feature.LoadComplete(editObject, readOnly, EEditMode.Edit);
		}

		internal void OnFormClosing(BaseForm form, FormClosingEventArgs e)
		{
			foreach (ObjectControllerFeature feature in _features)
				feature.EditingFormClosing(form.EditObject, !form.CanModify, form, e);
		}

		internal void OnFormClosed(BaseForm form)
		{
			if (form.Locked)
				Unlock(form.Item);
			if (form.WasSaved)
				RefreshGrid(form.Item);
		}

		#endregion
	}
}
