using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Base.ObjectController
{
	/// <summary>
	/// Holds the reserve of an edited document (see DocumentReserve): when the form shows the
	/// document its rows are reserved, each change of a row changes its reserve, a save keeps the
	/// reserve, and closing the form without saving puts back the reserve the document held
	/// before.
	/// </summary>
	public class DocumentReserveFeature : ObjectControllerFeature
	{
		private readonly DocumentReserve _reserver;
		private List<DocReserveItem> _reserved;
		private bool _active;

		public DocumentReserveFeature()
			: this(new DocumentReserve())
		{
		}

		public DocumentReserveFeature(DocumentReserve reserver)
		{
			_reserver = reserver;
		}

		public DocumentReserve Reserver
		{
			get { return _reserver; }
		}

		/// <summary>
		/// The timestamp of the document the reserve is held for.
		/// </summary>
		public long Ts { get; protected set; }

		/// <summary>
		/// The feature works on reserving documents.
		/// </summary>
		public override bool IsEnabled(object editObject)
		{
			return editObject is IReserveDoc;
		}

		public override void LoadComplete(object editObject, bool isReadOnly, EEditMode editMode)
		{
			_active = !isReadOnly && IsEnabled(editObject);
			if (!_active)
				return;
			Ts = _reserver.GetTimestamp(editObject);
			_reserved = _reserver.ActualReserve(editObject, Ts);
		}

		/// <summary>
		/// Reserves the row's quantity; returns the quantity reserved (the row's ACCESSIBLE becomes
		/// what is left of its lot for it); nothing is reserved when the document isn't reserving.
		/// </summary>
		public decimal UpdReserve(IReserveDoc editObject, IReserveDocItem item)
		{
			if (!_active || !IsEnabled(editObject))
				return item.ACCESSIBLE;
			return _reserver.UpdReserve(editObject.IdDocGlobal, item, Ts);
		}

		/// <summary>
		/// Releases the reserve of the rows (removed from the document).
		/// </summary>
		public void DelReserve(IReserveDoc editObject, List<IReserveDocItem> items)
		{
			if (!_active || !IsEnabled(editObject))
				return;
			_reserver.DelReserve(editObject.IdDocGlobal, items, Ts);
		}

		/// <summary>
		/// The document that holds the row's marking code in its reserve; null when none does.
		/// </summary>
		public Guid? CheckKizInReserve(IReserveDocItem item)
		{
			return _reserver.CheckKizInReserve(item);
		}

		/// <summary>
		/// The saved rows are the reserve to keep.
		/// </summary>
		public override void AfterSave(object editObject, EEditMode editMode)
		{
			if (!IsEnabled(editObject))
				return;
			Ts = _reserver.GetTimestamp(editObject);
			_reserved = _reserver.ActualReserve(editObject, Ts);
			_active = true;
		}

		/// <summary>
		/// The form closes: the reserve goes back to what was saved last.
		/// </summary>
		public override void EditingFormClosing(object editObject, bool isReadOnly, Form editingForm, FormClosingEventArgs e)
		{
			if (e.Cancel || !_active || !IsEnabled(editObject))
				return;
			_reserver.RevertReserve(editObject, _reserved, Ts);
			_active = false;
		}
	}
}
