/*
 * Shows a dashboard of survey counts by status and opens the matching list page when a tile is
 * tapped. The constructor sets the tile captions and attaches a tap handler to each of the six
 * tile grids; each handler pushes a page with a mode string. When the appearing handler runs,
 * DisplyData fetches survey details from PullService, counts them by status and date, and writes
 * each count to its tile label. The toolbar handler replaces the whole navigation stack with the
 * first navigation page.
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
    public partial class frmDashBoard : ContentPage
    {
        /// <summary>
        /// These counters are overwritten on every DisplyData call, so no total builds up across
        /// appearances.
        /// </summary>
        int iSurveyCount = 0;
        int iAcceptedCount = 0;
        int iCompletedCount = 0;
        int iRejectedCount = 0;
        int iExpiredCount = 0;
        int iDashBoard = 0;
        /// <summary>
        /// Holds the most recent fetch; each refresh replaces it.
        /// </summary>
        SurveyDetails[] colSurveyDetails;
        PullService oPullService;
        string sPageName = string.Empty;

        public frmDashBoard()
        {
            try
            {
                // Must run first, because the labels and grids used below are created by the XAML
                // load.
                InitializeComponent();

                //sets the captions of the dashboard tiles
                labelNameSurvey.Text = "New    \nSurvey";
                labelNameAccepted.Text = "Accepted\nSurvey";
                labelNameCompleted.Text = "Completed\nSurvey";
                labelNameCancel.Text = "Cancel   \nSurvey";
                labelNameExpired.Text = "Expired";
                labelNameDashBoard.Text = "Dashboard";

                //Clicking on New Survey button
                var tapGestureRecognizerSurvey = new TapGestureRecognizer();
                // PushAsync is not awaited, so the handler returns at once and a fast double tap
                // can push two pages.
                tapGestureRecognizerSurvey.Tapped += (s, e) =>
                {
                    //shows new surveys
                    Navigation.PushAsync(new frmSurveyQuestions("SurveyQuestions") { Title = "Survey" });
                };
                gridSurvey.GestureRecognizers.Add(tapGestureRecognizerSurvey);

                //Clicking on Accept Button
                var tapGestureRecognizerAccept = new TapGestureRecognizer();
                tapGestureRecognizerAccept.Tapped += (s, e) =>
                {
                    //shows accepted surveys
                    Navigation.PushAsync(new frmSurveyQuestions("AcceptedQuestions") { Title = "Accepted" });
                };
                gridAccept.GestureRecognizers.Add(tapGestureRecognizerAccept);

                //Clicking on Completed button
                var tapGestureRecognizerCompleted = new TapGestureRecognizer();
                // The Completed and Cancel tiles open frmSurveyCompletedDetails, while the other
                // list tiles open frmSurveyQuestions.
                tapGestureRecognizerCompleted.Tapped += (s, e) =>
                {
                    //shows completed surveys
                    Navigation.PushAsync(new frmSurveyCompletedDetails("Completed") { Title = "Completed" });
                };
                gridCompleted.GestureRecognizers.Add(tapGestureRecognizerCompleted);

                //Clicking on Cancel button
                var tapGestureRecognizerCancel = new TapGestureRecognizer();
                // The mode passed is "Rejected" even though the page title reads "Canceled"; the
                // Rejected count below feeds this tile.
                tapGestureRecognizerCancel.Tapped += (s, e) =>
                {
                    //Shows cancelled surveys
                    Navigation.PushAsync(new frmSurveyCompletedDetails("Rejected") { Title = "Canceled" });
                };
                gridCancel.GestureRecognizers.Add(tapGestureRecognizerCancel);

                //Clicking on dashboard button
                var tapGestureRecognizerDashBoard = new TapGestureRecognizer();
                tapGestureRecognizerDashBoard.Tapped += (s, e) =>
                {
                    //Show dashboard page
                    Navigation.PushAsync(new frmDashBoardforHistory() { Title = "Dashboard" });
                };
                gridDashBoard.GestureRecognizers.Add(tapGestureRecognizerDashBoard);

                //Clicking on Expired button
                var tapGestureRecognizerExpired = new TapGestureRecognizer();
                tapGestureRecognizerExpired.Tapped += (s, e) =>
                {
                    //shows expired surveys
                    Navigation.PushAsync(new frmSurveyQuestions("Expired") { Title = "Expired" });
                };
                gridExpired.GestureRecognizers.Add(tapGestureRecognizerExpired);
            }
            catch (Exception) { }
        }

        //get lists of surveys and assigns count for each status
        public async void DisplyData()
        {
            oPullService = new PullService();
            colSurveyDetails = await oPullService.getServiceDetails();
            // A null result and an empty array both end with every count label showing "0".
            if (colSurveyDetails != null)
            {
                if (colSurveyDetails.Count() > 0)
                {
                    //Status Count
                    iSurveyCount = (from hdl in colSurveyDetails where hdl.SurveyInventoriesStatus == General.Common.StatusNew && hdl.EndDate >= DateTime.Now select hdl).Count();
                    // Partially completed surveys are counted together with accepted ones.
                    iAcceptedCount = (from hdl in colSurveyDetails where hdl.SurveyInventoriesStatus == General.Common.StatusAccepted || hdl.SurveyInventoriesStatus == General.Common.StatusPartialCompleted select hdl).Count();
                    // The window starts at midnight 60 days before today: a survey updated on that
                    // day counts, one updated the day before does not.
                    iCompletedCount = (from hdl in colSurveyDetails where hdl.SurveyInventoriesStatus == General.Common.StatusCompleted && hdl.SurveyUpdatedDate >= DateTime.Today.AddDays(-60) select hdl).Count();
                    iRejectedCount = (from hdl in colSurveyDetails where hdl.SurveyInventoriesStatus == General.Common.StatusReject && hdl.SurveyUpdatedDate >= DateTime.Today.AddDays(-60) select hdl).Count();
                    iExpiredCount = (from hdl in colSurveyDetails where hdl.SurveyInventoriesStatus == General.Common.StatusNew && hdl.EndDate < DateTime.Now select hdl).Count();
                    // Counts every survey whose EndDate has not passed, whatever its status, so it
                    // overlaps the other tiles.
                    iDashBoard = (from hdl in colSurveyDetails where hdl.EndDate >= DateTime.Now select hdl).Count();
                    
                    //Display Count in dashboard
                    labelCountSurvey.Text = iSurveyCount.ToString();
                    labelCountAccepted.Text = iAcceptedCount.ToString();
                    labelCountCompleted.Text = iCompletedCount.ToString();
                    labelCountCancel.Text = iRejectedCount.ToString();
                    labelCountExpired.Text = iExpiredCount.ToString();
                    labelCountDashBoard.Text = iDashBoard.ToString();
                }
                else
                {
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
                labelCountSurvey.Text = "0";
                labelCountAccepted.Text = "0";
                labelCountCompleted.Text = "0";
                labelCountCancel.Text = "0";
                labelCountExpired.Text = "0";
                labelCountDashBoard.Text = "0";
            }
        }

        //Handling Back button
        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            //returns to the first navigation page
            Application.Current.MainPage = new frmFirstNavigation();
        }

        /// <summary>
        /// Each time this handler runs, the data is fetched again, so the counts are refreshed.
        /// </summary>
        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            try
            {
                DisplyData();
            }
            catch (Exception) { }
        }
    }
}
