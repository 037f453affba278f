/*
 * Holds one dictionary entry, by id and name, together with a validating list of external codes
 * bound to it. The parameterless constructor creates that list with ValidateCodes as its callback.
 * The full constructor chains to it first and then copies in the supplied codes.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.GoodsConcurrence;

namespace ExtRefSystemExport.BusinessObjects
{
	[Serializable]
	public class BIND_DESCRIPTION_ITEM : ITableEditorItem
	{
		private long id_dict;
		private string name;
		private string customData;
		private ValidatableList<CodeString> codes;

		public string CustomData 
		{
			get
			{
				return customData;
			}
			set
			{
				customData = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Keywords are split from the name on first read and then reused. The name is set only in
		/// the constructor, so the cached split stays current.
		/// </summary>
		private string[] _keywords;

		public string[] Keywords
		{
			get
			{
				if(_keywords == null)
				{
					_keywords = Concurence.SplitIntoKeywords(this.name);
				}
				return _keywords;
			}
		}

		public ValidatableList<CodeString> Codes
		{
			get
			{
				return codes;
			}
		}

		public long Id_dict
		{
			get
			{
				return id_dict;
			}
		}

		public BIND_DESCRIPTION_ITEM(long id_dict, string name, List<CodeString> codes)
			:this()
		{
			{
				this.id_dict = id_dict;
				this.name = name;
				// This relies on this() having already created the list. A null codes argument
				// throws here.
				foreach(CodeString code in codes)
				{
					this.codes.Add(code);
				}
			}
		}

		private void ValidateCodes(object sender, ValidationArgs e)
		{
			// Only item-level validation goes on to the checks below; view-level and every other
			// level return without adding an error.
			switch(e.Level)
			{
				case ValidationLevel.Item:
					break;
				case ValidationLevel.View:
					return;
				default:
					return;
			}
			// For the Value field an error object is always added. Its message is filled only when
			// that code's Name is empty; otherwise Message stays null.
			if(e.FieldName == "Value")
			{
				e.AddError(new EmptyNameValidationError((CodeString) e.Item));
			}
		}

		private class EmptyNameValidationError : ValidationError
		{
			private string message;

			public EmptyNameValidationError(CodeString item)
			{
				if(String.IsNullOrEmpty(item.Name))
				{
					message = "Сопоставление не найдено";
				}
			}

			public override string Message
			{
				get
				{
					return message;
				}
			}

		}

		public BIND_DESCRIPTION_ITEM()
			:base()
		{
			codes = new ValidatableList<CodeString>(ValidateCodes);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			BIND_DESCRIPTION_ITEM bdi = obj as BIND_DESCRIPTION_ITEM;
			if(bdi != null)
			{
				// Two items are equal when their dictionary ids match, whatever their names or
				// codes.
				return bdi.id_dict == this.id_dict;
			}
			return base.Equals(obj);
		}

		public void ToXml(XmlNode node)
		{
		}
	}
}
