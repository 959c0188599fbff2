/*
 * Runs the app's opening carousel. It picks background images by device and orientation, reveals
 * the sign-in controls, checks the entered credentials and sends them through PushService, and
 * routes to the forgot-password, registration or social-media pages. A successful login copies the
 * returned profile into the static Common fields before the main navigation page replaces
 * Application.Current.MainPage, so later pages read the signed-in user from there. Leaving this
 * page swaps the root page rather than pushing a new one, so no back stack leads here.
 */
using System;
using TalleTra.Services;
using TalleTra.Model;
using TalleTra.General;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmFirstPage : CarouselPage
    {
        public frmFirstPage()
        {
            InitializeComponent();
            // On tablets only the inner image is set here; the two page backgrounds are set in
            // OnSizeAllocated once the orientation is known.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                bgImage.Source = "half1280X400.png";
                
            }
            else
            {
                FirstPage.BackgroundImage = "FirstScreen.png";
                cntPage2.BackgroundImage = "singupscreen.png";
                bgImage.Source = "bigSecondImage.png";
            }
        }
        private void Forgotpassword_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage instead of pushing discards this carousel; the NavigationPage
            // wrapper gives the target a bar tinted with the app colour.
            Application.Current.MainPage = new NavigationPage(new frmForgotPassword())
            {
                BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),

            };
        }
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Moves to the second carousel page, which needs at least two children; any
                // exception is shown as an alert instead of escaping the async void handler.
                this.CurrentPage = Children[1];
            }
            catch(Exception ex)
            {
                await DisplayAlert("Alert",ex.Message, "Ok");
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Reveals the login form and swaps the first set of buttons for the second; nothing is
            // toggled back, so repeated taps give the same result.
            stkLogin.IsVisible = true;
            firstButtonsStack.IsVisible = false;
            secondButtonsStack.IsVisible = true;
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new frmUserRegistration())
            {
                BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),

            };
        }

        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            // The busy page is shown first, so each early exit below pops it before showing an
            // alert; on success it is not popped because MainPage is replaced outright.
            await Navigation.PushModalAsync(new frmBusy());

            // Null and empty input are both rejected, but whitespace-only text passes through to
            // the server.
            if ( entryUserName.Text == null || entryUserName.Text.Equals(""))
            {
                await Navigation.PopModalAsync();
                await DisplayAlert(Common.gApplicationName, "Please enter UserName.", "OK");
                entryUserName.Focus();
                return;
            }
            else if (entryPassword.Text == null || entryPassword.Text.Equals(""))
            {
                await Navigation.PopModalAsync();
                await DisplayAlert(Common.gApplicationName, "Please enter Password.", "OK");
                entryPassword.Focus();
                return;
            }
            
            LoginDetails oLoginDetails = new LoginDetails();
            oLoginDetails.LoginName = entryUserName.Text;
            oLoginDetails.Password = entryPassword.Text;
            
            PushService oPushService = new PushService();
            LoginStatus oLoginStatus = await oPushService.pushLoginDetails(oLoginDetails);

            // A null status gets a generic message; any message other than exactly "Success" is
            // shown to the user as the reason.
            if (oLoginStatus != null)
            {
                if (oLoginStatus.Message == "Success")
                {
                    // gUserId keeps its previous value when UserId is null or empty; otherwise
                    // Convert.ToInt32 parses it, so "42" becomes 42.
                    if (oLoginStatus.UserId != null && oLoginStatus.UserId != "")
                    {
                        Common.gUserId = Convert.ToInt32(oLoginStatus.UserId);
                    }
                    Common.gEmail = oLoginStatus.Email;
                    Common.gEmployeeName = oLoginStatus.EmployeeName;
                    Common.gMobileNo = oLoginStatus.MobileNo;
                    Common.gEmpCode = oLoginStatus.EmployeeCode;
                    Common.gEmpID = oLoginStatus.EmployeeID;
                    Common.gCompanyName = oLoginStatus.CompanyName;
                    Common.gDesignation = oLoginStatus.DesignationName;

                    // gDOB is overwritten only when a birth date is returned, so an earlier value
                    // stays when it is missing.
                    if (oLoginStatus.EmployeeDOB.HasValue)
                    {
                        Common.gDOB = oLoginStatus.EmployeeDOB;
                    }

                    Application.Current.MainPage = new frmFirstNavigation();
                }
                else
                {
                    await Navigation.PopModalAsync();
                    await DisplayAlert(Common.gApplicationName, oLoginStatus.Message, "OK");
                }
            }
            else
            {
                await Navigation.PopModalAsync();
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");

            }
        }

        private void Button_Clicked_3(object sender, EventArgs e)
        {
            // Opens the same registration page as Button_Clicked_1, reached from a second button.
            Application.Current.MainPage = new NavigationPage(new frmUserRegistration())
            {
                BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode),

            };
        }

        
        private void FacebookTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Each social handler opens its fixed profile address through the device's default
            // handler; nothing is checked or awaited.
            Device.OpenUri(new Uri("https://www.facebook.com/SampleCompanyPage/"));
        }

        private void InstagramTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.instagram.com/sample_company/"));
        }

        private void LinkedInTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://in.linkedin.com/company/sample-company"));
        }

        private void GoogleplusTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://plus.google.com/+SampleCompany"));
        }

        private void TwitterTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://twitter.com/SampleCompany"));
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called
            // Runs on every size change, including rotation, so tablets swap between the set for
            // width > height and the set for a taller page; phones keep the images set in the
            // constructor.
            if(Device.Idiom== TargetIdiom.Tablet)
            {
                if (width > height)
                {
                    FirstPage.BackgroundImage = "FirstScreen1280X800.png";
                    cntPage2.BackgroundImage = "Signup1280X800.png";

                }
                else
                {
                    FirstPage.BackgroundImage = "landscape16002560.png";
                    cntPage2.BackgroundImage = "landscapesignup16002560.png";
                    // Only the taller layout changes the image height, and the wider branch does
                    // not reset it, so it stays 500 after rotating back.
                    bgImage.HeightRequest = 500;

                }
            }
         

        }
    }
}
