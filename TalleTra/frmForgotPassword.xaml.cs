/*
 * Sends the email typed on this page as a forgot-password request through PushService and reports
 * the reply in an alert. A "Success" reply, or pressing Cancel, swaps the app's main page for
 * frmFirstPage.
 */
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmForgotPassword : ContentPage
    {
        public frmForgotPassword()
        {
            InitializeComponent();
        }

        async void Submit_Clicked(object sender, EventArgs e)
        {
            ForgotDetails objForgotDetails = new ForgotDetails();
            objForgotDetails.ForgetPassWordEmail = EntryEmail.Text;

            PushService objPushService = new PushService();
            RegistrationSaveStatus objRegistrationSaveStatus = await objPushService.pushForgotDetails(objForgotDetails);
            // A null reply shows no alert and leaves the user on this page.
            if (objRegistrationSaveStatus != null)
            {
                // Exact, case-sensitive match. Any other message is shown to the user unchanged.
                if (objRegistrationSaveStatus.Message == "Success")
                {
                    await DisplayAlert(Common.gApplicationName, "Successfully send your request", "OK");
                    // This replaces the root page rather than pushing onto a navigation stack, so
                    // back cannot return here.
                    Application.Current.MainPage = new frmFirstPage();
                }
                else
                {
                    await DisplayAlert(Common.gApplicationName, objRegistrationSaveStatus.Message, "OK");
                }
            }
        }

        private void Cancel_Button(object sender, EventArgs e)
        {
            Application.Current.MainPage = new frmFirstPage();
        }
    }
}
