using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PCLStorage;
using Plugin.Connectivity;

namespace TalleTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmViewClassifiers : TabbedPage
	{
        List<int?> _classifierRowCountList, _unclassifiedCountList;
        List<string> _classifierRowStatus;

        /// <summary>
        /// Constructor.
        /// </summary>
        public frmViewClassifiers()
        {
            InitializeComponent();
            FindResult();
		}

        /// <summary>
        /// async void, so the constructor returns before the reachability check finishes and tabs
        /// are added later; exceptions here are not observed by the caller.
        /// </summary>
        private async void FindResult()
        {
            // Only reachability of this fixed host is tested, not the processing service URL read
            // later from application properties.
            if (await CrossConnectivity.Current.IsRemoteReachable("203.0.113.10"))
            {
                await GetDataAsync();
                // Not awaited; its dialogs and navigation run after this method has already
                // returned.
                InitializeTabListAsync();
            }
            else
            {
                await DisplayAlert("Message", "You are not connected to the Server (Internet). Press OK to back", "OK");
                await Navigation.PopAsync();
            }
        }
        #region Connect to the Processing Service to download the classifier information
   
        /// <summary>
        /// This function is used to download the classifier information
        /// </summary>
        private async Task GetDataAsync()
        {
            // Any failure (missing property, bad URL, network error) is swallowed, leaving the
            // lists as they were; when the first download fails they stay null and no tabs are
            // created.
            try
            {
                Uri uri = new Uri(Application.Current.Properties["CurrentProcessingServiceURL"].ToString() + "/Umbraco/Api/TalleTra/");

                // Both lists are assumed to have one entry per classifier in the same order, since
                // the index is the only link between count, status and tab.
                _classifierRowCountList = await HTTPServices.GetClassifierRowCountList(uri, Application.Current.Properties["UserName"].ToString(), Application.Current.Properties["Password"].ToString(), (bool)Application.Current.Properties["BasicAuthenticationRequired"]);
                _unclassifiedCountList = await HTTPServices.GetUnclassifiedCountList(uri, Application.Current.Properties["UserName"].ToString(), Application.Current.Properties["Password"].ToString(), (bool)Application.Current.Properties["BasicAuthenticationRequired"]);

                // Status is built in step with the row count list, so the two always have equal
                // length and matching indexes.
                _classifierRowStatus = new List<string>(_classifierRowCountList.Count);

                foreach (int? status in _classifierRowCountList)
                {
                    // A count of -1 means the classifier file is missing, 0 means the file exists
                    // with no account data, and any other value (including null) counts as having
                    // data.
                    switch (status)
                    {
                        case -1:
                            _classifierRowStatus.Add("FileNotAvailable");
                            break;
                        case 0:
                            _classifierRowStatus.Add("NoAccountDataInFile");
                            break;
                        default:
                            _classifierRowStatus.Add("HaveAccountData");
                            break;
                    }
                }

                // Stored application-wide so the tab pages can read the same lists by classifier
                // number.
                Application.Current.Properties["ClassifierRowCountList"] = _classifierRowCountList;
                Application.Current.Properties["ClassifierUnclassifiedCountList"] = _unclassifiedCountList;
                Application.Current.Properties["ClassifierRowStatus"] = _classifierRowStatus;
            }
            catch
            {

            }
        }

        #endregion

        #region Create tabs based on classifier status and initialize the content of the tabs based on the TabList

        /// <summary>
        /// This function is used to initialize the classifiers tabs based on the tab list
        /// </summary>
        public async void InitializeTabListAsync()
        {
            if (_classifierRowCountList != null)
            {
                int count = 0;
                // Unboxing each element to int throws if the downloaded list holds a null.
                foreach (int row in _classifierRowCountList)
                {
                    // Status list is indexed by count, which advances once per row, so every row
                    // maps to the status at the same position.
                    switch (_classifierRowStatus[count])
                    {
                        case "HaveAccountData":
                            // Arguments are the tab's index in Children (read before the add) and
                            // a 1-based classifier number, e.g. the third row gets index 2 and
                            // number 3.
                            this.Children.Add(new frmClassifierTab(this.Children.Count, count + 1));
                            count = count + 1;
                            break;
                        case "NoAccountDataInFile":
                            this.Children.Add(new frmClassifierNoAccountData(this.Children.Count, count + 1));
                            count = count + 1;
                            break;
                        case "FileNotAvailable":
                            this.Children.Add(new frmClassfierNotAvailable(this.Children.Count, count + 1));
                            count = count + 1;
                            break;
                        default:
                            break;
                    }
                }

                //Find if the current tab status is NoAccountDataInFile, if so, hook up its create account button
                if (CurrentPage is frmClassifierNoAccountData)
                {
                    // Only the page that is current right after building, normally the first tab,
                    // is checked; other tabs of this kind get no prompt and no handler here.
                    string message = CurrentPage.Title + " has no account has been created.\nWould you like to create a new account?";
                    var result = await DisplayAlert("Message", message, "Yes", "No");

                    // If the user select No, then return back to the main page
                    if (!result)
                    {
                        // Declining leaves this page entirely rather than just skipping the
                        // prompt.
                        await Navigation.PopAsync();
                        return;
                    }

                    ((frmClassifierNoAccountData)CurrentPage).btnCreateIoTHubAccount.Clicked += btnCreateIoTHubAccountFromFromfrmClassifierNoAccountData_ClickedAsync;
                }
                //If the current tab status is FileNotAvailable, hook up its "Request new classifier" button.
                else if (CurrentPage is frmClassfierNotAvailable)
                {
                    string message = CurrentPage.Title + " service is missing. Would you like to add more classifier information?";
                    var result = await DisplayAlert("Message", message, "Yes", "No");

                    // If the user select No, then return back to the main page
                    if (!result)
                    {
                        await Navigation.PopAsync();
                        return;
                    }

                    ((frmClassfierNotAvailable)CurrentPage).btnRequestNewClassifierFrom_frmClassfierNotAvailable.Clicked += btnRefreshNow_ClickedFromfrmClassfierNotAvailable_ClickedAsync;
                }
            }
        }
        #endregion

        /// <summary>
        /// This function responds to the Refresh button in the "frmClassfierNotAvailable" tab page.
        /// </summary>
        private async void btnRefreshNow_ClickedFromfrmClassfierNotAvailable_ClickedAsync(object sender, EventArgs e)
        {
            string status;

            try
            {
                Uri uri = new Uri(Application.Current.Properties["CurrentProcessingServiceURL"].ToString()
                   + "/Umbraco/Api/TalleTra/RefreshClassifierTemplateCache/");

                // The returned status is not inspected; success is reported whenever no exception
                // is thrown.
                status = await HTTPServices.GetResponseFromProcessingServiceControlMessage(uri, null, Application.Current.Properties["UserName"].ToString(),
                    Application.Current.Properties["Password"].ToString(), (bool)Application.Current.Properties["BasicAuthenticationRequired"]);

                await DisplayAlert("Message", "This request is sent to the processing service successfully.", "ok");
            }
            catch
            {
                // Every failure is reported as the service being busy, whatever the actual cause.
                await DisplayAlert("Error", "This request is PENDING because the Happy service is busy now.", "ok");
            }
        }

        /// <summary>
        /// This function responds to the "Create IoTHub Account" button in the "frmClassifierNoAccountData" tab page.
        /// </summary>
        private async void btnCreateIoTHubAccountFromFromfrmClassifierNoAccountData_ClickedAsync(object sender, EventArgs e)
        {
            Button sentFrom = (Button)sender;

            // CommandParameter must hold this tab's index in Children as an int, matching the
            // index passed at construction; otherwise the cast or lookup throws.
            frmClassifierNoAccountData thisPage = (frmClassifierNoAccountData)this.Children[(int)sentFrom.CommandParameter];
            string classifierName = thisPage.Title;

            // The tab title is appended unencoded as the classifier name in the request path.
            Uri uri = new Uri(Application.Current.Properties["CurrentProcessingServiceURL"].ToString()
                + "/Umbraco/Api/TalleTra/NewIoTAccountRequest/" + classifierName);

            string status = null;

            // Unlike the refresh handler there is no try/catch, so a failed request escapes this
            // async void handler.
            status = await HTTPServices.GetResponseFromProcessingServiceControlMessage(uri, null, Application.Current.Properties["UserName"].ToString(),
                    Application.Current.Properties["Password"].ToString(), (bool)Application.Current.Properties["BasicAuthenticationRequired"]);

            await DisplayAlert("Notification", "Your request has been submitted to create an IoT hub account for "
                + classifierName + ". Please do not submit more than once.", "ok");
        }
    }
}
