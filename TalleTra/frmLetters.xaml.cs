/*
 * Shows the signed-in employee's details from Common, fills a subject picker from the pull
 * service, and submits a letter request through the push service. Choosing a picker item stores
 * its subject text in name, which becomes the request's FileName when the submit button fills the
 * shared r_Letters object. Submitting needs a chosen subject and a non-empty description. The
 * reset handler clears the inputs and deselects the picker.
 */
using System;
using System.Collections.Generic;
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmLetters
    {
        PushService pushService = new PushService();
        PullService pullService = new PullService();
         /// <summary>
         /// One request object is kept for the page's life, so each submit overwrites its fields
         /// before sending.
         /// </summary>
         R_Letters r_Letters = new R_Letters();
        /// <summary>
        /// Holds the subject text of the last chosen picker item. Reset does not clear it, because
        /// deselecting sets the index to -1, which the picker handler skips.
        /// </summary>
        string name;
        List<RequestSubjectMaster> requestSubjectMasters;

        //add employee Info
        public frmLetters ()
        {
            InitializeComponent (); 
            this.lblUserName.Text = Common.gEmployeeName;
            this.lblMobileNumber.Text = Common.gMobileNo;
            this.lblEmail.Text = Common.gEmail;
            this.lblCompany.Text = Common.gCompanyName;
            this.labelDate.Text = DateTime.Now.ToString("dd-MMM-yy");
            
             // This call is not awaited, so the constructor returns before the subjects arrive.
             // The picker stays empty until the call finishes, and a failure leaves it empty
             // without any message.
             APICalling();
        }

        public async void APICalling()
        {
            try
            {
                requestSubjectMasters = await pullService.RequestSubjectMasterData();
                if (requestSubjectMasters != null)
                {
                    foreach (var requestSubjectMaster in requestSubjectMasters)
                    {
                        // Items are added in list order, so a picker index points to the same
                        // position in requestSubjectMasters.
                        pickerGroup.Items.Add(requestSubjectMaster.RequestSubjectName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        async void Button_Clicked(object sender, EventArgs e)
        {

            // An index of -1 means no subject is chosen, which is also the state after a reset.
            if (pickerGroup.SelectedIndex == -1)
            {
                await DisplayAlert(Common.gApplicationName, "Please select subject", "ok");

                return;
            }
            // Text made only of spaces passes this check.
            if (txtDescription.Text == null || txtDescription.Text == string.Empty)
            {
                            await DisplayAlert(Common.gApplicationName, "Description can't be empty", "ok");
                            return;
            }
            try
            {
                // Only the subject name, description, bank and the two labels come from the form.
                // The other fields are fixed values or session data from Common.
                r_Letters.Folder_Id = 1;
                r_Letters.FileName = name;
                r_Letters.FileDescription = txtDescription.Text;
                r_Letters.FileRefNo =  Common.gEmpCode;
                r_Letters.Filesize = 2;
                r_Letters.CreatedBy = Common.gUserId.ToString();
                r_Letters.CreatedDate = DateTime.Now;
                r_Letters.ModifiedBy = 1;
                r_Letters.ModifiedDate = DateTime.Now;
                r_Letters.ModifiedVersion = 1;
                r_Letters.HRFileType = "Letters";
                r_Letters.Name = Common.gEmployeeName;
                r_Letters.Date = DateTime.Now;
                r_Letters.Status = "New";
                r_Letters.AutoCodeGeneration = "REQ";
                r_Letters.Bank = txtBank.Text;
                r_Letters.Label1 = txtLabel1.Text;
                r_Letters.Label2 = txtLabel2.Text;

                // The page is closed only when the request is saved; otherwise it stays filled in.
                APIStaus aPIStaus = await pushService.pushLetters(r_Letters);
                // A null result gets the same generic message as an exception. Any message other
                // than an exact "Success" is shown to the user as returned.
                if (aPIStaus != null)
                {
                    if (aPIStaus.Message == "Success")
                    {
                        await DisplayAlert(Common.gApplicationName, "Thank you for contacting HR. we will get back to you within 48hours.", "OK");
                        await Navigation.PopAsync();

                    }
                    else
                    {
                        await DisplayAlert(Common.gApplicationName, aPIStaus.Message, "OK");
                    }

                }
                else
                {
                    await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
                }

            }
            catch (Exception)
            {
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }

        //for reset the form 
        void Button_Clicked_1(object sender, EventArgs e)
        {
            //clearing feilds
            txtDescription.Text = "";
            txtBank.Text = "";
            txtLabel1.Text = "";
            txtLabel2.Text = "";
            pickerGroup.SelectedIndex = -1;


        }

        //for picker
        void pickerGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This skips the -1 that is raised when reset deselects the picker.
                if (pickerGroup.SelectedIndex >= 0)
                {
                    name = pickerGroup.Items[pickerGroup.SelectedIndex];
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
