/*
 * Survey answer record: one answer option that belongs to one question. It holds a global GUID, a
 * numeric id, the owning question's id and its text. Each property is tagged for data, XML and
 * table-field mapping under the same column name. ITableEditorItem exposes the GUID, id and text
 * as row identity and display text.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System;
using System.Xml.Serialization;

namespace ralraRex.Survey.BusinessObjects
{
	[Serializable]
	public class SURVEY_ANSWER : IBusinessObject, ITableEditorItem
	{
		/// <summary>
		/// Chains to the parameterless constructor first, so the answer also gets a fresh GUID and
		/// default text before the owning question id is set.
		/// </summary>
		public SURVEY_ANSWER(long questionId)
			: this()
		{
			this.ID_SURVEY_QUESTION = questionId;
		}
		
		/// <summary>
		/// Each new answer gets its own GUID, so two unsaved answers never share a RowGuid.
		/// </summary>
		public SURVEY_ANSWER()
		{
			this.ID_SURVEY_ANSWER_GLOBAL = Guid.NewGuid();
			// Starts with placeholder text so ToString and RowText return readable text for a new
			// answer.
			TEXT = "Ответ на вопрос";
		}
		
		#region Overrides of Object
		
		public override string ToString()
		{
			return this.TEXT;
		}

		#endregion

		#region IBusinessObject Members

		[DataProperty("ID_SURVEY_ANSWER_GLOBAL")]
		[XmlProperty("ID_SURVEY_ANSWER_GLOBAL")]
		[TableField]
		public System.Guid ID_SURVEY_ANSWER_GLOBAL { get; set; }


		/// <summary>
		/// Numeric id left at 0 until assigned elsewhere; RowId returns it unchanged.
		/// </summary>
		[TableField]
		[DataProperty("ID_SURVEY_ANSWER")]
		[XmlProperty("ID_SURVEY_ANSWER")]
		public long ID_SURVEY_ANSWER { get; set; }
		[DataProperty("ID_SURVEY_QUESTION")]
		[XmlProperty("ID_SURVEY_QUESTION")]
		[TableField]
		public long ID_SURVEY_QUESTION { get; set; }
		[DataProperty("TEXT")]
		[XmlProperty("TEXT")]
		[TableField]
		public string TEXT { get; set; }

		#endregion

		#region Implementation of ITableEditorItem

	    public Guid RowGuid
	    {
	        get { return ID_SURVEY_ANSWER_GLOBAL; }
	    }

	    public long RowId
	    {
	        get { return ID_SURVEY_ANSWER; }
	    }

	    public string RowText
	    {
	        get { return TEXT; }
	    }

	    #endregion
	}
}
