/*
 * Home screen page that, when built and again each time it appears, pulls policy files, job
 * careers and announcements, then counts the entries whose UserMobileStatus is "New" and shows or
 * hides a count badge for each section. A carousel cycles seven bundled banner images every two
 * seconds. Tap handlers either push a section page onto the current navigation stack or replace
 * the application's main page outright. The three fill methods are async void, so they run
 * concurrently, their exceptions are swallowed, and a badge keeps its previous state when a pull
 * throws.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using TalleTra.ViewModels;
using Xamarin.Forms;

namespace TalleTra
{
    public partial class frmNavigationTestPage : ContentPage
    {
        /// <summary>
        /// Only FillDataAnnouncements uses this shared instance; the policies and jobs fills each
        /// create their own PullService.
        /// </summary>
        PullService oPullService = new PullService();
        PushService pushService = new PushService();
        /// <summary>
        /// Each fill method overwrites its own array here with the latest pulled result.
        /// </summary>
        IMSFiles[] colIMSFiles;
        R_JobCareers[] r_JobCareers;
        Announcemants[] colAnnouncements;
        AllGroup[] colAllGroups;

        public frmNavigationTestPage()
        {
            InitializeComponent();

            // These fills run here and again in OnAppearing, so a page that appears after
            // construction requests each list twice.
            FillDataPolicies();
            FillDataJobs();
            FillDataAnnouncements();

            var images = new ObservableCollection<CarouselViewImage>
                    {
                        new CarouselViewImage {Image="banner1.jpg"},
                        new CarouselViewImage {Image="banner2.jpg"},
                        new CarouselViewImage {Image="banner3.jpg"},
                        new CarouselViewImage {Image="banner4.jpg"},
                        new CarouselViewImage {Image="banner5.jpg"},
                        new CarouselViewImage {Image="banner6.jpg"},
                        new CarouselViewImage {Image="banner7.jpg"}
                    };

            CarouselImages.ItemsSource = images;
            // Returning true keeps the timer firing every two seconds for as long as it runs.
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                // The modulo wraps the carousel back to the start: at position 6 of 7 images, (6 +
                // 1) % 7 gives 0, the first banner.
                CarouselImages.Position = (CarouselImages.Position + 1) % images.Count;

                return true;
            });
        }

        private async void SurveyTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // This replaces the whole main page rather than pushing it, so back navigation cannot
            // return here; the menu becomes the master at 0.6 opacity and the dashboard sits
            // inside a NavigationPage coloured from Common.gApplicationColorCode.
            Application.Current.MainPage = new MasterDetailPage { Master = new frmMenuItems() { Title = "Menu", Opacity = 0.6 },

                                                                  Detail = new NavigationPage(new frmDashBoard())
                                                                         {
                                                                            BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),
                                                                            BarTextColor = Color.White
                                                                          }
            };
        }

        private async void DMSTapGestureRecognizer_Tapped(Object sender, EventArgs e)
        {
        }

        public async void FillDataPolicies()
        {

            PullService psPullService = new PullService();
            try
            {
                colIMSFiles = await psPullService.GetIMSFiles();

                // Only an exact, case-sensitive "New" counts: three "New" entries among ten files
                // give a badge of "3".
                int IMSCountResult = colIMSFiles.Where(i => i.UserMobileStatus == "New").Count();
                // A zero count hides the badge stack, though the label below is still set to "0".
                if (IMSCountResult > 0)
                {
                    stackCountPolicies.IsVisible = true;
                }
                else
                {
                    stackCountPolicies.IsVisible = false;
                }
                lblCountPolicies.Text = IMSCountResult.ToString();
            }
            catch (Exception)
            {
            }

        }
        public async void FillDataJobs()
        {

            PullService psPullService = new PullService();
            try
            {
                // The job list is requested for the current user held in Common.gUserId.
                r_JobCareers = await psPullService.GetJobCareers(Common.gUserId);

                int JobCount = r_JobCareers.Where(i => i.UserMobileStatus == "New").Count();

                if (JobCount > 0)
                {
                    stackCountJobs.IsVisible = true;
                }
                else
                {
                    stackCountJobs.IsVisible = false;
                }


                lblCountJob.Text = JobCount.ToString();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Same as the policies badge, but for announcements.
        /// </summary>
        public async void FillDataAnnouncements()
        {
            try
            {
                // Unlike the other two fills, this one uses the page's shared oPullService field.
                colAnnouncements = await oPullService.GetAllAnnouncements();

                int AnnCountResult = colAnnouncements.Where(i => i.UserMobileStatus == "New").Count();
                if (AnnCountResult > 0)
                {
                    stackCountAnnounce.IsVisible = true;
                }
                else
                {
                    stackCountAnnounce.IsVisible = false;
                }
                lblCountAnnounce.Text = AnnCountResult.ToString();
            }
            catch (Exception)
            {
            }
        }



        private void LogOutTapGestureRecognizer_Tapped(Object sender, EventArgs e)
        {
            // Logging out swaps the main page for frmFirstPage, dropping the current navigation
            // stack.
            Application.Current.MainPage = new frmFirstPage();
        }

        private void Announcement_Tapped(object sender, EventArgs e)
        {
            // Navigation.PushAsync needs this page to be hosted inside a NavigationPage; the
            // returned task is not awaited.
            Navigation.PushAsync(new frmAnnouncements());
        }

        private void Policies_Tapped(object sender, EventArgs e)
        {
            // Because the push is not awaited, this catch only sees exceptions thrown
            // synchronously, such as from the frmIMSMainFolders constructor.
            try
            {
                Navigation.PushAsync(new frmIMSMainFolders(27, "EAMDOCS/Policies/") { Title = "Policies" });
            }
            catch (Exception)
            {
            }

        }

        private void Letters_Tapped(object sender, EventArgs e)
        {
            try
            {
                Navigation.PushAsync(new frmLetters() { Title = "Requests" });
            }
            catch (Exception)
            {
            }
        }
        private void Classifiers_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmViewClassifiers() { Title = "Classifieds" });
        }

        private async void Attendents_Tapped(object sender, EventArgs e)
        {
            // This tile opens no page and only shows a fixed unavailable alert.
            await DisplayAlert("Alert", "The service is temporarily unavailable", "ok");
        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // The toolbar item replaces the main page with frmFirstNavigation instead of pushing
            // it.
            Application.Current.MainPage = new frmFirstNavigation();
        }

        private void PersonalInfo_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmPersonalInfo() { Title = "Personal Info" });
        }

        private void Suggestions_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmSuggestions() { Title = "Feedback" });
        }

        private void Careers_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmJobCareers() { Title = "Job Info" });
        }

        private void Leadership_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmSurveyQuestions("SurveyQuestions") { Title = "Accepted" });
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Refilling on each appearance updates the badge counts after returning from a pushed
            // page, for example after reading announcements.
            FillDataPolicies();
            FillDataAnnouncements();
            FillDataJobs();
        }



    }


}
