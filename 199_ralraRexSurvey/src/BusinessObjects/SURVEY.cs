/*
 * Runs a survey for one contractor and document. It loads the settings and the active questions
 * for that contractor, then asks the user whether to take part. It then walks a fixed number of
 * top-level questions in rotation, starting after the one stored in the registry. Answers come
 * through the OnSurveyResponse event, or as empty responses when the user declined, and every
 * response is saved.
 */
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Client.Core.Constants;
using System.Xml;
 
namespace ralraRex.Survey.BusinessObjects
{
    public class SURVEY
    {
        private SurveySettings surveySettings;
	
        public Guid ID_CONTRACTOR_GLOBAL { get; private set; }
        public Guid ID_DOCUMENT_GLOBAL { get; private set; }

        /// <summary>
        /// Subscribers answer by filling the argument's Responses and Skip. With no subscriber,
        /// nothing is saved and the question counts as answered.
        /// </summary>
        public event SurveyResponseEvent OnSurveyResponse;

        private SurveyBl surveyBl = new SurveyBl();
        private List<SURVEY_QUESTION> _questions = new List<SURVEY_QUESTION>();
        public SURVEY(Guid contractorGuid, Guid documentGuid)
        {
            ID_CONTRACTOR_GLOBAL = contractorGuid;
            ID_DOCUMENT_GLOBAL = documentGuid;
        }

        protected SurveyResponseEventArg GetUserResponse(SURVEY_QUESTION q, bool canSkip)
        {
            var e = new SurveyResponseEventArg(q);
            e.ContractorGuid = ID_CONTRACTOR_GLOBAL;
            e.DocumentGuid = ID_DOCUMENT_GLOBAL;
            e.CanSkip = canSkip;

            if (this.OnSurveyResponse != null)
            {
                this.OnSurveyResponse(this, e);
            }

            return e;
        }
		
        protected SurveyResponseEventArg GetEmptyResponce(SURVEY_QUESTION q)
        {
            SurveyResponseEventArg e = new SurveyResponseEventArg(q)
            {
                ContractorGuid = ID_CONTRACTOR_GLOBAL,
                DocumentGuid = ID_DOCUMENT_GLOBAL
            };
            e.Responses.Add(new SURVEY_RESPONSE(q.ID_SURVEY_QUESTION, null, e.ContractorGuid, e.DocumentGuid, DateTime.Now));
            return e;
        }

        /// <summary>
        /// Обработать вопрос. Возвращает false если вопрос обработать не удалось
        /// </summary>
        protected virtual bool HandleQuestion(SURVEY_QUESTION q, bool canSkip, bool isSurveyCancelled = false)
        {
            // A declined survey never raises the event. Each question gets one response with a
            // null value, and because Skip stays false, sub-questions are processed too.
            var e = isSurveyCancelled ? GetEmptyResponce(q) : GetUserResponse(q, canSkip);

            foreach (var item in e.Responses)
            {
                SurveyBl.SaveResponse(item);
            }

            return !e.Skip;
        }

        /// <summary>
        /// Returns the question after the given one, wrapping from last to first; an unknown id
        /// also gives the first. With A, B, C: B gives C, and C gives A.
        /// </summary>
        public SURVEY_QUESTION NextActiveQuestion(Guid currentQuestionGuid)
        {
            int i = 0;
            foreach (var item in _questions)
            {
                if (item.ID_SURVEY_QUESTION_GLOBAL == currentQuestionGuid)
                {
                    return (i + 1) >= _questions.Count ? _questions.FirstOrDefault() : _questions[i + 1];
                }
                i++;
            }
            return _questions.FirstOrDefault();
        }

        public void Start()
        {
            LoadSettings();
            
            if (!surveySettings.ENABLED) return;
            
            _questions.AddRange(SurveyBl.LoadActiveQuestions());
            _questions = SurveyBl.FilterByContractor(ID_CONTRACTOR_GLOBAL, _questions);

            if (!_questions.Any()) return;

            bool isSurveyCancelled = IsSurveyCancelledInStart();

            Guid currentQuestionGlobal = Guid.Empty;
            // If the stored value is missing or not a GUID, no question matches and the run starts
            // with the first question.
            Guid.TryParse(Utils.RegistryLoad("CURRENT_ID_SURVEY_QUESTION_GLOBAL", null), out currentQuestionGlobal);
            try
            {
                // Asks at most as many top-level questions as the list holds, so none repeats in
                // one run. With 3 questions, B stored and a count of 2, C then A are asked and A
                // is saved.
                for (int i = Math.Min(surveySettings.MIN_QUESTION_COUNT, _questions.Count); i > 0; i--)
                {
                    var topLevelQuestion = NextActiveQuestion(currentQuestionGlobal);
                    if (HandleQuestion(topLevelQuestion, topLevelQuestion.CAN_SKIP, isSurveyCancelled))
                    {
                        foreach (var question in topLevelQuestion.Questions)
                        {
                            // Sub-question results are ignored, so a skipped sub-question does not
                            // stop the rest.
                            HandleQuestion(question, question.CAN_SKIP, isSurveyCancelled);
                        }
                    }

                    currentQuestionGlobal = topLevelQuestion.ID_SURVEY_QUESTION_GLOBAL;
                }
            }
            finally
            {
                // Saved in finally so the next run resumes after the last question reached, even
                // if a handler throws.
                Utils.RegistrySave("CURRENT_ID_SURVEY_QUESTION_GLOBAL", currentQuestionGlobal.ToString());
            }
        }

        private bool IsSurveyCancelledInStart()
        {
            var result = MessageBox.Show(@"Пройти опрос", @"Доступен опрос",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            // Any result other than OK, including closing the dialog, marks the survey as
            // declined.
            return result != DialogResult.OK;
        }

        private void LoadSettings()
        {
            try
            {
                var xml = new XmlDocument();
                xml.LoadXml(SysOption.GetValue("SURVEY_SETTINGS"));
                surveySettings = (SurveySettings)ObjectXmlSerializer.FromXml(xml, typeof(SurveySettings));
            }
            catch
            {
                // Missing, malformed or undeserializable settings fall back to a default instance.
                surveySettings = new SurveySettings();
            }
        }

        public delegate void SurveyResponseEvent(object sender, SurveyResponseEventArg e);
    }
}
