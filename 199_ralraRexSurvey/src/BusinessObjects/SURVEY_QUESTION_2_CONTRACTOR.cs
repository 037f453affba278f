/*
 * Plain link record pairing a question's global GUID with a contractor's global GUID and name,
 * carrying no mapping attributes.
 */
namespace ralraRex.Survey.BusinessObjects
{
	public class SURVEY_QUESTION_2_CONTRACTOR
	{
		public System.Guid ID_SURVEY_QUESTION_2_CONTRACTOR_GLOBAL { get; set; }

		public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }

		public System.Guid ID_SURVEY_QUESTION_GLOBAL { get; set; }

		public string CONTRACTORS_NAME { get; set; }

		
		public SURVEY_QUESTION_2_CONTRACTOR() {}
	}
}
