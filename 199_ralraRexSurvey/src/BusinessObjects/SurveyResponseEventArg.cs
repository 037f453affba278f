/*
 * Carries one question and the contractor and document ids to OnSurveyResponse handlers. Handlers
 * add answers to Responses and may set Skip.
 */
using System;
using System.Collections.Generic;
namespace ralraRex.Survey.BusinessObjects
{
    public class SurveyResponseEventArg
    {
        private List<SURVEY_RESPONSE> _responses = new List<SURVEY_RESPONSE>();
        public SurveyResponseEventArg(SURVEY_QUESTION q)
        {
            Question = q;
        }
        public SURVEY_QUESTION Question { get; private set; }
        public List<SURVEY_RESPONSE> Responses
        {
            get { return _responses; }
        }
        public bool CanSkip { get; set; }
        public Guid ContractorGuid { get; set; }
        public Guid DocumentGuid { get; set; }
        /// <summary>
        /// When true, the caller treats the question as unanswered and skips its sub-questions.
        /// </summary>
        public bool Skip { get; set; }
    }
}
