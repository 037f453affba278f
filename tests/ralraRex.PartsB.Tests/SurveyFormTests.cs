/*
 * Opens SurveyForm for a question with two answers through survey_OnSurveyResponse. A key press is
 * simulated once the dialog is on screen, and the test checks what the form writes back into the
 * SurveyResponseEventArg.
 */
using System;
using System.Windows.Forms;
using ralraRex.Survey.BusinessObjects;
using ralraRex.Survey.Client;
using Xunit;

namespace ralraRex.PartsB.Tests
{
	public class SurveyFormTests
	{
		/// <summary>
		/// The event args are the only output: the form fills Responses and Skip in e, which is
		/// returned after the form is disposed.
		/// </summary>
		private static SurveyResponseEventArg Ask(bool canSkip, Keys key)
		{
			var question = new SURVEY_QUESTION { ID_SURVEY_QUESTION = 5, TEXT = "Откуда вы о нас узнали?" };
			question.Answers.Add(new SURVEY_ANSWER(5) { ID_SURVEY_ANSWER = 11, TEXT = "Реклама" });
			question.Answers.Add(new SURVEY_ANSWER(5) { ID_SURVEY_ANSWER = 12, TEXT = "Знакомые" });
			var e = new SurveyResponseEventArg(question) { CanSkip = canSkip, ContractorGuid = Guid.NewGuid() };

			using (var form = new SurveyForm())
			{
				// The cashier's key press, once the dialog is up.
				form.Shown += (s, a) => form.BeginInvoke(new Action(() => form.FrmSurvey_KeyDown(form, new KeyEventArgs(key))));
				form.survey_OnSurveyResponse(null, e);
			}
			return e;
		}

		[Fact]
		public void TheAnswerChosenByItsFunctionKeyIsTheResponse()
		{
			// With answers 11 and 12 added in that order, F2 must select the second one, id 12.
			SurveyResponseEventArg e = Ask(false, Keys.F2);

			Assert.False(e.Skip);
			SURVEY_RESPONSE response = Assert.Single(e.Responses);
			Assert.Equal(5, response.ID_SURVEY_QUESTION);
			Assert.Equal(12L, response.ID_SURVEY_ANSWER);
			Assert.Equal(e.ContractorGuid, response.ID_CONTRACTOR_GLOBAL);
		}

		[Fact]
		public void ASkippedQuestionIsRecordedWithoutAnAnswer()
		{
			// Escape on a skippable question sets Skip and still records one response, with a null
			// answer id.
			SurveyResponseEventArg e = Ask(true, Keys.Escape);

			Assert.True(e.Skip);
			Assert.Null(Assert.Single(e.Responses).ID_SURVEY_ANSWER);
		}
	}
}
