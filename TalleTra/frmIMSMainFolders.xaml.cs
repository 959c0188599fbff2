/*
 * Shows a list of file records fetched from the pull service, sorted newest first and given an
 * icon by MIME type, with a search bar that filters that same set by file name. Picking a record
 * sets its status to "Viewed" through the push service, then opens an image or PDF viewer with the
 * folder path given to the constructor. The search and selection handlers both work from the array
 * filled by FillData.
 */
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmIMSMainFolders : ContentPage
    {
        List<TalleTra.Model.IMSFolders> listIMSFolders = new List<IMSFolders>();
        /// <summary>
        /// Holds the full fetched set in date order; search always filters from this array, so it
        /// is never replaced by a filtered view.
        /// </summary>
        TalleTra.Model.IMSFiles[] colIMSFiles;
        private TalleTra.Services.PushService oPushService = new PushService();
        int folderId;
        string sFolderPath = string.Empty;
        public frmIMSMainFolders(int PageNameId, string Folderpath)
        {
            InitializeComponent();
            folderId = PageNameId;
            sFolderPath = Folderpath;
            // FillData is async void, so the constructor returns before the data arrives; the
            // activity indicator stays up until FillData hides it.
            FillData();
        }
        public async void FillData()
        {
            PullService oPullService = new PullService();
            try
            {
                colIMSFiles = await oPullService.GetIMSFiles();
                // Reassigning the sorted array means later search results keep newest-first order.
                colIMSFiles = colIMSFiles.OrderByDescending(files => files.CreatedDate).ToArray();
                if (colIMSFiles.Count() > 0)
                {
                    labelNoRecord.IsVisible = false;
                    listViewFiles.ItemsSource = colIMSFiles;
                    // PNG and JPEG get the image icon; every other type, PDF or not, gets the PDF
                    // icon.
                    foreach (var item in colIMSFiles)
                    {
                        if (item.FileType == "image/png" || item.FileType == "image/jpeg")
                        {
                            item.ImageSource = "ImageIcon.png";
                        }
                        else
                        {
                            item.ImageSource = "pdfimg.png";
                        }
                    }
                    ActivityLoading.IsRunning = false;
                    ActivityLoading.IsVisible = false;
                }
                else
                {
                    // With no records the spinner is hidden and the no-record label shown, and
                    // ItemsSource is left unset.
                    ActivityLoading.IsRunning = false;
                    ActivityLoading.IsVisible = false;
                    labelNoRecord.IsVisible = true;
                    return;
                }
            }
            catch (Exception)
            {
                // A failed fetch hides the spinner and shows an alert, but does not show the
                // no-record label.
                ActivityLoading.IsRunning = false;
                ActivityLoading.IsVisible = false;
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }
        private async void listViewFoldersName_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // Clearing the selection on Appearing raises this event with no item; this check
                // ignores that case.
                if (listViewFiles.SelectedItem != null)
                {
                    TalleTra.Model.IMSFiles objIMSFiles = ((ListView)sender).SelectedItem as TalleTra.Model.IMSFiles;

                    if (objIMSFiles != null)
                    {
                        objIMSFiles.AutoCodeGeneration = objIMSFiles.AutoCodeGeneration;
                        objIMSFiles.UserId = objIMSFiles.UserId;
                        // The status is pushed before navigating, so if UpdateStatus throws, no
                        // viewer opens and the alert is shown instead.
                        objIMSFiles.UserMobileStatus = "Viewed";
                        objIMSFiles.HRFileType = objIMSFiles.HRFileType;
                        await oPushService.UpdateStatus(objIMSFiles);
                        if (objIMSFiles.FileType == "image/jpeg" || objIMSFiles.FileType=="image/png")
                        {
                            await Navigation.PushAsync(new frmViewImage(objIMSFiles.FileName, sFolderPath) { Title = objIMSFiles.FileName });
                        }
                        else if (objIMSFiles.FileType == "application/pdf")
                        {
                            await Navigation.PushAsync(new frmViewPDF(objIMSFiles.FileName, sFolderPath) { Title = objIMSFiles.FileName });
                        }
                    }
                }
            }
            catch (Exception)
            {
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            // Clearing the selection lets the same file be picked again after returning from a
            // viewer.
            listViewFiles.SelectedItem = null;
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                listViewFiles.BeginRefresh();
                // Empty or whitespace-only text restores the full list.
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    listViewFiles.ItemsSource = colIMSFiles;
                }
                else
                {
                    // Lower-casing both sides gives a case-insensitive substring match, e.g. "Rep"
                    // matches "report.pdf".
                    listViewFiles.ItemsSource = colIMSFiles.Where(i => i.FileName.ToLower().Contains(e.NewTextValue.ToLower()));
                }
                listViewFiles.EndRefresh();
            }
            catch (Exception)
            {
                // EndRefresh runs here too, so an exception while filtering does not leave the
                // list stuck refreshing.
                listViewFiles.EndRefresh();
            }
        }
    }
}
