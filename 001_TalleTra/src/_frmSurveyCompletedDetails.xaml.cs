using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmSurveyCompletedDetails : ContentPage
    {
        /// <summary>
        /// Sorted newest first by DisplayData, so each period's list, which filters this array,
        /// shows the most recently updated surveys at the top.
        /// </summary>
        SurveyDetails[] colSurveyDetails;
        PullService oPullService;
        ObservableCollection<SurveyDetails> ObsebProducts { get; set; }
        /// <summary>
        /// Only "Completed" and "Rejected" set a status; any other name leaves sStatus empty, so
        /// the counts and lists only include surveys whose status equals that empty string.
        /// </summary>
        string sPageName = string.Empty;
        string sStatus = string.Empty;
        public frmSurveyCompletedDetails(string PageName)
        {
            InitializeComponent();
            sPageName = PageName;
            if (sPageName == "Completed")
            {
                sStatus = Common.StatusCompleted;
            }
            else if (sPageName == "Rejected")
            {
                sStatus = Common.StatusReject;
            }
            // DisplayData is async void and is not awaited, so the constructor returns before the
            // data arrives; the labels and tap handlers are set up only after the fetch completes.
            DisplayData();
        }
        
        public async void DisplayData()
        {
            oPullService = new PullService();
            colSurveyDetails = await oPullService.getServiceDetails();
            if (colSurveyDetails != null)
            {
                if (colSurveyDetails.Count() > 0)
                {
                    colSurveyDetails = colSurveyDetails.OrderByDescending(date => date.SurveyUpdatedDate).ToArray();
                    // The periods are measured from midnight today, not from now. For example, if
                    // today is the 20th, this counts updates on or after the 13th, the next label
                    // counts from the 5th up to before the 13th, and so on. Each lower bound is
                    // inclusive and each upper bound exclusive, so no survey falls into two
                    // periods.
                    LabelSevendayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-7)).Count().ToString();
                    LabelFifteendayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-7) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-15)).Count().ToString();
                    LabelThirtydayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-15) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-30)).Count().ToString();
                    // Surveys updated more than 60 days before today are not counted in any
                    // period.
                    LabelSixtydayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-30) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-60)).Count().ToString();
                }
                else
                {
                    // Zero is written as "0" because the tap handlers compare the label text with
                    // "0" to decide between the list and the no-orders message.
                    LabelSevendayscount.Text = "0";
                    LabelFifteendayscount.Text = "0";
                    LabelThirtydayscount.Text = "0";
                    LabelSixtydayscount.Text = "0";
                }
            }
            else
            {
                LabelSevendayscount.Text = "0";
                LabelFifteendayscount.Text = "0";
                LabelThirtydayscount.Text = "0";
                LabelSixtydayscount.Text = "0";
            }

            // The handlers are registered even when nothing was fetched. With a null array every
            // count is "0", so the branches that would filter colSurveyDetails are never reached.
            var threedaytap = new TapGestureRecognizer();
            threedaytap.Tapped += (s, e) =>
            {
                // The decision goes by the label text set during loading. The list filter below is
                // evaluated again against DateTime.Today, so its contents can differ from the
                // count if the date has changed since loading.
                if (LabelSevendayscount.Text == "0")
                {
                    // Every period handler marks its own circle as active and resets the other
                    // three, so exactly one period appears selected at a time.
                    threeday.Source = "activecirclewhiteborder2.png";
                    img2.Source = "circlewhiteborder.png";
                    img3.Source = "circlewhiteborder.png";
                    Img4.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    // This ItemsSource uses the same condition as the count above, so the list
                    // matches the displayed number.
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-7));
                    threeday.Source = "activecirclewhiteborder2.png";
                    img2.Source = "circlewhiteborder.png";
                    img3.Source = "circlewhiteborder.png";
                    Img4.Source = "circlewhiteborder.png";
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            Layout3days.GestureRecognizers.Add(threedaytap);

            var sevendaytap = new TapGestureRecognizer();
            sevendaytap.Tapped += (s, e) =>
            {
                if (LabelFifteendayscount.Text == "0")
                {
                    threeday.Source = "circlewhiteborder.png";
                    img2.Source = "activecirclewhiteborder2.png";
                    img3.Source = "circlewhiteborder.png";
                    Img4.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    threeday.Source = "circlewhiteborder.png";
                    img2.Source = "activecirclewhiteborder2.png";
                    img3.Source = "circlewhiteborder.png";
                    Img4.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-7) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-15));
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            Layout7days.GestureRecognizers.Add(sevendaytap);

            var fifteendaytap = new TapGestureRecognizer();
            fifteendaytap.Tapped += (s, e) =>
            {
                if (LabelThirtydayscount.Text == "0")
                {
                    threeday.Source = "circlewhiteborder.png";
                    img2.Source = "circlewhiteborder.png";
                    img3.Source = "activecirclewhiteborder2.png";
                    Img4.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    threeday.Source = "circlewhiteborder.png";
                    img2.Source = "circlewhiteborder.png";
                    img3.Source = "activecirclewhiteborder2.png";
                    Img4.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-15) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-30));
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            Layout14days.GestureRecognizers.Add(fifteendaytap);

            var thirtydaytap = new TapGestureRecognizer();
            thirtydaytap.Tapped += (s, e) =>
            {
                if (LabelSixtydayscount.Text == "0")
                {
                    threeday.Source = "circlewhiteborder.png";
                    img2.Source = "circlewhiteborder.png";
                    img3.Source = "circlewhiteborder.png";
                    Img4.Source = "activecirclewhiteborder2.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    threeday.Source = "circlewhiteborder.png";
                    img2.Source = "circlewhiteborder.png";
                    img3.Source = "circlewhiteborder.png";
                    Img4.Source = "activecirclewhiteborder2.png";
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-30) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-60));
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            Layout30days.GestureRecognizers.Add(thirtydaytap);
        }

        private void listviewAcceptedQuestions_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Only completed surveys open their answers; tapping a rejected survey does nothing.
            if (sPageName == "Completed")
            {
                var listdata = e.Item as SurveyDetails;
                // The selection is cleared so the same row can be tapped again and raise
                // ItemTapped.
                listviewAcceptedQuestions.SelectedItem = null;
                Navigation.PushAsync(new frmCompletedQuestions("Completed", listdata.ServeyID, listdata.SPersonId, listdata.ServeyName) { Title = listdata.ServeyName });
            }
        }
    }
}
