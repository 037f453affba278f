/*
 * Survey question record with mapped scalar columns and three in-memory collections: answers,
 * nested questions and contractor rows. Each column property carries data, XML and table-field
 * attributes under the same name, except PARENT_TEXT, which has no XML attribute. The numeric and
 * GUID parent ids tie a question to a parent question. The RowGuid, RowId and RowText members give
 * the same row identity as SURVEY_ANSWER.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System.Xml.Serialization;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Survey.BusinessObjects
{
    [Serializable]
    public class SURVEY_QUESTION : IBusinessObject
    {
        /// <summary>
        /// The three collections are created once and never replaced, so callers add to or clear
        /// the list returned by each getter.
        /// </summary>
        private readonly List<SURVEY_ANSWER> _answers = new List<SURVEY_ANSWER>();
        private readonly List<SURVEY_QUESTION> _questions = new List<SURVEY_QUESTION>();
		private readonly List<DataRowItem> _contractorsItems = new List<DataRowItem>();

		/// <summary>
		/// A new question gets a fresh GUID, no end date, empty text and CAN_SKIP false. DATE_FROM
		/// stays null, and EDIT_TYPE and both parent ids stay at their defaults (0 and empty GUID).
		/// </summary>
		public SURVEY_QUESTION()
		{
			this.ID_SURVEY_QUESTION_GLOBAL = Guid.NewGuid();
			this.DATE_TO = null;
		    // Empty rather than null, so ToString and RowText return "" for a new question.
		    this.TEXT = string.Empty;
		    this.CAN_SKIP = false;
		}

		#region Overrides of Object

		public override string ToString()
		{
			return this.TEXT;
		}

		#endregion

		#region IBusinessObject Members

		[DataProperty("ID_SURVEY_QUESTION_GLOBAL")]
		[XmlProperty("ID_SURVEY_QUESTION_GLOBAL")]
		[TableField]
        public System.Guid ID_SURVEY_QUESTION_GLOBAL { get; set; }

        [DataProperty("ID_SURVEY_QUESTION")]
		[XmlProperty("ID_SURVEY_QUESTION")]
        [TableField]
        public long ID_SURVEY_QUESTION { get; set; }
        [DataProperty("ID_SURVEY_QUESTION_PARENT")]
		[XmlProperty("ID_SURVEY_QUESTION_PARENT")]
        [TableField]
        public long ID_SURVEY_QUESTION_PARENT { get; set; }
        [DataProperty("ID_SURVEY_QUESTION_PARENT_GLOBAL")]
		[XmlProperty("ID_SURVEY_QUESTION_PARENT_GLOBAL")]
		[TableField]
		public System.Guid ID_SURVEY_QUESTION_PARENT_GLOBAL { get; set; }
        [DataProperty("TEXT")]
		[XmlProperty("TEXT")]
        [TableField]
        public string TEXT { get; set; }
        /// <summary>
        /// Unlike the other columns, this has no XmlProperty attribute, only the data and
        /// table-field tags.
        /// </summary>
        [DataProperty("PARENT_TEXT")]
        [TableField]
        public string PARENT_TEXT { get; set; }
        /// <summary>
        /// Both dates are nullable; null means no bound is set on that side.
        /// </summary>
        [DataProperty("DATE_TO")]
		[XmlProperty("DATE_TO")]
        [TableField]
        public DateTime? DATE_TO { get; set; }
        [DataProperty("DATE_FROM")]
		[XmlProperty("DATE_FROM")]
        [TableField]
        public DateTime? DATE_FROM { get; set; }
        [DataProperty("CAN_SKIP")]
		[XmlProperty("CAN_SKIP")]
        [TableField]
        public bool CAN_SKIP { get; set; }
        [DataProperty("EDIT_TYPE")]
		[XmlProperty("EDIT_TYPE")]
        [TableField]
        public int EDIT_TYPE { get; set; }
        /// <summary>
        /// Answers, child questions and contractor rows are tagged only for XML, not as data or
        /// table fields.
        /// </summary>
        [XmlProperty("ANSWER")]
        public List<SURVEY_ANSWER> Answers
        {
            get { return _answers; }
        }

        [XmlProperty("QUESTION")]
        public List<SURVEY_QUESTION> Questions
        {
            get { return _questions; }
        }
        [XmlProperty("CONTRACTOR")]
        public List<DataRowItem> ContractorsItems
		{
			get { return _contractorsItems; }
		}

	    #endregion

	    #region Row identification

	    public Guid RowGuid
	    {
	        get { return ID_SURVEY_QUESTION_GLOBAL; }
	    }

	    public long RowId
	    {
	        get { return ID_SURVEY_QUESTION; }
	    }

	    public string RowText
	    {
	        get { return TEXT; }
	    }

	    #endregion
	}
}
