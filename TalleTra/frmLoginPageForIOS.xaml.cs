/*
 * Signs a user in from an iOS login page. Login_Clicked shows a busy modal and checks that both
 * entries hold text. It then sends the credentials through PushService. When the reply's Message
 * is exactly "Success", it copies the returned profile into static fields of Common and replaces
 * the application's root page. Every failure path pops the busy modal before showing an alert. The
 * forgot-password and register buttons swap the root for a new NavigationPage coloured from
 * Common.gApplicationColorCode.
 */
using TalleTra.General;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.Services;
using TalleTra.Model;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmLoginPageForIOS : ContentPage
	{
		public frmLoginPageForIOS ()
		{
			InitializeComponent ();
        }

        private async void Login_Clicked(Object sender, EventArgs e)
        {
            // The busy modal is pushed before validation, so each early return below must pop it
            // first.
            await Navigation.PushModalAsync(new frmBusy());
            // Null and empty text are rejected; whitespace-only text passes this check.
            if (entryUserName.Text == null || entryUserName.Text.Equals(""))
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
            else
            {
                LoginDetails oLoginDetails = new LoginDetails();
                oLoginDetails.LoginName = entryUserName.Text;
                oLoginDetails.Password = entryPassword.Text;

                PushService oPushService = new PushService();
                LoginStatus oLoginStatus = await oPushService.pushLoginDetails(oLoginDetails);
                if (oLoginStatus != null)
                {
                    // The comparison is case-sensitive, so any other reply text is shown to the
                    // user as the error message.
                    if (oLoginStatus.Message == "Success")
                    {
                        // gUserId keeps its previous value when UserId is null or empty;
                        // Convert.ToInt32 throws on non-numeric text.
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
                        if(oLoginStatus.EmployeeDOB.HasValue==true)
                        {
                            Common.gDOB = oLoginStatus.EmployeeDOB;
                        }
                        // No PopModalAsync is made on this path; the root page is replaced
                        // instead.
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
                    await DisplayAlert(Common.gApplicationName, "Something went wrong,try againg", "OK");
                }
            }
        }

        private void Forgotpassword_Clicked(Object sender, EventArgs e)
        {
            // Replacing MainPage rather than pushing leaves the login page off the new navigation
            // stack.
            Application.Current.MainPage = new NavigationPage(new frmForgotPassword()) { BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode) };
        }

        private void Register_Clicked(Object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new frmUserRegistration()) { BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode) };
        }

        private async void entryUserName_Unfocused(Object sender, FocusEventArgs e)
        {
           
        }


    }
}
