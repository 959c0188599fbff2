using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    public partial class frmCompletedQuestions : ContentPage
    {
        /// <summary>
        /// Paints the ten-step bar so cells 1..iPosition are filled grey with white text and the
        /// rest are white with black text. Each branch sets all ten cells, so a call fully
        /// overwrites the previous rating and the order of calls does not matter. For example,
        /// iPosition 4 fills cells 1 to 4 and clears cells 5 to 10.
        /// </summary>
        private void SliderPosition(int iPosition)
        {
            // Only the values 1 to 10 match a branch. Any other value, including 0 or a negative
            // number, leaves the bar exactly as it was, so it cannot be used to clear every cell.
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

            if (iPosition == 2)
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

            if (iPosition == 3)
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

            if (iPosition == 4)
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

            if (iPosition == 5)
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

            if (iPosition == 6)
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

            if (iPosition == 7)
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

            if (iPosition == 8)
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

            if (iPosition == 9)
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

            // A full rating of 10 is the only case where cell 10 is filled, so no cell stays
            // white.
            if (iPosition == 10)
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
        /// <summary>
        /// Shows an Accept/Reject sheet and sends the chosen status for this person's survey to the
        /// server. It is async void, so callers cannot await it, and an exception thrown after the
        /// first await is not returned to the caller.
        /// </summary>
        public async void MoreOptions()
        {
            // The empty cancel and destroy labels are passed as they stand. Dismissing the sheet
            // gives a value that matches neither case, so nothing is sent.
            var action = await DisplayActionSheet("Choose Options", "", "", "Accept", "Reject");
            switch (action)
            {
                case "Accept":
                    // The answer list stays empty, so the request carries only the status change
                    // and an empty answer array, not the answers themselves.
                    List<R_Surveyanswerinventories> oR_Surveyanswerinventories = new List<R_Surveyanswerinventories>();
                    R_Surveyinventories oR_Surveyinventories = new R_Surveyinventories();

                    // The inventory ID and the original CreatedBy/CreatedDate are copied from
                    // oSurveyInventaryIdGet, so the request names the existing inventory record
                    // and keeps its creation data. That field must already be loaded before this
                    // runs, or this line throws.
                    oR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
                    oR_Surveyinventories.ServeyID = iSurveyId;
                    oR_Surveyinventories.SPersonID = iPersonId;
                    oR_Surveyinventories.FilledStatus = "";
                    // This line and the matching one in the Reject branch are the only places
                    // where the two branches differ in the payload.
                    oR_Surveyinventories.SurveyInventoriesStatus = Common.StatusAccepted;
                    oR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
                    oR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
                    // The modifier is the signed-in user, stamped with local device time instead
                    // of UTC.
                    oR_Surveyinventories.ModifiedBy = Common.gUserId;
                    oR_Surveyinventories.ModifiedDate = DateTime.Now;
                    // Both branches send MobileStatus "U".
                    oR_Surveyinventories.MobileStatus = "U";

                    SendAnswers oSendAnswers = new SendAnswers();
                    oSendAnswers.R_SurveyInventories = oR_Surveyinventories;
                    oSendAnswers.R_SurveyAnswerInventories = oR_Surveyanswerinventories.ToArray();

                    // Both actions use the same push call. The server tells them apart only by
                    // SurveyInventoriesStatus.
                    var oAPIStaus = await oPushServices.pushFillingQuestions(oSendAnswers);
                    // When the call returns null, no message is shown, the screen stays open, and
                    // the reviewer gets no feedback.
                    if (oAPIStaus != null)
                    {
                        // Success is decided by an exact, case-sensitive match on the returned
                        // message text. Any other message is shown to the reviewer as an error.
                        if (oAPIStaus.Message == "Success")
                        {
                            // This page is popped before the accepted-answers page is pushed, so
                            // going back from that page skips this screen. Neither navigation call
                            // is awaited, so both transitions start one after the other without
                            // waiting.
                            Navigation.PopAsync();
                            // The new page gets the same survey ID, person ID and title, so it
                            // shows the same record.
                            Navigation.PushAsync(new frmAcceptedQuestions(iSurveyId, iPersonId) { Title = sTitle });
                        }
                        else
                        {
                            await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
                        }
                    }
                    break;
                case "Reject":
                    // The Reject payload is built the same way as Accept; only the status value
                    // changes.
                    List<R_Surveyanswerinventories> cR_Surveyanswerinventories = new List<R_Surveyanswerinventories>();
                    R_Surveyinventories cR_Surveyinventories = new R_Surveyinventories();

                    cR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
                    cR_Surveyinventories.ServeyID = iSurveyId;
                    cR_Surveyinventories.SPersonID = iPersonId;
                    cR_Surveyinventories.FilledStatus = "";
                    cR_Surveyinventories.SurveyInventoriesStatus = Common.StatusReject;
                    cR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
                    cR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
                    cR_Surveyinventories.ModifiedBy = Common.gUserId;
                    cR_Surveyinventories.ModifiedDate = DateTime.Now;
                    cR_Surveyinventories.MobileStatus = "U";

                    SendAnswers cSendAnswers = new SendAnswers();
                    cSendAnswers.R_SurveyInventories = cR_Surveyinventories;
                    cSendAnswers.R_SurveyAnswerInventories = cR_Surveyanswerinventories.ToArray();

                    var cAPIStaus = await oPushServices.pushFillingQuestions(cSendAnswers);
                    if (cAPIStaus != null)
                    {
                        if (cAPIStaus.Message == "Success")
                        {
                            // The confirmation is awaited before the pop, so the screen closes
                            // only after the reviewer dismisses the alert.
                            await DisplayAlert(Common.gApplicationName, "Your request is successfully submitted", "OK");
                            Navigation.PopAsync();
                        }
                        else
                        {
                            await DisplayAlert(Common.gApplicationName, cAPIStaus.Message, "OK");
                        }
                    }
                    break;
            }
        }
    }
}
