/*
 * Runs a registration form page that shows a five-character captcha, collects a name, a company
 * from a picker, a phone number split across three entries, an email address and the captcha
 * answer. The constructor creates the captcha. The picker handler records the company. The submit
 * handler checks every field, builds a RegistrationSave and sends it through PushService. The two
 * fields carry state from those earlier events into submit. Success or cancel replaces the
 * application's main page with frmFirstPage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmUserRegistration : ContentPage
    {       
        /// <summary>
        /// Set once in the constructor and never regenerated, so a wrong answer must be retried
        /// against the same code.
        /// </summary>
        string sCaptcha = string.Empty;
        /// <summary>
        /// Filled only by the picker's selection handler, so it stays empty and blocks submit until
        /// a company is chosen.
        /// </summary>
        string sCompanyName = string.Empty;

        public frmUserRegistration()
        {
            InitializeComponent();
            sCaptcha = GenarateCaptcha();
            labelCaptcha.Text = sCaptcha;
        }

        /// <summary>
        /// Checks run in form order, and each failing check alerts and returns, so the user sees
        /// only the first problem. Nothing is sent until every check passes.
        /// </summary>
        async void Submit_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(entryFirstName.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter FirstName.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(entryLastName.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter LastName.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(sCompanyName))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter Company.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(entryCountryCode.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter Country code.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(entryStateCode.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter State Code.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(entryPhoneNumber.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter MobileNumber.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(entryEmailAddress.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter Email Address.", "OK");
                return;
            }
            if (string.IsNullOrEmpty(entryCapthca.Text))
            {
                await DisplayAlert(Common.gApplicationName, "Please enter Captcha Address.", "OK");
                return;
            }
            // Uses exact, case-sensitive string equality. Since the captcha holds only uppercase
            // letters and digits, typing "ab3cd" for "AB3CD" is rejected.
            if (entryCapthca.Text != sCaptcha)
            {
                await DisplayAlert(Common.gApplicationName, "Captcha is not matched.", "OK");
                return;
            }


            RegistrationSave oRegistrationSave = new RegistrationSave();

            oRegistrationSave.CustRegId = null;
            oRegistrationSave.FirstName = entryFirstName.Text;
            oRegistrationSave.LastName = entryLastName.Text;
            oRegistrationSave.Company = sCompanyName;
            // Joins the three entries with hyphens. For example, "091", "44" and "1234567" become
            // "091-44-1234567".
            oRegistrationSave.MobileNumber = entryCountryCode.Text + "-" + entryStateCode.Text + "-" + entryPhoneNumber.Text;
            oRegistrationSave.EMailAddress = entryEmailAddress.Text;
            oRegistrationSave.CRStatus = true;
            oRegistrationSave.CreatedBy = 1;
            oRegistrationSave.CreatedDate = DateTime.Now;
            oRegistrationSave.ModifiedBy = null;
            oRegistrationSave.ModifiedDate = null;
            oRegistrationSave.MobileStatus = "I";

            PushService objPushService = new PushService();
            // A null result means the call produced no status and is reported at the generic
            // failure alert below.
            RegistrationSaveStatus objRegistrationSaveStatus = await objPushService.pushRegistrationSaveStatus(oRegistrationSave);
            if (objRegistrationSaveStatus != null)
            {
                // Only the exact text "Success" counts as accepted. Any other message from the
                // service is shown to the user as is.
                if (objRegistrationSaveStatus.Message == "Success")
                {
                    await DisplayAlert(Common.gApplicationName, "Thank you for using TalleTra Mobile App. Our representative will contact you within 48 Hours for conformation of your request", "Ok");
                    // Replacing MainPage instead of pushing a page discards this form, so there is
                    // no back navigation to it.
                    Application.Current.MainPage = new frmFirstPage();
                }
                else
                {
                    await DisplayAlert(Common.gApplicationName, objRegistrationSaveStatus.Message, "OK");
                }
            }
            else
            {
                await DisplayAlert(Common.gApplicationName, "Something went wrong, Try again", "OK");
            }
        }

        void Cancel_Button(object sender, EventArgs e)
        {
            Application.Current.MainPage = new frmFirstPage();
        }

        private void entryCountryCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Moves focus to the state code once the text is exactly three characters long.
            // Pasting a longer value does not trigger the move.
            if (entryCountryCode.Text.Length == 3) { entryStateCode.Focus(); }
        }

        private void entryStateCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Moves focus to the phone number once the state code reaches exactly two characters.
            if (entryStateCode.Text.Length == 2) { entryPhoneNumber.Focus(); }
        }

        /// <summary>
        /// Each of the five positions is drawn independently from 36 characters, giving 36^5 =
        /// 60,466,176 possible codes.
        /// </summary>
        public static string GenarateCaptcha()
        {
            const string valid = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            char[] chars = new char[5];
            Random rnd = new Random();

            for (int i = 0; i < 5; i++)
            {
                chars[i] = valid[rnd.Next(0, valid.Length)];
            }
            return new string(chars);
        }

        private void pickerCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the text of the chosen picker item, which becomes the Company value at
            // submit.
            sCompanyName = pickerCompany.Items[pickerCompany.SelectedIndex];
        }
    }
}
