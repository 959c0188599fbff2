/*
 * Serves as the landing page after sign-in: it greets the employee and routes to the app's
 * sections. Each tap handler replaces Application.Current.MainPage instead of pushing, so the back
 * stack is dropped and this page can't be reached by going back. The survey and DMS taps build the
 * same menu-plus-navigation shell, coloured from Common.gApplicationColorCode, and differ only in
 * the detail page.
 */
using FFImageLoading.Forms;
using TalleTra.General;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmFirstNavigation : ContentPage
	{		
		public frmFirstNavigation ()
		{
			InitializeComponent ();
            
            // Common.gEmployeeName is read once at construction, so a later change won't refresh
            // the label.
            labelUserName.Text = Common.gEmployeeName;
        }

     

        /// <summary>
        /// Tablets go straight to the tablet survey page, while phones land on the dashboard
        /// instead.
        /// </summary>
        async void SurveyTapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                Application.Current.MainPage = new MasterDetailPage
                {
                    Master = new frmMenuItems { Title = "Menu" },
                    Detail = new NavigationPage(new frmSurveyQuestiosTablet())
                    {
                        BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),
                        BarTextColor = Color.White
                    }
                };
            }
            else
            {
                Application.Current.MainPage = new MasterDetailPage
                {
                    Master = new frmMenuItems { Title = "Menu" },
                    Detail = new NavigationPage(new frmDashBoard())
                    {
                        BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),
                        BarTextColor = Color.White
                    }
                };
            }
        }

        async void DMSTapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {

            Application.Current.MainPage = new MasterDetailPage
            {
                Master = new frmMenuItems { Title = "Menu" },
                Detail = new NavigationPage(new frmNavigationTestPage())
                {
                    BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),
                    BarTextColor = Color.White
                }
            };
		}
        void LogOutTapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
			 // Replaces the root with a new start page; no shared Common values are cleared here.
			 Application.Current.MainPage = new frmFirstPage();
		}

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // Landscape means width exceeds height, so a square size takes the portrait
                // branch; for example, 1280x800 gives height 400 and top padding 180.
                if (width > height)
                {
                    img.HeightRequest = 400;
                    stackPaddingTab.Padding = new Thickness(0, 180, 0, 0);
                    return;
                }

                img.HeightRequest = 800;
                // Negative top padding pulls the content upward in portrait.
                stackPaddingTab.Padding = new Thickness(0, -70, 0, 0);

            }
            else
            {
                // Phones keep a fixed 400 height in both orientations and their padding is never
                // changed.
                img.HeightRequest = 400;
            }


        }
    }
}
