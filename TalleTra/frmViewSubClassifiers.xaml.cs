/*
 * Shows the details of one classified record: the constructor sets the title and date, then starts
 * an async load. That load fills labels from the record, looks up the creator's contact details,
 * and resizes boxes for short text and for the "Rejected" status. It then fetches the record's
 * sub-records. Only when at least one comes back does it replace the quantity and request up to
 * three images as base64 text, each shown as a 100x100 thumbnail that opens a full view on tap.
 * APICalling is async void and not awaited, so the page appears at once and fills in as each await
 * completes.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.Services;
using TalleTra.Model;
using Newtonsoft.Json;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmViewSubClassifiers : ContentPage
    {
        /// <summary>
        /// Filled by the second fetch in APICalling; only its first element's Qty is read.
        /// </summary>
        SubClassifiers[] colSubClassifiers;
        Classifiers objClassifiers;
        PushService oPushService = new PushService();
        public frmViewSubClassifiers (Classifiers oClassifiers)
		{
			InitializeComponent ();
            objClassifiers = oClassifiers;
            Title = objClassifiers.Title;
            // Date is nullable and must have a value here, since .Value on an empty nullable
            // throws. The format gives a two-digit day, an abbreviated month and a two-digit year.
            labelDate.Text = oClassifiers.Date.Value.ToString("dd-MMM-yy");
            // Fire-and-forget: the constructor returns before any service call finishes.
            APICalling();
		}
        public async void APICalling()
        {
            PullService oPullServices = new PullService();
            labeDesc.Text = objClassifiers.Description;
            labeGroup.Text = objClassifiers.Name;
            labelCode.Text = objClassifiers.Code;
            labeQty.Text = objClassifiers.Qty.ToString();
            labelTitle.Text = objClassifiers.Title;
            labeItemName.Text = objClassifiers.ItemName;
            labePrice.Text = objClassifiers.UnitPirce.ToString();

            // If no user comes back, the three contact labels keep whatever text the XAML gave
            // them.
            LoginStatus oUser = await oPullServices.getUserDetailsByUserID(objClassifiers.CreatedBy);
            if (oUser != null)
            {
                labeEmail.Text = oUser.Email;
                labeMobile.Text = oUser.MobileNo;
                labeName.Text = oUser.EmployeeName;
            }
            // Descriptions under 35 characters get a fixed 40-unit box; longer ones keep their own
            // height. Description must not be null here.
            if(objClassifiers.Description.Length<35)
            {
                stackDescription.HeightRequest = 40;
            }
            // Case-sensitive exact match, so "rejected" would not show the reasons grid.
            if (objClassifiers.Status == "Rejected")
            {
                gridReasons.IsVisible = true;
                labelReasons.Text = objClassifiers.Reason;
                gridTotalDetails.Margin = new Thickness(10, 5, 10, 0);
                gridTotalDetails.Padding = new Thickness(10, 5, 10, 0);
                // Same 35-character rule as the description, applied to the reason box; Reason
                // must not be null.
                if (objClassifiers.Reason.Length < 35)
                {
                    gridReasonDetails.HeightRequest = 40;
                }
            }
            colSubClassifiers = await oPullServices.getSubClassifiresByClassifiersId(objClassifiers.ClassifiedsId);
            if (colSubClassifiers!=null && colSubClassifiers.Count()>0)
            {
                // Replaces the record's own quantity, set earlier, with the first sub-record's
                // quantity.
                labeQty.Text = colSubClassifiers[0].Qty.ToString();
                
                // Images load only when sub-records exist, so a record with none shows no
                // thumbnails.
                if (!string.IsNullOrWhiteSpace(objClassifiers.Image1))
                {
                    // The image value is sent as Field with an image folder path; the reply
                    // carries the base64 content in Message.
                    PDFDataInBase64 objImage = new PDFDataInBase64 { Field = objClassifiers.Image1, ApplicationType = "Image",FolderPath= "EAMDOCS/Classifieds/" };
                    APIStaus oAPIStatus = await oPushService.GetPDFInbase64Formate(objImage);
                    if (oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                    {
                        // Throws if Message is not valid base64.
                        var imageBytes = Convert.FromBase64String(oAPIStatus.Message);
                        var img = new Image { HeightRequest = 100, WidthRequest = 100, Aspect = Aspect.AspectFit };
                        var tapGestureRecognizer = new TapGestureRecognizer();
                        tapGestureRecognizer.Tapped += (s2, e2) =>
                        {
                            // The full view gets the base64 string itself, not the decoded bytes.
                            Navigation.PushAsync(new frmViewImage(oAPIStatus.Message));
                        };
                        img.GestureRecognizers.Add(tapGestureRecognizer);
                        // The factory builds a new stream over the same captured bytes each time
                        // the image source is read.
                        img.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                        viewStackimage.Children.Add(img);
                    }
                }
                // Each image is awaited before the next begins, so thumbnails are added in the
                // order 1, 2, 3, and any that is missing is skipped.
                if (!string.IsNullOrWhiteSpace(objClassifiers.Image2))
                {
                    PDFDataInBase64 objImage = new PDFDataInBase64 { Field = objClassifiers.Image2, ApplicationType = "Image", FolderPath = "EAMDOCS/Classifieds/" };
                    APIStaus oAPIStatus = await oPushService.GetPDFInbase64Formate(objImage);
                    if (oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                    {
                        var imageBytes = Convert.FromBase64String(oAPIStatus.Message);
                        var img = new Image { HeightRequest = 100, WidthRequest = 100, Aspect = Aspect.AspectFit };
                        img.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                        var tapGestureRecognizer = new TapGestureRecognizer();
                        tapGestureRecognizer.Tapped += (s2, e2) =>
                        {
                            Navigation.PushAsync(new frmViewImage(oAPIStatus.Message));
                        };
                        img.GestureRecognizers.Add(tapGestureRecognizer);
                        viewStackimage.Children.Add(img);
                    }
                }
                // Third and last image slot, handled like the first two.
                if (!string.IsNullOrWhiteSpace(objClassifiers.Image3))
                {
                    PDFDataInBase64 objImage = new PDFDataInBase64 { Field = objClassifiers.Image3, ApplicationType = "Image", FolderPath = "EAMDOCS/Classifieds/" };
                    APIStaus oAPIStatus = await oPushService.GetPDFInbase64Formate(objImage);
                    if (oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                    {
                        var imageBytes = Convert.FromBase64String(oAPIStatus.Message);
                        var img = new Image { HeightRequest = 100, WidthRequest = 100, Aspect = Aspect.AspectFit };
                        img.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                        var tapGestureRecognizer = new TapGestureRecognizer();
                        tapGestureRecognizer.Tapped += (s2, e2) =>
                        {
                            Navigation.PushAsync(new frmViewImage(oAPIStatus.Message));
                        };
                        img.GestureRecognizers.Add(tapGestureRecognizer);
                        viewStackimage.Children.Add(img);
                    }
                }
            }
        }
    }
}
