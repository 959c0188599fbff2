/*
 * Shows one job-career record on a page. The constructor fills labels from the record, adds a
 * generic icon for PDF attachments, and starts an asynchronous fetch of the attachment as Base64
 * so a thumbnail can be added when it returns. Tapping opens the attachment in a full viewer page.
 * The fetch and the viewer both use the stored file name and the same "EAMDOCS/JobCareers/" folder
 * path.
 */
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmJobCareersDetails : ContentPage
    {
        APIStaus oAPIStatus = null;
        PDFDataInBase64 oPDFDataInbase64 = new PDFDataInBase64();
        PushService oPushService = new PushService();
        R_JobCareers oR_JobCareers = null;

        string filename;
        public frmJobCareersDetails(R_JobCareers r_JobCareers)
        {
            InitializeComponent();
            labelTitle.Text = r_JobCareers.JobTitle;
            labelCode.Text = r_JobCareers.AutoCodeGeneration;
            // CreatedDate is read through .Value, so the record is expected to carry a date here.
            labelDate.Text = r_JobCareers.CreatedDate.Value.ToString("dd-MMM-yy");
            labelDescription.Text = r_JobCareers.JobDescription;
            labelGroup.Text = r_JobCareers.MinRequire;
            oR_JobCareers = r_JobCareers;
            // Kept in a field so the tap handler can pass the same name to the viewer pages.
            filename = oR_JobCareers.FileName;
            // For a PDF, this static icon is added first, and DisplayData may add a second image
            // to the same stack once its fetch completes.
            if (r_JobCareers.FileType == "application/pdf")
            {
                Image image = new Image
                {

                    Source = "pdfimg.png",
                    HeightRequest = 80,
                    WidthRequest = 80,
                    Aspect = Aspect.AspectFit
                };
                stackImages.Children.Add(image);
            }
            if (!string.IsNullOrWhiteSpace(r_JobCareers.FileName))
            {
                DisplayData(r_JobCareers.FileName, r_JobCareers.FileType);
            }
        }

        /// <summary>
        /// async void: the constructor cannot await it, so the thumbnail arrives later.
        /// </summary>
        public async void DisplayData(string imageName, string fileType)
        {
            if (!string.IsNullOrWhiteSpace(imageName))
            {
                if (fileType == "application/pdf")
                {
                    // Only "application/pdf" maps to "PDF"; any other type, including null, is
                    // requested as "Image".
                    oPDFDataInbase64 = new PDFDataInBase64() { Field = imageName, ApplicationType = "PDF", FolderPath = "EAMDOCS/JobCareers/" };
                }
                else
                {
                    oPDFDataInbase64 = new PDFDataInBase64() { Field = imageName, ApplicationType = "Image", FolderPath = "EAMDOCS/JobCareers/" };
                }

                // The Message of the returned status is expected to hold the file content as
                // Base64 text.
                oAPIStatus = await oPushService.GetPDFInbase64Formate(oPDFDataInbase64);
                // A null status, an empty Message or one that is not valid Base64 adds no
                // thumbnail.
                if (oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                {
                    try
                    {
                        byte[] imageBytes = System.Convert.FromBase64String(oAPIStatus.Message);
                        // The stream factory makes a new MemoryStream on each call, so the image
                        // can be reloaded from the same bytes.
                        Image img = new Image
                        {
                            Source = ImageSource.FromStream(() => new MemoryStream(imageBytes)),
                            HeightRequest = 80,
                            WidthRequest = 80,
                            Aspect = Aspect.AspectFit
                        };
                        stackImages.Children.Add(img);
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

        }
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Only JPEG and PNG open in the image viewer; PDF and any other or missing type go
                // to the PDF viewer.
                if (oR_JobCareers.FileType == "image/jpeg" || oR_JobCareers.FileType == "image/png")
                {
                    await Navigation.PushAsync(new frmViewImage(filename, "EAMDOCS/JobCareers/") { Title = filename });
                }
                else
                {
                    await Navigation.PushAsync(new frmViewPDF(filename, "EAMDOCS/JobCareers/") { Title = filename });
                }
            }
            catch (Exception)
            {
                // A failed navigation shows nothing to the user.
            }
        }
    }
}
