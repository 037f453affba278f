/*
 * Represents one external code value with an optional display name and serves as a table editor
 * row. Each instance creates its own ItemValidator over itself, and both the IDataErrorInfo
 * indexer and the Error property delegate to that validator. The validation handler is only
 * stored, and it can be reached only through the explicit IValidatableItem property.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx.Base.Validation;
using System.ComponentModel;


namespace ExtRefSystemExport.BusinessObjects
{
	[Serializable]
	public class CodeString : ITableEditorItem, IDataErrorInfo, IValidatableItem
	{
		private string value;
		private string name;
		private ItemValidator itemValidator;
		private ValidationHandler validationHandler;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}
		public CodeString()
		{
			// Value starts empty rather than null, so ToString and ItemText return an empty string
			// for a new instance.
			value = String.Empty;
			itemValidator = new ItemValidator(this);
		}
		public CodeString(string value)
			:this()
		{
			{
				this.value = value;
			}
		}

		public override string ToString()
		{
			return value;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			CodeString codeString = obj as CodeString;
			if(codeString != null)
			{
				// Equality compares only the Value text, using an ordinal, case-sensitive
				// comparison. A null Value on the other object throws here.
				return codeString.Value.Equals(value);
			}
			return base.Equals(obj);
		}

		public string this[string columnName]
		{
			get
			{
				return itemValidator[columnName];
			}
		}

		public string Error
		{
			get
			{
				return itemValidator.Error;
			}
		}
		ValidationHandler IValidatableItem.ValidationHandler
		{
			get
			{
				return validationHandler;
			}
			set
			{
				validationHandler = value;
			}
		}

		public string ItemText
		{
			get
			{
				return Value;
			}
		}

		public ItemValidator Validator
		{
			get
			{
				return itemValidator;
			}
		}
	}
}
