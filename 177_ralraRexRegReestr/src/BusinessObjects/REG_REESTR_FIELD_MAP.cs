/*
 * Pairs one import field with a column position for editing the column mapping. A negative
 * position means the field is not mapped, and FieldDescr supplies the display label for the field.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.RegReestr.BusinessObjects;

namespace ralraRex.RegReestr.BusinessObjects
{
	public class REG_REESTR_FIELD_MAP : ITableEditorItem
	{
		private RegReestrImportField field;
		private int position;

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		public RegReestrImportField Field
		{
			get { return field; }
		}

		public bool HasValue
		{
			get
			{
				return position >= 0;
			}
			// Setting true keeps a non-negative position or resets a negative one to 0. Setting
			// false stores -1.
			set
			{
				if (value && position < 0) position = 0;
				if (!value) position = -1;

				position = value ? (position < 0 ? 0 : position) : -1;
			}
		}
		
		public string FieldDescr
		{
			get
			{
				return new RegReestrImportFieldDescription(field).Description;
			}
		}

		public REG_REESTR_FIELD_MAP()
		{

		}

		public REG_REESTR_FIELD_MAP(RegReestrImportField field, int position)
		{
			this.field = field;
			this.position = position;
		}
	}
}
