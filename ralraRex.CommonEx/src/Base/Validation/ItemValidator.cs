using System;
using System.Collections.Generic;

namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// Runs the checks of one row for the grid (IDataErrorInfo): the messages of one field, or of
	/// the whole row. The row's checks are the handler its list gave it; a row outside a list has
	/// none.
	/// </summary>
	public class ItemValidator
	{
		private readonly IValidatableItem _item;

		public ItemValidator(IValidatableItem item)
		{
			_item = item;
		}

		/// <summary>
		/// The messages of the field's checks, one a line; empty when the field passed.
		/// </summary>
		public string this[string fieldName]
		{
			get { return GetText(Validate(fieldName)); }
		}

		/// <summary>
		/// The messages of the row's checks, one a line; empty when the row passed.
		/// </summary>
		public string Error
		{
			get { return GetText(Validate(null)); }
		}

		/// <summary>
		/// Runs the checks of the field (of the whole row when fieldName is null).
		/// </summary>
		public ValidationArgs Validate(string fieldName)
		{
			ValidationArgs args = fieldName == null ? new ValidationArgs(_item) : new ValidationArgs(_item, fieldName);
			ValidationHandler handler = _item.ValidationHandler;
			if (handler != null)
				handler(_item, args);
			return args;
		}

		private static string GetText(ValidationArgs args)
		{
			List<string> messages = new List<string>();
			foreach (IValidationError error in args.ErorrsList)
			{
				if (!messages.Contains(error.Message))
					messages.Add(error.Message);
			}
			return string.Join(Environment.NewLine, messages.ToArray());
		}
	}
}
