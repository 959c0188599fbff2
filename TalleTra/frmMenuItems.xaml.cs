/*
 * Builds the app's slide-out menu and turns taps on its entries into navigation. The constructor
 * shows the signed-in employee from the shared Common values and then fills ListMenu through
 * withLoginMenu. ListMenu_ItemTapped reads the tapped entry's ItemName, pushes the matching page
 * onto the Detail NavigationPage of the app's MasterDetailPage, and closes the menu pane. Sign Out
 * instead replaces the whole MainPage. The item names in the list and the case labels in the
 * switch must stay identical, because the display text is the only key linking them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.General;

namespace TalleTra
{
	/// <summary>
	/// One row of the menu list, either a tappable entry with an icon or a section header, as set
	/// by the two flags.
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class MenuItem
	{
		/// <summary>
		/// Image file name for the row icon; header rows leave it null.
		/// </summary>
		public string ImgURL { get; set; }
		/// <summary>
		/// Display text, also used as the routing key in ListMenu_ItemTapped, so renaming it here
		/// requires renaming the matching case label.
		/// </summary>
		public string ItemName { get; set; }

		/// <summary>
		/// True for rows that open a page; every row built in withLoginMenu sets this as the
		/// opposite of isHeader.
		/// </summary>
		public bool isMenuItem { get; set; }

		public bool isHeader { get; set; }

	}
	public partial class frmMenuItems : ContentPage
	{
		
		public frmMenuItems()
		{
			try
			{
				InitializeComponent();
				labelName.Text = Common.gEmployeeName;
				// Appends with += rather than assigning, so any text the XAML gives this label
				// stays in front of the code.
				labelEmpCode.Text += Common.gEmpCode;
				withLoginMenu();
			}
			catch (Exception ex)
			{

			}
		}
		/// <summary>
		/// Builds the full menu in display order and binds it in one assignment, so the list
		/// appears as Happiness entries, HR entries, then Sign Out.
		/// </summary>
		public void withLoginMenu()
		{
			try
			{
				List<MenuItem> dataMenu = new List<MenuItem>();
				// Header rows also reach ListMenu_ItemTapped when tapped; "Happiness" matches no
				// case, so the tap only clears the selection.
				dataMenu.Add(new MenuItem { ItemName = "Happiness", isMenuItem = false, isHeader = true });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_user.png", ItemName = "User Profile", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_servey.png", ItemName = "Survey", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_accepted.png", ItemName = "Accepted", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_completed.png", ItemName = "Completed", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_cancel.png", ItemName = "Cancel", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_dashboardasd.png", ItemName = "Dashboard", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_Expired.png", ItemName = "Expired", isMenuItem = true, isHeader = false });

				dataMenu.Add(new MenuItem { ItemName = "HR", isMenuItem = false, isHeader = true });
				dataMenu.Add(new MenuItem { ImgURL = "DMSDB_Policies1.png", ItemName = "Policies", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "DMSDB_Letters1.png", ItemName = "Requests", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "DMSDB_Announcement1.png", ItemName = "Announcements", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "DMSDB_Classifiers1.png", ItemName = "Classifieds", isMenuItem = true, isHeader = false });
				dataMenu.Add(new MenuItem { ImgURL = "jobcareerwhite.png", ItemName = "Job Careers", isMenuItem = true, isHeader = false });

				dataMenu.Add(new MenuItem { ImgURL = "DMSDB_Suggestions.png", ItemName = "Feedback", isMenuItem = true, isHeader = false });

				// A header with no ItemName acts as a blank separator before Sign Out; a tap on it
				// switches on null, which matches no case.
				dataMenu.Add(new MenuItem {  isMenuItem = false, isHeader = true });
				dataMenu.Add(new MenuItem { ImgURL = "Dash_logout.png", ItemName = "Sign Out", isMenuItem = true, isHeader = false });

				// Assigning a new list replaces any earlier items, so calling this again rebuilds
				// the menu rather than adding duplicates.
				ListMenu.ItemsSource = dataMenu;
			}
			catch (Exception ex)
			{

			}
		}
        private async void ListMenu_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Returns without clearing anything when nothing is selected.
                if (((ListView)sender).SelectedItem == null)
                    return;
                string selectedValue = (((ListView)sender).SelectedItem as MenuItem).ItemName;
                // Assumes the app's MainPage is a MasterDetailPage whose Detail is a
                // NavigationPage; any other shape throws an InvalidCastException, which the catch
                // below reports.
                NavigationPage NavPage = (NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail;
                // The same MainPage as the line above, kept so the menu pane can be closed after
                // the push.
                MasterDetailPage objMaster = (MasterDetailPage)Application.Current.MainPage;

                // Each navigation case first sets IsPresented to false to hide the menu, then
                // pushes a new page instance, so repeated taps stack separate copies.
                switch (selectedValue)
                {
                    case "User Profile":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmPersonalInfo { Title = "User Profile" });
                        break;
                    case "Survey":
                        objMaster.IsPresented = false;
                        // Survey, Accepted and Expired share frmSurveyQuestions, and the string
                        // argument selects which list it shows.
                        await NavPage.PushAsync(new frmSurveyQuestions("SurveyQuestions") { Title = "Survey" });
                        break;
                    case "Accepted":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmSurveyQuestions("AcceptedQuestions") { Title = "Accepted" });
                        break;
                    case "Completed":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmSurveyCompletedDetails("Completed") { Title = "Completed" });
                        break;
                    case "Cancel":
                        objMaster.IsPresented = false;
                        // The entry is labelled "Cancel" but passes "Rejected" and titles the page
                        // "Canceled".
                        await NavPage.PushAsync(new frmSurveyCompletedDetails("Rejected") { Title = "Canceled" });
                        break;
                    case "Dashboard":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmDashBoardforHistory { Title = "Dashboard" });
                        break;
                    case "Expired":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmSurveyQuestions("Expired") { Title = "Expired" });
                        break;
                    case "Policies":
                        objMaster.IsPresented = false;
                        // Opens the folder view with the given number and path prefix.
                        await NavPage.PushAsync(new frmIMSMainFolders(27, "EAMDOCS/Policies/") { Title = "Policies" });
                        break;
                    case "Requests":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmLetters { Title = "Requests" });
                        break;
                    case "Announcements":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmAnnouncements { Title = "Announcements" });
                        break;
                    case "Classifieds":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmViewClassifiers { Title = "Classifieds" });
                        break;
                    case "Time Sheets":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmAttendence { Title = "Time Sheets" });
                        break;
                    case "Feedback":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmSuggestions { Title = "Feedback" });
                        break;
                    case "Job Careers":
                        objMaster.IsPresented = false;
                        await NavPage.PushAsync(new frmJobCareers { Title = "Job Careers" });
                        break;

                    case "Sign Out":
                        // Replacing MainPage drops the MasterDetailPage and its navigation stack;
                        // the selection reset afterwards acts on a list no longer shown.
                        Application.Current.MainPage = new frmFirstPage();
                        break;
                }
                ((ListView)sender).SelectedItem = null;
            }
            catch (Exception ex)
            {
                ((ListView)sender).SelectedItem = null;
                // Any failure in casting, navigation or page construction ends here after the
                // selection is cleared, so the same entry can be tapped again.
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }

	}
}
