/*
 * Fetches announcements and groups from the pull service, sorts the announcements newest first,
 * gives each an icon by file type and binds them to the list view. Tapping an item marks it
 * "Viewed" through the push service and then opens its details page. The search bar filters the
 * loaded list by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.Services;
using TalleTra.Model;
namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmAnnouncements : ContentPage
    {
        Announcemants[] colAnnouncements;
        /// <summary>
        /// The groups are fetched but only checked for null, so a null group result counts as a
        /// failed load even when announcements arrived.
        /// </summary>
        AllGroup[] colAllGroups;
        PullService oPullService = new PullService();
        PushService pushService = new PushService();
        /// <summary>
        /// The list that the search handler filters; it starts empty, so a search made before
        /// loading finishes shows no rows.
        /// </summary>
        List<Announcemants> listAnnouncements = new List<Announcemants>();
        public frmAnnouncements()
        {
            InitializeComponent();
            // DisplayData is async void and is not awaited, so the constructor returns while
            // loading goes on.
            DisplayData();
        }
        public async void DisplayData()
        {
            colAnnouncements = await oPullService.GetAllAnnouncements();
            colAllGroups = await oPullService.GetAllGroups();
            // A null result from either service call is left null here and answered below.
            colAllGroups = colAllGroups?.OrderByDescending(d => d.CreatedDate).ToArray();
            colAnnouncements = colAnnouncements?.OrderByDescending(d => d.CreatedDate).ToArray();
            // If either result is null, the spinner stops, a generic alert is shown and the list
            // stays unbound.
            if (colAnnouncements != null && colAllGroups != null)
            {
                listAnnouncements = colAnnouncements.ToList();
                foreach (Announcemants objAnnouncemants in colAnnouncements)
                {
                    // Only PNG and JPEG get the image icon; any other type, including a null one,
                    // gets the PDF icon.
                    if (objAnnouncemants.FileType == "image/png" || objAnnouncemants.FileType == "image/jpeg")
                    {
                        objAnnouncemants.ImageSource = "ImageIcon.png";
                    }
                    else
                    {
                        objAnnouncemants.ImageSource = "pdfimg.png";
                    }
                }
                if (listAnnouncements.Count() > 0)
                {
                    ListviewAnnouncements.ItemsSource = listAnnouncements;
                    // This builds a new list in the same order; the list view keeps the earlier
                    // instance, while searches filter this one.
                    listAnnouncements = listAnnouncements.OrderByDescending(i => i.CreatedDate).ToList();
                    labelNoRecord.IsVisible = false;
                    ActivityLoading.IsVisible = false;
                    ActivityLoading.IsRunning = false;
                }
                else
                {
                    // A successful but empty result shows the no-record label instead of an alert.
                    labelNoRecord.IsVisible = true;
                    ActivityLoading.IsVisible = false;
                    ActivityLoading.IsRunning = false;
                }
            }
            else
            {
                ActivityLoading.IsVisible = false;
                ActivityLoading.IsRunning = false;
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }
        async void ListviewAnnouncements_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (ListviewAnnouncements.SelectedItem != null)
            {
                Announcemants objAnnouncemants = ((ListView)sender).SelectedItem as Announcemants;
                if (objAnnouncemants != null)
                {
                    objAnnouncemants.AutoCodeGeneration = objAnnouncemants.AutoCodeGeneration;
                    objAnnouncemants.AID = objAnnouncemants.AID;
                    objAnnouncemants.UserMobileStatus = "Viewed";
                    objAnnouncemants.HRFileType = objAnnouncemants.HRFileType;
                    // The status update is awaited before navigating, so a slow update delays the
                    // details page.
                    await pushService.UpdateStatusforAnnouncement(objAnnouncemants);
                    await Navigation.PushAsync(new frmAnnouncementDetails(objAnnouncemants) { Title = objAnnouncemants.ATitle});
                    // Clearing the selection lets the same row be tapped again.
                    ListviewAnnouncements.SelectedItem = null;
                }
            }
        }
        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops the current navigation stack.
            App.Current.MainPage = new frmNavigationTestPage();
        }
        void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            ListviewAnnouncements.BeginRefresh();

            if (string.IsNullOrWhiteSpace(e.NewTextValue))
                ListviewAnnouncements.ItemsSource = listAnnouncements;
            else
                ListviewAnnouncements.ItemsSource = listAnnouncements.Where(i => i.ATitle.ToLower().Contains(e.NewTextValue.ToLower()));

            ListviewAnnouncements.EndRefresh();
        }
    }
}
