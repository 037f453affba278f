/*
 * Survey response record: one answer that one contractor gave to one question, tied to a document
 * and a date. The properties map to columns of the same name through data, XML and table-field
 * attributes. ITableEditorItem exposes the GUID and numeric id as row identity, with empty display
 * text.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System;
using System.Xml.Serialization;

namespace ralraRex.Survey.BusinessObjects
{
	[Serializable]
	public class SURVEY_RESPONSE : IBusinessObject, ITableEditorItem
	{
		#region IBusinessObject Members

		[XmlProperty("ID_SURVEY_RESPONSE_GLOBAL")]
		[TableField]
		[DataProperty("ID_SURVEY_RESPONSE_GLOBAL")]
		public System.Guid ID_SURVEY_RESPONSE_GLOBAL { get; set; }

		[DataProperty("ID_SURVEY_RESPONSE")]
		[XmlProperty("ID_SURVEY_RESPONSE")]
		[TableField]
		public long ID_SURVEY_RESPONSE { get; set; }
		[TableField]
		[DataProperty("ID_SURVEY_QUESTION")]
		[XmlProperty("ID_SURVEY_QUESTION")]
		public long ID_SURVEY_QUESTION { get; set; }
		/// <summary>
		/// Nullable, so a response can be stored for a question with no chosen answer.
		/// </summary>
		[DataProperty("ID_SURVEY_ANSWER")]
		[XmlProperty("ID_SURVEY_ANSWER")]
		[TableField]
		public long? ID_SURVEY_ANSWER { get; set; }
		[TableField]
		[DataProperty("ID_CONTRACTOR_GLOBAL")]
		[XmlProperty("ID_CONTRACTOR_GLOBAL")]
		public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
		[XmlProperty("ID_DOCUMENT_GLOBAL")]
		[DataProperty("ID_DOCUMENT_GLOBAL")]
		[TableField]
		public System.Guid ID_DOCUMENT_GLOBAL { get; set; }
		[TableField]
		[XmlProperty("DATE")]
		[DataProperty("DATE")]
		public DateTime DATE { get; set; }

		#endregion

		#region Implementation of ITableEditorItem

		public Guid RowGuid
		{
			get { return ID_SURVEY_RESPONSE_GLOBAL; }
		}

		public long RowId
		{
			get { return ID_SURVEY_RESPONSE; }
		}

		/// <summary>
		/// Returns an empty string, not null, since a response has no text of its own.
		/// </summary>
		public string RowText
		{
			get { return ""; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Only the global GUID is filled in; the numeric ids stay 0 and DATE stays
		/// DateTime.MinValue until set.
		/// </summary>
		public SURVEY_RESPONSE()
		{
			this.ID_SURVEY_RESPONSE_GLOBAL = Guid.NewGuid();
		}

		/// <summary>
		/// Runs the parameterless constructor first for the fresh GUID, then copies every argument,
		/// including a null answerId.
		/// </summary>
		public SURVEY_RESPONSE(long questionId, long? answerId, Guid contractorGuid, Guid documentGuid, DateTime date)
			: this()
		{
			this.ID_SURVEY_QUESTION = questionId;
			this.ID_SURVEY_ANSWER = answerId;
			this.ID_CONTRACTOR_GLOBAL = contractorGuid;
			this.ID_DOCUMENT_GLOBAL = documentGuid;
			this.DATE = date;
		}

		#endregion
	}
}
