/*
 * Tests the survey section: dashboard counts by status on phone and tablet, per-status lists with
 * search, accepting and rejecting, answering each question type, partial submits and resuming
 * them, how a choice answer is picked from its option flags, the completed and cancelled day
 * buckets, and the history dashboard. Several tests change seeded survey end dates or invitation
 * update dates before calling Dashboard, so the page loads with the changed data. Invitation(id)
 * reads the backend record to check the stored status and answers after each action.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Server;
using TalleTra.Model;
using Xamarin.Forms;
using Xunit;

namespace TalleTra.Tests
{
    public class SurveyTests : AppTest
    {
        /// <summary>
        /// Opening the tablet dashboard restarts the app, since the layout is chosen at start.
        /// </summary>
        void Dashboard(bool tablet = false)
        {
            if (tablet) StartPhone(tablet: true);
            SignIn();
            Do("tap HAPPINESS");
        }

        /// <summary>
        /// The counts shown under the 7, 15, 30 and 60 days circles.
        /// </summary>
        string[] Buckets() => Screen.Split('\n').Select(l => l.Trim()).SkipWhile(l => l != "60 Days").Skip(1).Where(l => l.Length > 0 && char.IsDigit(l[0])).ToArray();

        [Fact]
        public void SurveyHome_CountsTheUsersSurveysByStatus_OnPhoneAndTablet()
        {
            Dashboard();
            Assert.Contains("== frmDashBoard", Screen);
            Assert.Contains("menu: Happiness | User Profile | Survey", Screen);
            // The Dashboard figure 9 matches 1 + 2 + 4 + 2, which leaves Expired out.
            Assert.Equal(new[] { "1", "2", "4", "2", "9", "1" }, new[] { "New Survey", "Accepted Survey", "Completed Survey", "Cancel Survey", "Dashboard", "Expired" }.Select(After));
            Dashboard(tablet: true);
            Assert.Contains("== frmSurveyQuestiosTablet", Screen);
            Assert.Equal("4", After("Completed Survey"));
        }

        [Fact]
        public void SurveyCounts_SplitNewFromExpiredByEndDate_AndKeepSixtyDays()
        {
            // End dates a minute after and a minute before now test how the New and Expired counts
            // split by end date.
            State.Surveys.Single(s => s.ServeyID == 1).EndDate = DateTime.Now.AddMinutes(1);
            State.Surveys.Single(s => s.ServeyID == 3).EndDate = DateTime.Now.AddMinutes(-1);
            // The dates sit exactly 60 days back, one second older, and 61 days back. The two
            // older ones drop out, taking Completed from 4 to 3 and Cancel from 2 to 1.
            Invitation(105).SurveyUpdatedDate = DateTime.Today.AddDays(-60);
            Invitation(106).SurveyUpdatedDate = DateTime.Today.AddDays(-60).AddSeconds(-1);
            Invitation(109).SurveyUpdatedDate = DateTime.Today.AddDays(-61);
            Dashboard();
            Assert.Equal(new[] { "1", "3", "1", "1" }, new[] { "New Survey", "Completed Survey", "Cancel Survey", "Expired" }.Select(After));
        }

        [Fact]
        public void SurveyLists_ShowEachStatusNewestFirst_WithSearch()
        {
            Dashboard();
            // The New list must have exactly one row.
            Assert.Single(Do("tap gridSurvey").Split('\n'), l => l.Contains("row "));
            Assert.Contains("row 0: Survey Name : Workplace Happiness", Screen);
            Do("back", "tap gridAccept");
            Assert.Contains("row 0: Survey Name : Canteen Feedback", Screen);
            Assert.Contains("row 1: Survey Name : Safety Awareness", Screen);
            // The search ignores case, and "SAFETY" leaves only that survey.
            Assert.Contains("row 0: Survey Name : Safety Awareness", Do("type search SAFETY"));
            Assert.DoesNotContain("Canteen", Screen);
            Assert.Contains("row 1:", Do("type search  "));
            Do("back", "tap gridExpired");
            Assert.Contains("row 0: Survey Name : Annual Offsite Poll", Screen);
            Assert.DoesNotContain("row 1:", Screen);
            StartPhone();
            SignIn("ravi", "ravi123");
            // The second account has no expired survey, so an empty message is shown instead of
            // rows.
            Assert.Contains("No Records Found", Do("tap HAPPINESS", "tap Expired"));
            ((NavigationPage)((MasterDetailPage)Phone.App.MainPage).Detail).PushAsync(new frmSurveyQuestions("Completed"));
            Assert.Contains("row 0: Survey Name : Canteen Feedback", Do("show"));
            Assert.DoesNotContain("row 1:", Screen);
        }

        [Fact]
        public void NewSurvey_AcceptOpensItsQuestions_RejectConfirmsAndGoesBack()
        {
            Dashboard();
            // Tapping a new survey opens an action sheet offering Accept or Reject.
            Assert.Contains("SHEET Choose Options: [Accept/Reject]", Do("tap gridSurvey", "row 0"));
            Do("answer Accept");
            Assert.Contains("== frmAcceptedQuestions \"Workplace Happiness\"", Screen);
            Assert.Equal("Accepted", Invitation(101).SurveyInventoriesStatus);
            StartPhone();
            SignIn("ravi", "ravi123");
            // The second account rejects its own invitation 201, and the app returns to the
            // dashboard.
            Do("tap HAPPINESS", "tap gridSurvey", "row 0", "answer Reject");
            Assert.Contains("Your request is successfully submitted", Screen);
            Assert.Contains("== frmDashBoard", Screen);
            Assert.Equal("Rejected", Invitation(201).SurveyInventoriesStatus);
        }

        [Fact]
        public void AnswerSurvey_EveryType_CompletesIt_AndTheAnswersShowAfterwards()
        {
            Dashboard();
            // Q1 is answered HAPPY. Q2 gets "Flexible hours", then Prev returns to Q1.
            Do("tap gridSurvey", "row 0", "answer Accept", "tap HAPPY", "tap Next", "tap Flexible hours", "tap Prev");
            Assert.Contains("1. How do you feel at work this week?", Screen);
            // Two Nexts pass Q2 to reach the range question, which is set to 7. The last question
            // takes free text.
            Do("tap Next", "tap Next", "tap 7", "tap Next",
                "type EditorAnswer More quiet rooms");
            ServerFails();
            Assert.Contains("Something went wrong,try again", Do("tap Submit"));
            // A failed submit keeps the questions page open.
            Assert.Contains("frmAcceptedQuestions \"Workplace Happiness\" ==", Screen);
            ServerRecovers();
            Assert.Contains("Thank you for completing the survey", Do("tap Submit"));
            Invitation oInvitation = Invitation(101);
            Assert.Equal("Completed", oInvitation.SurveyInventoriesStatus);
            // Choice answers are stored as option letters: HAPPY is A and "Flexible hours" is B.
            // The range stores its number and the text question its text.
            Assert.Equal(new[] { "Q1 A", "Q2 B", "Q3 7", "Q4 More quiet rooms" }, oInvitation.Answers.Select(a => a.QuestionCode + " " + a.AnswerOption));
            // The completed count rises from 4 to 5.
            Assert.Equal("5", After("Completed Survey"));

            Do("tap gridCompleted", "tap LayoutSevendays", "row 0");
            Assert.Contains("== frmCompletedQuestions \"Workplace Happiness\"", Screen);
            Assert.Contains("(radio_checked.png)\n  Flexible hours", Do("tap Next"));
            Do("tap Next");
            // On review, the range cells up to the answer are grey and those past it are white.
            Assert.Equal(Color.FromHex("#b4b4b4"), Field<StackLayout>("StackSlider7").BackgroundColor);
            Assert.Equal(Color.White, Field<StackLayout>("StackSlider8").BackgroundColor);
            Assert.Contains("[editor EditorAnswer: More quiet rooms]", Do("tap Next"));
            // On the last question Next is disabled.
            Assert.Contains("[Next] (disabled)", Screen);
        }

        [Fact]
        public void AnswerSurvey_LeavingQuestionsOut_IsPartial_AndResumingAnswersOnlyTheRest()
        {
            Dashboard();
            // OK answers Q1 and is stored as B. Q2 is skipped, but still stored with an empty
            // answer. Nothing is stored for Q3 and Q4.
            Do("tap gridSurvey", "row 0", "answer Accept", "tap OK", "tap Next", "tap Skip", "tap Skip", "tap Submit");
            Assert.Equal("Partially completed", Invitation(101).SurveyInventoriesStatus);
            Assert.Equal(new[] { "Q1 B", "Q2 " }, Invitation(101).Answers.Select(a => a.QuestionCode + " " + a.AnswerOption));
            Assert.Contains("Workplace Happiness", Do("tap gridAccept"));
            // On resume the answered Q1 is disabled.
            Assert.Contains("disabled: HAPPY", Do("tap Workplace Happiness", "tap HAPPY"));
            Do("tap Next", "tap Flexible hours", "tap Next", "tap 4", "tap Next", "type EditorAnswer More desks", "tap Submit");
            Assert.Equal("Completed", Invitation(101).SurveyInventoriesStatus);
            Assert.Equal(new[] { "Q1 B", "Q2 B", "Q3 4", "Q4 More desks" }, Invitation(101).Answers.Select(a => a.QuestionCode + " " + a.AnswerOption));
            Do("tap gridAccept");

            // Keeps invitation 104's saved Q2 answer object. Assert.Same below proves resuming
            // left it unreplaced.
            R_Surveyanswerinventories oSavedRange = Invitation(104).Answers.Single(a => a.QuestionCode == "Q2");
            Do("tap Safety Awareness");
            Assert.Contains("== frmAcceptedQuestions \"Safety Awareness\"", Screen);
            Assert.Contains("(radio_checked.png)\n  Yes", Screen);
            Do("tap No");
            // Tapping No leaves the saved Yes checked.
            Assert.Contains("(radio_checked.png)\n  Yes", Screen);
            Do("tap Next", "tap 3");
            // Tapping 3 on the already answered range keeps the saved 7 shown.
            Assert.Equal(Color.FromHex("#b4b4b4"), Field<StackLayout>("StackSlider7").BackgroundColor);
            Assert.Equal(Color.White, Field<StackLayout>("StackSlider8").BackgroundColor);
            Do("tap Next", "type EditorAnswer Brighter stair lights", "tap Submit");
            Assert.Equal("Completed", Invitation(104).SurveyInventoriesStatus);
            Assert.Same(oSavedRange, Invitation(104).Answers.Single(a => a.QuestionCode == "Q2"));
            Assert.Equal(new[] { "Q1 A", "Q2 7", "Q3 Brighter stair lights" }, Invitation(104).Answers.Select(a => a.QuestionCode + " " + a.AnswerOption));
        }

        [Fact]
        public void SendDataToServer_TakesTheFirstYesFromAToL_AndAnOptionlessChoiceIsPartial()
        {
            Dashboard();
            Do("tap gridAccept", "row 0");
            // Reads the current page's private question list by reflection, so both the D and B
            // flags can be set to "Yes" directly.
            var colQuestions = (ObservableCollection<SurveyQuestions>)typeof(frmAcceptedQuestions).GetField("ObsebSurveyQuestions", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Phone.Current);
            colQuestions[0].AnswerDValue = "Yes";
            colQuestions[0].AnswerBValue = "Yes";
            Do("tap Next", "tap 4", "tap Next", "type EditorAnswer Dosa", "tap Submit");
            // With both B and D set, Q1 is stored as B, the first flagged option in letter order.
            Assert.Equal(new[] { "Q1 B", "Q2 4", "Q3 Dosa" }, Invitation(103).Answers.Select(a => a.QuestionCode + " " + a.AnswerOption));
            Assert.Equal("Completed", Invitation(103).SurveyInventoriesStatus);
        }

        [Fact]
        public void CompletedAndCancelled_CountInBuckets_ListABucket_OrSayThereIsNone()
        {
            Dashboard();
            Do("tap gridCompleted");
            // Buckets reads the numbers under the 7, 15, 30 and 60 days circles. Each shows one
            // completed survey.
            Assert.Equal(new[] { "1", "1", "1", "1" }, Buckets());
            Do("tap LayoutFifteendays");
            Assert.Contains("row 0: Survey Name : Training Needs", Screen);
            Assert.DoesNotContain("row 1:", Screen);
            Assert.Contains("== frmCompletedQuestions \"Training Needs\"", Do("row 0"));
            // The review highlights the stored answer OK in grey and leaves HAPPY white.
            Assert.Equal(Color.FromHex("#b4b4b4"), Field<StackLayout>("stackInnerOk").BackgroundColor);
            Assert.Equal(Color.White, Field<StackLayout>("stackInnerHappy").BackgroundColor);
            Do("back", "back", "tap gridCancel", "tap LayoutFifteendays");
            // An empty bucket shows this message instead of rows.
            Assert.Contains("There is No Orders", Screen);
            Assert.Contains("row 0: Survey Name : Newsletter Preferences", Do("tap LayoutSixtydays"));
            Assert.Contains("== frmSurveyCompletedDetails", Do("row 0"));
        }

        [Fact]
        public void Buckets_TakeTheirLowerBoundAndLeaveTheUpper()
        {
            // Sets dates exactly 7 and 30 days back, and one second past 7 and 60 days back. The
            // expected counts are 1, 1, 1 and 0.
            Invitation(105).SurveyUpdatedDate = DateTime.Today.AddDays(-7);
            Invitation(106).SurveyUpdatedDate = DateTime.Today.AddDays(-7).AddSeconds(-1);
            Invitation(107).SurveyUpdatedDate = DateTime.Today.AddDays(-30);
            Invitation(108).SurveyUpdatedDate = DateTime.Today.AddDays(-60).AddSeconds(-1);
            Dashboard();
            Do("tap gridCompleted");
            Assert.Equal(new[] { "1", "1", "1", "0" }, Buckets());
        }

        [Fact]
        public void HistoryDashboard_CountsSurveysNotYetEnded()
        {
            // Survey 2 ended yesterday, so the history page counts 1 accepted where the unchanged
            // seed's dashboard shows 2.
            State.Surveys.Single(s => s.ServeyID == 2).EndDate = DateTime.Now.AddDays(-1);
            Dashboard();
            Do("tap gridDashBoard");
            Assert.Contains("== frmDashBoardforHistory", Screen);
            Assert.Equal(new[] { "1", "1", "4", "2", "1" }, new[] { "SurveyCount", "AcceptedCount", "CompletedCount", "RejectedCount", "ExpiredCount" }.Select(n => Field<Label>(n).Text));
        }
    }
}
