using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    public partial class frmAcceptedQuestions : ContentPage
    {
        /// <summary>
        /// Paints the ten-step scale as a filled bar: steps 1 through iPosition get the grey
        /// background with white text, and every step above it is reset to a white background with
        /// black text. Every branch sets all ten steps, so a move down (for example from 7 to 3)
        /// clears the higher steps. A value outside 1 to 10 matches no branch and leaves the scale
        /// as it was.
        /// </summary>
        void SliderPosition(int iPosition)
        {
            // Nothing is repainted while SliderClickableorNot is false, so taps on the scale
            // cannot change its look then.
            if (SliderClickableorNot == true)
            {
                // Each branch below follows the same rule. For iPosition 4, steps 1 to 4 become
                // grey with white text and steps 5 to 10 become white with black text.
                if (iPosition == 1)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.White;
                    labelSlider2.TextColor = Color.Black;

                    StackSlider3.BackgroundColor = Color.White;
                    labelSlider3.TextColor = Color.Black;

                    StackSlider4.BackgroundColor = Color.White;
                    labelSlider4.TextColor = Color.Black;

                    StackSlider5.BackgroundColor = Color.White;
                    labelSlider5.TextColor = Color.Black;

                    StackSlider6.BackgroundColor = Color.White;
                    labelSlider6.TextColor = Color.Black;

                    StackSlider7.BackgroundColor = Color.White;
                    labelSlider7.TextColor = Color.Black;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 2)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.White;
                    labelSlider3.TextColor = Color.Black;

                    StackSlider4.BackgroundColor = Color.White;
                    labelSlider4.TextColor = Color.Black;

                    StackSlider5.BackgroundColor = Color.White;
                    labelSlider5.TextColor = Color.Black;

                    StackSlider6.BackgroundColor = Color.White;
                    labelSlider6.TextColor = Color.Black;

                    StackSlider7.BackgroundColor = Color.White;
                    labelSlider7.TextColor = Color.Black;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 3)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.White;
                    labelSlider4.TextColor = Color.Black;

                    StackSlider5.BackgroundColor = Color.White;
                    labelSlider5.TextColor = Color.Black;

                    StackSlider6.BackgroundColor = Color.White;
                    labelSlider6.TextColor = Color.Black;

                    StackSlider7.BackgroundColor = Color.White;
                    labelSlider7.TextColor = Color.Black;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 4)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.White;
                    labelSlider5.TextColor = Color.Black;

                    StackSlider6.BackgroundColor = Color.White;
                    labelSlider6.TextColor = Color.Black;

                    StackSlider7.BackgroundColor = Color.White;
                    labelSlider7.TextColor = Color.Black;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 5)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider5.TextColor = Color.White;

                    StackSlider6.BackgroundColor = Color.White;
                    labelSlider6.TextColor = Color.Black;

                    StackSlider7.BackgroundColor = Color.White;
                    labelSlider7.TextColor = Color.Black;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 6)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider5.TextColor = Color.White;

                    StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider6.TextColor = Color.White;

                    StackSlider7.BackgroundColor = Color.White;
                    labelSlider7.TextColor = Color.Black;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 7)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider5.TextColor = Color.White;

                    StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider6.TextColor = Color.White;

                    StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider7.TextColor = Color.White;

                    StackSlider8.BackgroundColor = Color.White;
                    labelSlider8.TextColor = Color.Black;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 8)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider5.TextColor = Color.White;

                    StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider6.TextColor = Color.White;

                    StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider7.TextColor = Color.White;

                    StackSlider8.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider8.TextColor = Color.White;

                    StackSlider9.BackgroundColor = Color.White;
                    labelSlider9.TextColor = Color.Black;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 9)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider5.TextColor = Color.White;

                    StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider6.TextColor = Color.White;

                    StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider7.TextColor = Color.White;

                    StackSlider8.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider8.TextColor = Color.White;

                    StackSlider9.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider9.TextColor = Color.White;

                    StackSlider10.BackgroundColor = Color.White;
                    labelSlider10.TextColor = Color.Black;
                }
                else if (iPosition == 10)
                {
                    StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider1.TextColor = Color.White;

                    StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider2.TextColor = Color.White;

                    StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider3.TextColor = Color.White;

                    StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider4.TextColor = Color.White;

                    StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider5.TextColor = Color.White;

                    StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider6.TextColor = Color.White;

                    StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider7.TextColor = Color.White;

                    StackSlider8.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider8.TextColor = Color.White;

                    StackSlider9.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider9.TextColor = Color.White;

                    StackSlider10.BackgroundColor = Color.FromHex("#b4b4b4");
                    labelSlider10.TextColor = Color.White;
                }
            }
        }
        /// <summary>
        /// Builds one survey header and one answer row per answered question, then sends them
        /// together in a single push. The busy page is pushed modally first, so every exit after a
        /// server reply must pop it with PopModalAsync.
        /// </summary>
        public async void SendDataToServer()
        {
            // The busy page goes up before the payload is built, so the user cannot change answers
            // while it is assembled and sent.
            await Navigation.PushModalAsync(new frmBusy());
            R_Surveyinventories m_Surveyinventories = new R_Surveyinventories();
            // The inventory ID, creator and creation date come from oSurveyInventaryIdGet, so this
            // submission refers to that record. Only the modified fields take the current user and
            // time.
            m_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
            m_Surveyinventories.ServeyID = iSurveyId;
            m_Surveyinventories.SPersonID = iPersonId;
            m_Surveyinventories.FilledStatus = "";
            // The status starts as completed. Any item below that has no usable answer lowers it
            // to partial, and nothing raises it back, so one empty item is enough to mark the
            // whole survey partly complete.
            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusCompleted;
            m_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
            m_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
            m_Surveyinventories.ModifiedBy = Common.gUserId;
            m_Surveyinventories.ModifiedDate = DateTime.Now;
            // The header is always sent with MobileStatus "U".
            m_Surveyinventories.MobileStatus = "U";

            List<R_Surveyanswerinventories> m_Surveyanswerinventories = new List<R_Surveyanswerinventories>();

            // Only items whose AnswerFilledOrNot is false are read. Items with true add no answer
            // row and cannot change the status.
            foreach (var oItem in ObsebSurveyQuestions)
            {
                R_Surveyanswerinventories m_SurveyanswerinventoriesIn = new R_Surveyanswerinventories();

                m_SurveyanswerinventoriesIn.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
                m_SurveyanswerinventoriesIn.QuestionCode = oItem.QuestionCode;
                // Every answer row shares the header's inventory ID and is stamped with the
                // current user and time, not with the header's creation values.
                m_SurveyanswerinventoriesIn.Status = true;
                m_SurveyanswerinventoriesIn.CreatedBy = Common.gUserId;
                m_SurveyanswerinventoriesIn.CreatedDate = DateTime.Now;

                if (oItem.AnswerFilledOrNot == false)
                {
                    // For a single choice item the flags are checked in order from A to L, and the
                    // first one equal to "Yes" gives the option letter. If both B and D read
                    // "Yes", only "B" is sent. The match is exact and case sensitive, so "yes"
                    // does not count.
                    if (oItem.AnswerType == Common.SingleOptionName)
                    {
                        if (oItem.AnswerAValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "A";
                        }
                        else if (oItem.AnswerBValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "B";
                        }
                        else if (oItem.AnswerCValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "C";
                        }
                        else if (oItem.AnswerDValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "D";
                        }
                        else if (oItem.AnswerEValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "E";
                        }
                        else if (oItem.AnswerFValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "F";
                        }
                        else if (oItem.AnswerGValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "G";
                        }
                        else if (oItem.AnswerHValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "H";
                        }
                        else if (oItem.AnswerIValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "I";
                        }
                        else if (oItem.AnswerJValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "J";
                        }
                        else if (oItem.AnswerKValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "K";
                        }
                        else if (oItem.AnswerLValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "L";
                        }
                        else
                        {
                            // No option flag is "Yes", so the survey becomes partly complete.
                            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusPartialCompleted;
                        }
                        // For a single choice item the row is added after the checks, so it is
                        // sent even when no letter was set.
                        m_Surveyanswerinventories.Add(m_SurveyanswerinventoriesIn);
                    }
                    // These are separate ifs, not else-ifs. An item whose AnswerType matches none
                    // of the three names adds no row and leaves the status unchanged.
                    if (oItem.AnswerType == Common.OpenTextName)
                    {
                        // Free text is sent as written in AnswerAValue. Text that is null, empty
                        // or only whitespace adds no row and marks the survey partly complete.
                        if (!string.IsNullOrWhiteSpace(oItem.AnswerAValue))
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = oItem.AnswerAValue;
                            m_Surveyanswerinventories.Add(m_SurveyanswerinventoriesIn);
                        }
                        else
                        {
                            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusPartialCompleted;
                        }
                    }
                    // A scale item stores its chosen step as text in AnswerAValue and is handled
                    // the same way as free text. A blank value drops the row and marks the survey
                    // partly complete.
                    if (oItem.AnswerType == Common.RangeOptionName)
                    {
                        if (!string.IsNullOrWhiteSpace(oItem.AnswerAValue))
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = oItem.AnswerAValue;
                            m_Surveyanswerinventories.Add(m_SurveyanswerinventoriesIn);
                        }
                        else
                        {
                            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusPartialCompleted;
                        }
                    }
                }
            }

            SendAnswers m_SendAnswers = new SendAnswers();
            m_SendAnswers.R_SurveyInventories = m_Surveyinventories;
            // The rows are sent as an array in the order of ObsebSurveyQuestions, leaving out the
            // skipped items.
            m_SendAnswers.R_SurveyAnswerInventories = m_Surveyanswerinventories.ToArray();

            PushService _PushService = new PushService();
            // The header and all answers go in one call, so they succeed or fail together as far
            // as this page can see.
            var _Task = await _PushService.pushFillingQuestions(m_SendAnswers);
            if (_Task != null)
            {
                // Only the exact message "Success" counts as saved. Any other text, including a
                // different case, goes to the error branch and is shown to the user as it stands.
                if (_Task.Message == "Success")
                {
                    // The busy page is popped before the alert so the alert is not covered. After
                    // the user confirms, the navigation stack goes back to its root.
                    await Navigation.PopModalAsync();
                    await DisplayAlert(Common.gApplicationName, "Thank you for completing the survey \nYour valuable answers have been saved successfully. ", "OK");
                    await Navigation.PopToRootAsync();
                }
                else
                {
                    // On a rejected submission the user stays on this page with the answers still
                    // in place and can send again.
                    await Navigation.PopModalAsync();
                    await DisplayAlert(Common.gApplicationName, _Task.Message, "OK");
                }
            }
        }
        /// <summary>
        /// Keeps the editor at no more than iMaxCharacters characters. Each pass removes only the
        /// last character, but setting Text raises TextChanged again, so pasted text that is too
        /// long is cut one character per event until it fits. With a limit of 200, text of 203
        /// characters takes three passes to reach 200.
        /// </summary>
        private void EditorAnswer_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty or whitespace-only text is never trimmed, and a null Text never reaches the
            // Length check.
            if (!string.IsNullOrWhiteSpace(EditorAnswer.Text))
            {
                if (iMaxCharacters < EditorAnswer.Text.Length)
                {
                    EditorAnswer.Text = EditorAnswer.Text.Remove(EditorAnswer.Text.Length - 1);
                }
            }
        }

    }
}
