/*
 * Entity Framework mapping of a view row, keyed by a numeric id with a global Guid alongside it.
 * Each row carries its parent's text, a skip flag, a position, and an optional date range and
 * deletion date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ralraRex.EntityFramework.Entities
{
	/// <summary>
	/// Вопрос анкеты (представление MV_SURVEY_QUESTION, с текстом родительского вопроса).
	/// </summary>
	[Table("MV_SURVEY_QUESTION")]
	public class MV_SURVEY_QUESTION
	{
		[Key]
		public long ID_SURVEY_QUESTION { get; set; }

		public Guid ID_SURVEY_QUESTION_GLOBAL { get; set; }

		/// <summary>
		/// The parent link is stored both as a numeric id and as a Guid, and each is nullable.
		/// </summary>
		public long? ID_SURVEY_QUESTION_PARENT { get; set; }

		public Guid? ID_SURVEY_QUESTION_PARENT_GLOBAL { get; set; }

		public string TEXT { get; set; }

		public string PARENT_TEXT { get; set; }

		public bool CAN_SKIP { get; set; }

		public int POS { get; set; }

		public DateTime? DATE_FROM { get; set; }

		public DateTime? DATE_TO { get; set; }

		public DateTime? DATE_DELETED { get; set; }
	}
}
