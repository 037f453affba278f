/*
 * Shows one survey question in a modal, topmost window and turns the user's choice into response
 * records. survey_OnSurveyResponse loads the question and skip flag from the event, opens the
 * dialog, and once it closes adds responses to e.Responses. Enter confirms, Escape or Cancel
 * skips, and F1 to F10 check the matching answer and confirm. FormClosing vetoes any close while
 * CanClose is false, and ItemCheck keeps the list single-choice.
 */
using System;
using System.Windows.Forms;
using ralraRex.Survey.BusinessObjects;

namespace ralraRex.Survey.Client
{
    public partial class SurveyForm : Form
    {
        public bool CanSkip { get; set; }

        public bool CanClose()
        {
            // Closing is allowed when there is nothing to answer, an answer is checked, no
            // question is set, or skipping is permitted.
            return AnswersList.Items.Count == 0 || AnswersList.CheckedItems.Count > 0 || question == null || CanSkip;
        }
        
        public SURVEY_QUESTION Question
        {
            get { return question; }
            // Setting the question rewrites the label and rebuilds the list; a null value leaves
            // the list empty, which makes CanClose true.
            set
            {
                question = value;
                QuestionLabel.Text = question != null ? question.TEXT : string.Empty;
                AnswersList.Items.Clear();
                if (question == null)
                {
                    return;
                }

                foreach (var answer in question.Answers)
                {
                    // Items start unchecked; their shown text comes from AnswersList_Format.
                    AnswersList.Items.Add(answer, false);
                }
            }
        }

        private SURVEY_QUESTION question;

        public SurveyForm()
        {
            InitializeComponent();

            AnswersList.ItemCheck += AnswersList_ItemCheck;

            if (CanFocus)
            {
                Focus();
            }
        }

        public void survey_OnSurveyResponse(object sender, SurveyResponseEventArg e)
        {
            Question = e.Question;
            CanSkip = e.CanSkip;
            ShowDialog();

            BringToFront();
            Activate();

            // Every response produced for this question shares this one timestamp.
            DateTime responseUtcDate = DateTime.Now;
            // Any result other than OK, such as the Cancel set by Escape, counts as a skip.
            e.Skip = DialogResult != DialogResult.OK;
            if (e.Skip || AnswersList.CheckedItems.Count == 0)
            {
                // A skip or an empty selection is recorded as a single response with a null answer
                // ID.
                e.Responses.Add(
                    new SURVEY_RESPONSE(question.ID_SURVEY_QUESTION, null, e.ContractorGuid, e.DocumentGuid,
                                        responseUtcDate));
                return;
            }

            // ItemCheck unchecks the other items whenever one is checked, so this normally adds
            // one response.
            foreach (SURVEY_ANSWER answer in AnswersList.CheckedItems)
            {
                SURVEY_RESPONSE response = new SURVEY_RESPONSE(question.ID_SURVEY_QUESTION, answer.ID_SURVEY_ANSWER,
                                             e.ContractorGuid, e.DocumentGuid, responseUtcDate);
                e.Responses.Add(response);
            }
        }

        private bool IsValidAnswerIndex(int index)
        {
            return 0 <= index && index < AnswersList.Items.Count;
        }

        /// <summary>
        /// Returns false and changes nothing when the index is outside the list, for example F7
        /// with only five answers.
        /// </summary>
        public bool CheckAnswer(int index)
        {
            if (IsValidAnswerIndex(index))
            {
                AnswersList.SetItemChecked(index, true);
                return true;
            }
            return false;
        }

        #region События

        public void FrmSurvey_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    CheckData(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    CheckData(false);
                    break;
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                    // F1 to F10 are consecutive key codes, so F3 minus F1 gives index 2, the third
                    // answer.
                    if (CheckAnswer((e.KeyCode - Keys.F1)))
                    {
                        CheckData(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// DialogResult is set before Close so survey_OnSurveyResponse can tell a confirm from a
        /// skip. If CanClose is false, Close is vetoed in FrmSurvey_FormClosing. This applies to a
        /// confirm with nothing checked and to a refused skip, which still shows the message.
        /// </summary>
        private void CheckData(bool result)
        {
            if (result)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                if (!CanSkip && AnswersList.CheckedItems.Count == 0)
                {
                    MessageBox.Show("Нельзя пропустить вопрос. Выберите, пожалуйста, один из ответов.");
                }
            }

            Close();
        }

        private void FrmSurvey_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !CanClose();
        }

        private void AnswersList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Only a check unchecks the others; unchecking an item leaves the rest alone.
            if (e.NewValue == CheckState.Checked)
            {
                for (int i = 0; i < AnswersList.Items.Count; i++)
                {
                    if (e.Index != i)
                    {
                        AnswersList.SetItemChecked(i, false);
                    }
                }
            }
        }

        #endregion

        private void SurveyForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Labels answers by their position in question.Answers: first gets F1, tenth F10. Later
        /// positions, or an answer not found (IndexOf gives -1, so index 0), get the unassigned
        /// text.
        /// </summary>
        private string GetShortcutName(SURVEY_ANSWER answer)
        {
            int index = 0;
            if (question != null)
            {
                index = question.Answers.IndexOf(answer) + 1;
            }

            if (1 <= index && index <= 10)
            {
                return "F" + index;
            }
            return "НЕ НАЗНАЧЕНО";
        }

        /// <summary>
        /// Picking an item with the mouse confirms at once, still subject to CanClose.
        /// </summary>
        private void AnswersList_SelectedValueChanged(object sender, EventArgs e)
        {
            CheckData(true);
        }

        private void AnswersList_Format(object sender, ListControlConvertEventArgs e)
        {
            // Produces text such as "[F2] " followed by the answer's own ToString.
            e.Value = string.Format("[{0}] {1}", GetShortcutName((SURVEY_ANSWER) e.ListItem), e.ListItem.ToString());
        }
    }
}
