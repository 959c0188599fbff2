/*
 * Shows a tablet dashboard of six tiles, each holding a count of surveys fetched from PullService.
 * Tapping a tile pushes a detail page, passing a string that names the list to show. Every time
 * the page appears, ContentPage_Appearing calls DisplyData, which groups the fetched SurveyDetails
 * by status and date and writes the counts into the tile labels. When nothing is fetched, every
 * tile shows zero.
 */
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmSurveyQuestiosTablet : ContentPage
    {
        string sPageName = string.Empty;

        /// <summary>
        /// These counts are kept in fields between refreshes, but they are only used to fill the
        /// count labels.
        /// </summary>
        private int iSurveyCount;
        private int iAcceptedCount;
        private int iCompletedCount;
        private int iRejectedCount;
        private int iExpiredCount;
        private int iDashBoard;

        private SurveyDetails[] colSurveyDetails;
        PullService oPullService;

        public frmSurveyQuestiosTablet()
        {
            try
            {
                InitializeComponent();
                // The embedded line breaks split each caption over two lines, and the trailing
                // spaces pad the shorter first words.
                labelNameSurvey.Text = "New    \nSurvey";
                labelNameAccepted.Text = "Accepted\nSurvey";
                labelNameCompleted.Text = "Completed\nSurvey";
                labelNameCancel.Text = "Cancel   \nSurvey";
                labelNameExpired.Text = "Expired";
                labelNameDashBoard.Text = "Dashboard";

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                    // The same page type is reused for several tiles, each with a different string
                    // argument: "SurveyQuestions" here, "AcceptedQuestions" and "Expired" below.
                    Navigation.PushAsync(new frmSurveyQuestions("SurveyQuestions") { Title = "Survey" });
                };
                gridSurvey.GestureRecognizers.Add(tapGestureRecognizer);

                var tapGestureRecognizerAccept = new TapGestureRecognizer();
                tapGestureRecognizerAccept.Tapped += (s, e) =>
                {
                    Navigation.PushAsync(new frmSurveyQuestions("AcceptedQuestions") { Title = "Accepted" });
                };
                gridAccept.GestureRecognizers.Add(tapGestureRecognizerAccept);

                var tapGestureRecognizerCompleted = new TapGestureRecognizer();
                tapGestureRecognizerCompleted.Tapped += (s, e) =>
                {
                    Navigation.PushAsync(new frmSurveyCompletedDetails("Completed") { Title = "Completed" });
                };
                gridCompleted.GestureRecognizers.Add(tapGestureRecognizerCompleted);

                var tapGestureRecognizerCancel = new TapGestureRecognizer();
                tapGestureRecognizerCancel.Tapped += (s, e) =>
                {
                    // The Cancel tile asks for the "Rejected" list but titles the page "Canceled",
                    // matching the count that uses StatusReject.
                    Navigation.PushAsync(new frmSurveyCompletedDetails("Rejected") { Title = "Canceled" });
                };
                gridCancel.GestureRecognizers.Add(tapGestureRecognizerCancel);

                var tapGestureRecognizerCurrentDashboard = new TapGestureRecognizer();
                tapGestureRecognizerCurrentDashboard.Tapped += (s, e) =>
                {
                    Navigation.PushAsync(new frmDashBoardforHistory() { Title = "Dashboard" });
                };
                gridDashBoard.GestureRecognizers.Add(tapGestureRecognizerCurrentDashboard);

                var tapGestureRecognizerExpired = new TapGestureRecognizer();
                tapGestureRecognizerExpired.Tapped += (s, e) =>
                {
                    Navigation.PushAsync(new frmSurveyQuestions("Expired") { Title = "Expired" });
                };
                gridExpired.GestureRecognizers.Add(tapGestureRecognizerExpired);

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Because this is async void, ContentPage_Appearing cannot await it, so an exception
        /// thrown after the await does not reach that caller's catch.
        /// </summary>
        public async void DisplyData()
        {
            // A new PullService is created on each refresh, so no service state carries over
            // between appearances.
            oPullService = new PullService();
            colSurveyDetails = await oPullService.getServiceDetails();

            if (colSurveyDetails != null)
            {
                if (colSurveyDetails.Count() > 0)
                {
                    iSurveyCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == General.Common.StatusNew && hdl.EndDate >= DateTime.Now).Count();
                    // Partially completed surveys count as accepted, so they stay on the Accepted
                    // tile until fully completed.
                    iAcceptedCount = colSurveyDetails.Where(hdl => (hdl.SurveyInventoriesStatus == General.Common.StatusAccepted || hdl.SurveyInventoriesStatus == General.Common.StatusPartialCompleted)).Count();
                    // The window starts at midnight 60 days before today. A survey updated 61 days
                    // ago is left out, while one updated 59 days ago is counted.
                    iCompletedCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == General.Common.StatusCompleted && hdl.SurveyUpdatedDate >= DateTime.Today.AddDays(-60)).Count();
                    iRejectedCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == General.Common.StatusReject && hdl.SurveyUpdatedDate >= DateTime.Today.AddDays(-60)).Count();
                    iExpiredCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == General.Common.StatusNew && hdl.EndDate < DateTime.Now).Count();
                    // The Dashboard count ignores status and counts every survey whose EndDate is
                    // still in the future, so it overlaps the other tiles.
                    iDashBoard = colSurveyDetails.Where(hdl => hdl.EndDate >= DateTime.Now).Count();

                    labelCountSurvey.Text = iSurveyCount.ToString();
                    labelCountAccepted.Text = iAcceptedCount.ToString();
                    labelCountCompleted.Text = iCompletedCount.ToString();
                    labelCountCancel.Text = iRejectedCount.ToString();
                    labelCountExpired.Text = iExpiredCount.ToString();
                    labelCountDashBoard.Text = iDashBoard.ToString();
                }
                else
                {
                    // An empty result shows zeros, but the count fields keep their previous
                    // values.
                    labelCountSurvey.Text = "0";
                    labelCountAccepted.Text = "0";
                    labelCountCompleted.Text = "0";
                    labelCountCancel.Text = "0";
                    labelCountExpired.Text = "0";
                    labelCountDashBoard.Text = "0";
                }
            }
            else
            {
                // A null result, for example when nothing comes back from the service, is shown
                // the same way as an empty one.
                labelCountSurvey.Text = "0";
                labelCountAccepted.Text = "0";
                labelCountCompleted.Text = "0";
                labelCountCancel.Text = "0";
                labelCountExpired.Text = "0";
                labelCountDashBoard.Text = "0";
            }
        }

        void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage discards this page's whole navigation stack rather than popping
            // back.
            Application.Current.MainPage = new frmFirstNavigation();
        }

        /// <summary>
        /// Runs on every appearance, so returning from a pushed detail page refreshes all counts.
        /// </summary>
        void ContentPage_Appearing(object sender, EventArgs e)
        {
            try
            {
                DisplyData();
            }
            catch (Exception)
            {
            }
        }
    }
}
