using System;
using System.Collections.Generic;

namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// What the checks of one row of a document gave, as one entry of the document's checks:
	/// the row's errors and warnings. It stops the document when one of them does.
	/// </summary>
	public class ItemValidationWarning : IValidationError
	{
		private readonly IValidatableItem _item;
		private readonly List<IValidationError> _itemErrors;

		public ItemValidationWarning(IValidatableItem item, IEnumerable<IValidationError> itemErrors)
		{
			_item = item;
			_itemErrors = new List<IValidationError>(itemErrors);
		}

		public IValidatableItem Item
		{
			get { return _item; }
		}

		/// <summary>
		/// The row's errors and warnings; callers may drop some of them.
		/// </summary>
		public List<IValidationError> ItemErrorsList
		{
			get { return _itemErrors; }
		}

		public IValidationError[] ItemErrors
		{
			get { return _itemErrors.ToArray(); }
		}

		/// <summary>
		/// The row's text and its messages, one a line; null when nothing is left.
		/// </summary>
		public string Message
		{
			get
			{
				if (_itemErrors.Count == 0)
					return null;
				List<string> lines = new List<string>();
				foreach (IValidationError error in _itemErrors)
					lines.Add(error.Message);
				return _item.ItemText + ": " + string.Join(Environment.NewLine, lines.ToArray());
			}
		}

		public ValidationErrorType ErrorType
		{
			get
			{
				foreach (IValidationError error in _itemErrors)
				{
					if (ValidationUtils.IsBlocking(error))
						return ValidationErrorType.Error;
				}
				return ValidationErrorType.Warning;
			}
		}

		public override string ToString()
		{
			return Message;
		}
	}
}
