/*
 * Shows an image on a page, either decoded from a base64 string handed to the constructor or
 * fetched as base64 from PushService by file name and folder path. Both paths wrap the decoded
 * bytes in a MemoryStream image source and hide the activity indicator. An empty result hides the
 * indicator and shows the no-items label instead.
 */
using TalleTra.Extensions;
using TalleTra.Services;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmViewImage : ContentPage
    {
        /// <summary>
        /// Only stores the name and path, then starts an unawaited async load; the spinner stays
        /// until the response arrives.
        /// </summary>
        public frmViewImage(string FileName, string FilePath)
        {
            InitializeComponent();
            sFileName = FileName;
            sfilePath = FilePath;
            DisplayData();
        }
        /// <summary>
        /// Decodes synchronously here, so no service call is made, and InitializeComponent sits
        /// inside the same try as the decoding.
        /// </summary>
        public frmViewImage(string sbase64)
        {
            try
            {

                InitializeComponent();
                if (!string.IsNullOrWhiteSpace(sbase64))
                {
                    var imageBytes = Convert.FromBase64String(sbase64);
                    // FromStream takes a factory, so each read of the source opens a new
                    // MemoryStream over the same byte array.
                    imageFileImage.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    activityIndicator.IsVisible = false;
                }
                else
                {
                    activityIndicator.IsVisible = false;
                    labelNoItems.IsVisible = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Holds the latest service response and is set only by DisplayData.
        /// </summary>
        TalleTra.Model.APIStaus oAPIStatus;

        PushService oPushService = new PushService();

        public string sFileName = string.Empty;
        public string sfilePath;

        /// <summary>
        /// async void lets the constructor start it without awaiting, so exceptions are caught here
        /// rather than by the caller.
        /// </summary>
        public async void DisplayData()
        {
            try
            {
                // Sends the name in Field and the path in FolderPath unchanged, unlike the PDF
                // page, which strips "Root/" from the path.
                var psModel = new TalleTra.Model.PDFDataInBase64() { Field = sFileName, ApplicationType = "Image", FolderPath = sfilePath };

                this.oAPIStatus = await oPushService.GetPDFInbase64Formate(psModel);

                // A null response, like a failed one, stops the spinner and shows "Image not found".
                if (oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                {
                    // Message carries the base64 image, and invalid base64 throws here into the
                    // catch, which shows the same not-found state.
                    var imageBytes = Convert.FromBase64String(oAPIStatus.Message);
                    imageFileImage.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    activityIndicator.IsVisible = false;
                }
                else
                {
                    activityIndicator.IsVisible = false;
                    labelNoItems.IsVisible = true;
                }

            }
            catch (Exception)
            {
                activityIndicator.IsVisible = false;
                labelNoItems.IsVisible = true;
            }
        }
    }
}
