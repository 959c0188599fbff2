/*
 * Shows one announcement's code, title, date and details, then fetches its attachment as base64
 * through PushService and adds it as a thumbnail to stackImages. The constructor fills the labels
 * and starts DisplayData without awaiting it, because DisplayData is async void, so the page shows
 * before the download ends. A tap opens the attachment in an image or PDF viewer, chosen by file
 * type, using the file name the constructor kept.
 */
using TalleTra.Model;
using TalleTra.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmAnnouncementDetails : ContentPage
    {
        PushService oPushService = new PushService();
        APIStaus oAPIStatus;
        PDFDataInBase64 oPDFDataInbase64 = new PDFDataInBase64();
        string filename;
        Announcemants announcemants;
        public frmAnnouncementDetails(Announcemants oAnnouncemants)
        {

            InitializeComponent();

            labelCode.Text = oAnnouncemants.AutoCodeGeneration;

            labelTitle.Text = oAnnouncemants.ATitle;

            // ADate must hold a value here; dd-MMM-yy gives a two-digit day, abbreviated month
            // name and two-digit year.
            labelDate.Text = oAnnouncemants.ADate.Value.ToString("dd-MMM-yy");

            labelDescription.Text = oAnnouncemants.ADetails;

            filename = oAnnouncemants.Image1;

            announcemants = oAnnouncemants;

            // For PDFs a fixed icon goes in first, so any image DisplayData adds later sits after
            // it.
            if (oAnnouncemants.FileType == "application/pdf")
            {
                Image img = new Image { Aspect = Aspect.AspectFill, WidthRequest = 80, HeightRequest = 80 };
                img.Source = "pdfimg.png";
                stackImages.Children.Add(img);
            }

            if (!string.IsNullOrWhiteSpace(oAnnouncemants.Image1))
            {
                DisplayData(oAnnouncemants.Image1, oAnnouncemants.FileType);
            }
            // Under 35 characters the details area is cut to a height of 40.
            if (oAnnouncemants.ADetails.Length < 35)
            {
                stackDetails.HeightRequest = 40;
            }
        }

        /// <summary>
        /// Picks ApplicationType "PDF" for application/pdf and "Image" for any other type, with the
        /// same folder either way. The service reply's Message carries the base64 content, and a
        /// null reply or blank Message adds nothing.
        /// </summary>
        public async void DisplayData(string imageName, string fileType)
        {
            if (!string.IsNullOrWhiteSpace(imageName))
            {
                if (fileType == "application/pdf")
                {
                    oPDFDataInbase64 = new PDFDataInBase64
                    {
                        Field = imageName,
                        ApplicationType = "PDF",
                        FolderPath = "EAMDOCS/Announcements/"

                    };
                }
                else
                {
                    oPDFDataInbase64 = new PDFDataInBase64
                    {
                        Field = imageName,
                        ApplicationType = "Image",
                        FolderPath = "EAMDOCS/Announcements/"

                    };
                }
                oAPIStatus = await oPushService.GetPDFInbase64Formate(oPDFDataInbase64);

                if (oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                {

                    byte[] imageBytes = Convert.FromBase64String(oAPIStatus.Message);
                    Image img = new Image { Aspect = Aspect.AspectFill, WidthRequest = 80, HeightRequest = 80 };
                    // The factory builds a new MemoryStream on each call, so the image source can
                    // read the bytes again.
                    img.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(imageBytes));

                    stackImages.Children.Add(img);

                }
            }
        }

        /// <summary>
        /// Only image/jpeg and image/png open the image viewer, and every other type opens the PDF
        /// viewer. Any exception during navigation shows a generic alert instead.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {

            try
            {
                if (announcemants.FileType == "image/jpeg" || announcemants.FileType == "image/png")
                {
                    await Navigation.PushAsync(new frmViewImage(filename, "EAMDOCS/Announcements/") { Title = filename });
                }
                else
                {
                    await Navigation.PushAsync(new frmViewPDF(filename, "EAMDOCS/Announcements/") { Title = filename });
                }


            }
            catch (Exception)
            {
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }
    }
}
