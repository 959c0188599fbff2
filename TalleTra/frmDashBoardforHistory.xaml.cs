/*
 * Loads survey details from the pull service and shows five counts on the page's labels: active
 * new, accepted or partially completed, completed, rejected, and expired. The constructor starts
 * the load without awaiting it, so the labels are filled only after the fetch finishes. A null or
 * empty result sets every label to "0".
 */
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmDashBoardforHistory : ContentPage
    {
        /// <summary>
        /// Counts from the most recent load; each is written to its matching label.
        /// </summary>
        int iSurveyCount, iAcceptedCount, iCompletedCount, iRejectedCount, iExpiredCount;
        string sPageName = string.Empty;
        SurveyDetails[] colSurveyDetails;
        PullService oPullService;
        public frmDashBoardforHistory()
        {
            InitializeComponent();
            // DisplyData is async void and not awaited, so the constructor returns before any
            // label has a value.
            DisplyData();
        }
        public async void DisplyData()
        {
            oPullService = new PullService();
            colSurveyDetails = await oPullService.getServiceDetails();

            if (colSurveyDetails != null)
            {
                if (colSurveyDetails.Count() > 0)
                {
                    // A survey stays active while EndDate >= DateTime.Now. For example, a new
                    // survey ending tomorrow adds to SurveyCount, and one that ended yesterday
                    // adds to ExpiredCount instead.
                    iSurveyCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == Common.StatusNew && hdl.EndDate >= DateTime.Now).Count();
                    iAcceptedCount = colSurveyDetails.Where(hdl => (hdl.SurveyInventoriesStatus == Common.StatusAccepted || hdl.SurveyInventoriesStatus == Common.StatusPartialCompleted) && hdl.EndDate >= DateTime.Now).Count();
                    iCompletedCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == Common.StatusCompleted && hdl.EndDate >= DateTime.Now).Count();
                    iRejectedCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == Common.StatusReject && hdl.EndDate >= DateTime.Now).Count();
                    // Only surveys that are still new can count as expired. An accepted, completed
                    // or rejected survey past its end date falls into none of the five counts.
                    iExpiredCount = colSurveyDetails.Where(hdl => hdl.SurveyInventoriesStatus == Common.StatusNew && hdl.EndDate < DateTime.Now).Count();

                    SurveyCount.Text = iSurveyCount.ToString();
                    AcceptedCount.Text = iAcceptedCount.ToString();
                    CompletedCount.Text = iCompletedCount.ToString();
                    RejectedCount.Text = iRejectedCount.ToString();
                    ExpiredCount.Text = iExpiredCount.ToString();
                }
                else
                {
                    SurveyCount.Text = "0";
                    AcceptedCount.Text = "0";
                    CompletedCount.Text = "0";
                    RejectedCount.Text = "0";
                    ExpiredCount.Text = "0";
                }
            }
            else
            {
                SurveyCount.Text = "0";
                AcceptedCount.Text = "0";
                CompletedCount.Text = "0";
                RejectedCount.Text = "0";
                ExpiredCount.Text = "0";
            }
        }
    }
}
