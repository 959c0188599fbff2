/*
 * Shows survey assignments from the pull service, filtered by the page mode given to the
 * constructor ("SurveyQuestions", "AcceptedQuestions", "Cancel", "Completed" or "Expired"), and
 * lets the user open or act on one. Each Appearing event calls DisplayData, which refetches the
 * list, sorts it newest first and rebuilds ObsebSurveyDetails, the collection the search bar
 * filters by name. Tapping a row either opens a detail page or, in "SurveyQuestions" mode, looks
 * up the inventory record and posts an Accept or Reject status through the push service.
 * MoreOptions runs the same accept/reject flow for callers that pass ids directly. It uses
 * oPullService, which only DisplayData assigns, so it depends on the page having appeared first.
 */
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmSurveyQuestions : ContentPage
	{
		/// <summary>
		/// Raw response from the pull service, replaced by its sorted copy before filtering.
		/// </summary>
		SurveyDetails[] colSurveyDetails;
		PushService oPushServices = new PushService();
		/// <summary>
		/// Filtered rows for the current mode. This is the list source and also the base set the
		/// search bar filters.
		/// </summary>
		private ObservableCollection<SurveyDetails> ObsebSurveyDetails { get; set; }
		/// <summary>
		/// Result of the most recent inventory lookup. It supplies the inventory id and the
		/// original CreatedBy and CreatedDate that are echoed back in each status update.
		/// </summary>
		SurveyInventaryIdGet oSurveyInventaryIdGet;
		/// <summary>
		/// Created in DisplayData and reused by the tap handler and MoreOptions.
		/// </summary>
		PullService oPullService;
		/// <summary>
		/// Mode string that picks both the filter in DisplayData and the tap behaviour. A value
		/// matching none of the branches leaves the list unset.
		/// </summary>
		string sPageName = string.Empty;
		public frmSurveyQuestions(string PageName)
		{
            InitializeComponent();
            sPageName = PageName;
        }

		/// <summary>
		/// This runs on every Appearing event, so returning from a pushed page refetches the list
		/// and rebuilds ObsebSurveyDetails from scratch. A null or empty response shows "No Records
		/// Found" and stops the spinner. The async void means any exception from the fetch goes
		/// unobserved by the caller.
		/// </summary>
		public async void DisplayData()
		{
			oPullService = new PullService();
			colSurveyDetails = await oPullService.getServiceDetails();
			if (colSurveyDetails != null)
			{
				if (colSurveyDetails.Count() > 0)
				{
					// Orders newest first by CreatedDate. Each mode branch below keeps that order,
					// because it adds matches in sequence.
					colSurveyDetails = colSurveyDetails.OrderByDescending(date => date.CreatedDate).ToArray();
					ObsebSurveyDetails = new ObservableCollection<SurveyDetails>();
					if (sPageName == "SurveyQuestions")
					{
						int Count = 0;
						foreach (var value in colSurveyDetails)
						{
							// A New survey whose EndDate has not passed belongs here. The same
							// survey with an EndDate of yesterday fails this test and appears
							// under "Expired" instead. The comparison uses local time.
							if (value.SurveyInventoriesStatus == Common.StatusNew && value.EndDate >= DateTime.Now)
							{
								Count += 1;
								// The label is hidden on each match. When nothing matches, the
								// block after the loop shows it instead.
								labelNoRecords.IsVisible = false;
								ObsebSurveyDetails.Add(value);
							}
						}
						if (Count == 0)
						{
							labelNoRecords.Text = "No Records Found";
							labelNoRecords.IsVisible = true;
						}
						listviewAcceptedQuestions.ItemsSource = ObsebSurveyDetails;
						LoadingData.IsRunning = false;
						LoadingData.IsVisible = false;
					}
					if (sPageName == "AcceptedQuestions")
					{

						int Count = 0;
						foreach (var value in colSurveyDetails)
						{
							// Partially completed surveys are grouped with accepted ones, so a
							// survey the user has started stays in this list.
							if (value.SurveyInventoriesStatus == Common.StatusAccepted || value.SurveyInventoriesStatus == Common.StatusPartialCompleted)
							{
								Count += 1;
								labelNoRecords.IsVisible = false;
								ObsebSurveyDetails.Add(value);
							}
						}
						if (Count == 0)
						{
							labelNoRecords.Text = "No Records Found";
							labelNoRecords.IsVisible = true;
						}
						listviewAcceptedQuestions.ItemsSource = ObsebSurveyDetails;
						LoadingData.IsRunning = false;
						LoadingData.IsVisible = false;
					}
					if (sPageName == "Cancel" || sPageName == "Completed")
					{
						int Count = 0;
						foreach (var value in colSurveyDetails)
						{
							// The ternary turns the mode into a status. "Cancel" matches
							// StatusReject and "Completed" matches StatusCompleted.
							if (value.SurveyInventoriesStatus == (sPageName == "Cancel" ? Common.StatusReject : Common.StatusCompleted))
							{
								Count += 1;
								labelNoRecords.IsVisible = false;
								ObsebSurveyDetails.Add(value);
							}
						}
						if (Count == 0)
						{
							labelNoRecords.Text = "No Records Found";
							labelNoRecords.IsVisible = true;
						}
						listviewAcceptedQuestions.ItemsSource = ObsebSurveyDetails;
						LoadingData.IsRunning = false;
						LoadingData.IsVisible = false;
					}
					if (sPageName == "Expired")
					{
						int Count = 0;
						foreach (var value in colSurveyDetails)
						{
							// This is the complement of the "SurveyQuestions" filter: >= there and
							// < here. Every New survey therefore lands in exactly one of those two
							// lists.
							if (value.SurveyInventoriesStatus == Common.StatusNew && value.EndDate < DateTime.Now)
							{
								Count += 1;
								labelNoRecords.IsVisible = false;
								ObsebSurveyDetails.Add(value);
							}
						}
						if (Count == 0)
						{
							labelNoRecords.Text = "No Records Found";
							labelNoRecords.IsVisible = true;
						}
						listviewAcceptedQuestions.ItemsSource = ObsebSurveyDetails;
						LoadingData.IsRunning = false;
						LoadingData.IsVisible = false;
					}
				}
				else
				{
					// An empty array from the service gets the same feedback as a null response.
					labelNoRecords.Text = "No Records Found";
					labelNoRecords.IsVisible = true;
					LoadingData.IsRunning = false;
					LoadingData.IsVisible = false;
				}
			}
			else
			{
				labelNoRecords.Text = "No Records Found";
				labelNoRecords.IsVisible = true;
				LoadingData.IsRunning = false;
				LoadingData.IsVisible = false;
			}

		}

		private async void listviewAcceptedQuestions_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			SurveyDetails oSurveyDetails = e.Item as SurveyDetails;
			Model.SendAnswers oSendAnswers;
			Model.R_Surveyinventories oR_Surveyinventories;
			APIStaus oAPIStaus;
			// Clears the selection so the tapped row does not stay highlighted.
			listviewAcceptedQuestions.SelectedItem = null;
			if (sPageName == "AcceptedQuestions")
			{
				await Navigation.PushAsync(new frmAcceptedQuestions(oSurveyDetails.ServeyID, oSurveyDetails.SPersonId) { Title = oSurveyDetails.ServeyName });
			}
			else if (sPageName == "Completed")
			{
				await Navigation.PushAsync(new frmCompletedQuestions("Completed", oSurveyDetails.ServeyID, oSurveyDetails.SPersonId, oSurveyDetails.ServeyName) { Title = oSurveyDetails.ServeyName });
			}
            else if (sPageName == "SurveyQuestions")
            {
                // The inventory lookup runs before the action sheet, so it happens even if the
                // user dismisses the sheet without choosing.
                oSurveyInventaryIdGet = await oPullService.getSuveyInventaryId(oSurveyDetails.ServeyID, oSurveyDetails.SPersonId);
                // Cancel and destruction buttons are empty strings. Any answer other than "Accept"
                // or "Reject" falls through to default and changes nothing.
                var action = await DisplayActionSheet("Choose Options", "", "", "Accept", "Reject");
                switch (action)
				{
					case "Accept":
							// The update carries only the status change; the answer array sent
							// with it is empty.
							List<Model.R_Surveyanswerinventories> Obj_R_Answerinventories = new List<Model.R_Surveyanswerinventories>();
							oR_Surveyinventories = new Model.R_Surveyinventories();
							oR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
							oR_Surveyinventories.ServeyID = oSurveyDetails.ServeyID;
							oR_Surveyinventories.SPersonID = oSurveyDetails.SPersonId;
							oR_Surveyinventories.FilledStatus = "";
							oR_Surveyinventories.SurveyInventoriesStatus = Common.StatusAccepted;
							// Creator fields come from the fetched inventory record, while
							// ModifiedBy and ModifiedDate record the current user and time.
							oR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
							oR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
							oR_Surveyinventories.ModifiedBy = Common.gUserId;
							oR_Surveyinventories.ModifiedDate = DateTime.Now;
							oR_Surveyinventories.MobileStatus = "U";
							oSendAnswers = new SendAnswers();
							oSendAnswers.R_SurveyInventories = oR_Surveyinventories;
							oSendAnswers.R_SurveyAnswerInventories = Obj_R_Answerinventories.ToArray();
							oAPIStaus = await oPushServices.pushFillingQuestions(oSendAnswers);
							// A null result from the push service ends the flow without any
							// message to the user.
							if (oAPIStaus != null)
							{
								// Only an exact "Success" counts. Any other message is shown to
								// the user as received.
								if (oAPIStaus.Message == "Success")
								{
									await Navigation.PushAsync(new frmAcceptedQuestions(oSurveyDetails.ServeyID, oSurveyDetails.SPersonId) { Title = oSurveyDetails.ServeyName });
								}
								else
								{
									await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
								}
							}
						break;
					case "Reject":
						List<Model.R_Surveyanswerinventories> oReject_R_Answerinventories = new List<Model.R_Surveyanswerinventories>();
						oR_Surveyinventories = new Model.R_Surveyinventories();
						oR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
						oR_Surveyinventories.ServeyID = oSurveyDetails.ServeyID;
						oR_Surveyinventories.SPersonID = oSurveyDetails.SPersonId;
						oR_Surveyinventories.FilledStatus = "";
						oR_Surveyinventories.SurveyInventoriesStatus = Common.StatusReject;
						oR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
						oR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
						oR_Surveyinventories.ModifiedBy = Common.gUserId;
						oR_Surveyinventories.ModifiedDate = DateTime.Now;
						oR_Surveyinventories.MobileStatus = "U";
						oSendAnswers = new Model.SendAnswers();
						oSendAnswers.R_SurveyInventories = oR_Surveyinventories;
						oSendAnswers.R_SurveyAnswerInventories = oReject_R_Answerinventories.ToArray();
						oAPIStaus = await oPushServices.pushFillingQuestions(oSendAnswers);
						if (oAPIStaus != null)
						{
							if (oAPIStaus.Message == "Success")
							{
								await DisplayAlert(Common.gApplicationName, "Your request is successfully submitted", "OK");
								// After a rejection the page pops itself instead of opening the
								// accepted-questions page.
								await Navigation.PopAsync();
							}
							else
							{
								await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
							}
						}
						break;
					default:
						break;
				}

			}
		}

		private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
		{
			// BeginRefresh and EndRefresh bracket the swap of ItemsSource.
			listviewAcceptedQuestions.BeginRefresh();
			if (string.IsNullOrWhiteSpace(e.NewTextValue))
			{
				listviewAcceptedQuestions.ItemsSource = ObsebSurveyDetails;
			}
			else
			{
				// Case-insensitive substring match on the survey name. For example, "sat" matches
				// "Customer Satisfaction". Whitespace-only text restores the full collection.
				listviewAcceptedQuestions.ItemsSource = ObsebSurveyDetails.Where(i => i.ServeyName.ToLower().Contains(e.NewTextValue.ToLower()));
			}
			listviewAcceptedQuestions.EndRefresh();
		}

		/// <summary>
		/// Same accept/reject flow as the tap handler, but it takes the ids and title as arguments
		/// instead of a tapped row. This sheet also offers a "Cancel" button.
		/// </summary>
		public async void MoreOptions(int SurveyId, int personId, string sTitle)
		{
			oSurveyInventaryIdGet = await oPullService.getSuveyInventaryId(SurveyId, personId);
			// Choosing "Cancel" returns that string, which reaches default and leaves the
			// inventory untouched.
			var action = await DisplayActionSheet("Choose Options", "Cancel", "", "Accept", "Reject");
            switch (action)
            {
				case "Accept":
					{
						List<Model.R_Surveyanswerinventories> Obj_R_Answerinventories = new List<Model.R_Surveyanswerinventories>();
						Model.R_Surveyinventories oR_Surveyinventories = new Model.R_Surveyinventories();
						oR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
						oR_Surveyinventories.ServeyID = SurveyId;
						oR_Surveyinventories.SPersonID = personId;
						oR_Surveyinventories.FilledStatus = "";
						oR_Surveyinventories.SurveyInventoriesStatus = Common.StatusAccepted;
						oR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
						oR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
						oR_Surveyinventories.ModifiedBy = Common.gUserId;
						oR_Surveyinventories.ModifiedDate = DateTime.Now;
						oR_Surveyinventories.MobileStatus = "U";
						SendAnswers oSendAnswers = new SendAnswers();
						oSendAnswers.R_SurveyInventories = oR_Surveyinventories;
						oSendAnswers.R_SurveyAnswerInventories = Obj_R_Answerinventories.ToArray();
						APIStaus oAPIStaus = await oPushServices.pushFillingQuestions(oSendAnswers);
                        if (oAPIStaus != null)
                        {
							if (oAPIStaus.Message == "Success")
							{
								await Navigation.PushAsync(new frmAcceptedQuestions(SurveyId, personId) { Title = sTitle });
							}
							else
							{
								await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
							}
						}
					}
					break;
				case "Reject":
					{

						List<Model.R_Surveyanswerinventories> oReject_R_Answerinventories = new List<Model.R_Surveyanswerinventories>();
						Model.R_Surveyinventories oR_Surveyinventories = new Model.R_Surveyinventories();
						oR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
						oR_Surveyinventories.ServeyID = SurveyId;
						oR_Surveyinventories.SPersonID = personId;
						oR_Surveyinventories.FilledStatus = "";
						// The Reject branch differs from Accept only in this status and in what
						// happens after success.
						oR_Surveyinventories.SurveyInventoriesStatus = Common.StatusReject;
						oR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
						oR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
						oR_Surveyinventories.ModifiedBy = Common.gUserId;
						oR_Surveyinventories.ModifiedDate = DateTime.Now;
						oR_Surveyinventories.MobileStatus = "U";
						SendAnswers oSendAnswers = new SendAnswers();
						oSendAnswers.R_SurveyInventories = oR_Surveyinventories;
						oSendAnswers.R_SurveyAnswerInventories = oReject_R_Answerinventories.ToArray();
						APIStaus oAPIStaus = await oPushServices.pushFillingQuestions(oSendAnswers);
						if (oAPIStaus != null)
                        {
							if (oAPIStaus.Message == "Success")
							{
								await DisplayAlert(Common.gApplicationName, "Your request is successfully submitted", "OK");
								// On success the page is popped, so MoreOptions is expected to be
								// called while this page is on the navigation stack.
								await Navigation.PopAsync();
							}
							else
							{
								await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
							}
						}
					}
					break;
				default:
					break;
            }
		}

		/// <summary>
		/// Firing on every appearance means returning from a pushed detail page shows statuses
		/// updated there.
		/// </summary>
		private void ContentPage_Appearing(object sender, EventArgs e)
		{
			DisplayData();
		}
    }
}
