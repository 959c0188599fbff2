/*
 * A Xamarin.Forms page where an employee submits a suggestion. The submit handler requires a title
 * and a description, fills one reusable record with them plus the current employee, user and date,
 * sends it through the push service, and reports the reply. Only a "Success" reply closes the
 * page. Any other outcome shows an alert and keeps the input.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.Model;
using TalleTra.Services;
using TalleTra.General;


namespace TalleTra
{			
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmSuggestions : ContentPage
	{	
        /// <summary>
        /// Because this record is a field, a failed submission leaves it filled, and the next click
        /// overwrites every property set below before resending.
        /// </summary>
        R_HRSuggetions r_HRSuggetions = new R_HRSuggetions();
        PushService oPushService = new PushService();

        string PageNo = string.Empty;

        public frmSuggestions ()
		{
			InitializeComponent ();
            // The label shows a two-digit year, while the record below stores a four-digit year.
            labelDate.Text = DateTime.Now.Date.ToString("dd-MMM-yy");
           
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // Only null or empty text blocks submission, so whitespace-only input passes.
            if (txtTitile.Text == null || txtTitile.Text == string.Empty)
            {
                await DisplayAlert(Common.gApplicationName, "Title can't be empty", "ok");
                return;
            }
            else if (txtDescription.Text == null || txtDescription.Text == string.Empty)
            {
                await DisplayAlert(Common.gApplicationName, "Description can't be empty", "ok");
                return;
            }
            else
            {

                try
                {

                    r_HRSuggetions.AutoCodeGeneration = "";
                    r_HRSuggetions.SuggestionsgivenBy = Common.gEmployeeName;
                    r_HRSuggetions.STitle = txtTitile.Text;
                    r_HRSuggetions.SDetails = txtDescription.Text;
                    r_HRSuggetions.MobileStatus = "I";
                    r_HRSuggetions.SDate = string.Format("{0:dd-MMM-yyyy}", DateTime.Now);
                    r_HRSuggetions.CreatedDate = string.Format("{0:dd-MMM-yyyy}", DateTime.Now);
                    r_HRSuggetions.CreatedBy = Common.gUserId;
                    var objres = await oPushService.pushSuggestionss(r_HRSuggetions);
                    if (objres != null)
                    {

                        // The reply must match "Success" exactly. Any other text is shown to the
                        // user as received.
                        if (objres.Message == "Success")
                        {
                            await DisplayAlert(Common.gApplicationName, "Thank you for contacting HR. we will get back to you within 48hours.", "OK");
                            // The page is popped only after the thank-you alert is dismissed.
                            await Navigation.PopAsync();

                        }
                        else
                        {
                            await DisplayAlert(Common.gApplicationName, objres.Message, "OK");


                        }



                    }
                    else
                    {
                        await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
                    }




                }

                catch (Exception)
                {
                    // A thrown exception ends in the same generic alert as a null reply.
                    await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
                }






            }
        }

        void Button_Clicked_1(object sender, EventArgs e)
        {
         
            // This clears only the two inputs and leaves the date label and the record untouched.
            txtTitile.Text = "";
            txtDescription.Text = "";
        }
    }
}
