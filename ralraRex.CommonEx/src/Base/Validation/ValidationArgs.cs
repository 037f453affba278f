using System;
using System.Collections.Generic;

namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// One run of checks over an item: the item, the field checked (none for the whole row) and
	/// the errors and warnings the checks gave. A check that passed (no message) is not kept.
	/// </summary>
	public class ValidationArgs : EventArgs
	{
		private readonly object _item;
		private readonly string _fieldName;
		private readonly List<IValidationError> _errors = new List<IValidationError>();

		/// <summary>
		/// Checks of the whole item (row level).
		/// </summary>
		public ValidationArgs(object item)
		{
			_item = item;
		}

		/// <summary>
		/// Checks of one field of the item (field level).
		/// </summary>
		public ValidationArgs(object item, string fieldName)
		{
			_item = item;
			_fieldName = fieldName;
		}

		public object Item
		{
			get { return _item; }
		}

		public string FieldName
		{
			get { return _fieldName; }
		}

		public ValidationLevel Level
		{
			get { return _fieldName == null ? ValidationLevel.Row : ValidationLevel.Field; }
		}

		/// <summary>
		/// Set when the run only informs (e.g. on saving rather than processing): a check that
		/// would stop the document may report a warning instead.
		/// </summary>
		public bool OnlyWarn { get; set; }

		/// <summary>
		/// The errors and warnings gathered so far, in the order they were added.
		/// </summary>
		public IValidationError[] Errors
		{
			get { return _errors.ToArray(); }
		}

		/// <summary>
		/// The gathered errors and warnings themselves; callers may drop some of them.
		/// </summary>
		public List<IValidationError> ErorrsList
		{
			get { return _errors; }
		}

		/// <summary>
		/// Keeps the result of a check if it has a message; a passed check (null or empty
		/// message) is dropped.
		/// </summary>
		public void AddError(IValidationError error)
		{
			if (error == null || string.IsNullOrEmpty(error.Message))
				return;
			_errors.Add(error);
		}
	}
}
