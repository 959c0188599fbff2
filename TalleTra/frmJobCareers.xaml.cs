using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmJobCareers : ContentPage
    {
        /// <summary>
        /// One instance serves every selection on this page, so status updates reuse it rather than
        /// creating a service per tap.
        /// </summary>
        PushService pushService = new PushService();
        R_JobCareers[] r_JobCareers;
        /// <summary>
        /// FillData is started but not awaited, so the page appears with the loading indicator
        /// running until the fetch completes.
        /// </summary>
        public frmJobCareers()
        {
            InitializeComponent();
            FillData();
        }

        /// <summary>
        /// async void: the caller cannot await it, and any exception not caught here would be
        /// unobserved, so the whole body stays inside the try.
        /// </summary>
        public async void FillData()
        {
            PullService pullService = new PullService();
            try
            {
                r_JobCareers = await pullService.GetJobCareers(General.Common.gUserId);
                // Sort by the created date, newest first
                r_JobCareers = r_JobCareers.OrderByDescending(files => files.CreatedDate).ToArray();

                // Icons are assigned after ItemsSource is set; the cells show them only if
                // R_JobCareers raises change notification for ImageSource.
                if(r_JobCareers.Count() > 0)
                {
                    labelNoRecord.IsVisible = false;
                    listViewFiles.ItemsSource = r_JobCareers;
                    foreach(var job in r_JobCareers)
                    {
                        // Only PNG and JPEG count as images; every other or null FileType gets the
                        // PDF icon.
                        if (job.FileType == "image/png" || job.FileType == "image/jpeg")
                        {
                            job.ImageSource = "ImageIcon.png";
                        }
                        else
                        {
                            job.ImageSource = "PdfIcon.png";
                        }
                    }

                    // Add the code for closing the loading
                    ActivityLoading.IsRunning = false;
                    ActivityLoading.IsVisible = false;
                }
                else
                {
                    ActivityLoading.IsRunning = false;
                    ActivityLoading.IsVisible = false;
                    labelNoRecord.IsVisible = true;
                }
            }
            catch (Exception)
            {
                ActivityLoading.IsRunning = false;
                ActivityLoading.IsVisible = false;
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }


       

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Refresh the list
                listViewFiles.BeginRefresh();

                // Check if the search query is empty
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    listViewFiles.ItemsSource = r_JobCareers;
                }
                else
                {
                    // Filtering is case-insensitive substring matching; a null JobTitle would
                    // throw and leave the list unchanged. Before the fetch finishes r_JobCareers
                    // is null and this also throws.
                    listViewFiles.ItemsSource = r_JobCareers.Where(i => i.JobTitle.ToLower().Contains(e.NewTextValue.ToLower()));
                }

                // End refresh
                listViewFiles.EndRefresh();

            }
            catch (Exception)
            {
            }
        }
        // ItemSelected is the current element that is selected
        // sender will be listview
        // sender has a SelecteItem property. It will contain the value || null
        private async void listViewFiles_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // Check if there is anything in SelectedItem, if its null it will not be selected
                if (listViewFiles.SelectedItem != null)
                {
                    // Type cast the sender to the ListView
                    // Casts the sender so the item read is the one from the list that raised the
                    // event.
                    R_JobCareers selectedFile = ((ListView)sender).SelectedItem as R_JobCareers;
                    if (selectedFile != null)
                    {
                        selectedFile.AutoCodeGeneration = selectedFile.AutoCodeGeneration;
                        selectedFile.UserId = General.Common.gUserId;
                        // Marks the entry as viewed locally before the server update, so the
                        // details page receives the updated object even if the call fails after
                        // the change.
                        selectedFile.UserMobileStatus = "Viewed";
                        selectedFile.HRFileType = selectedFile.HRFileType;
                        // Update the status of the job
                        await pushService.UpdateStatusforJob(selectedFile);
                        // Redirect it to the details page
                        await Navigation.PushAsync(new frmJobCareersDetails(selectedFile) { Title = selectedFile.JobTitle });
                    }

                }
            }
            catch (Exception)
            {
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }
    }
}
