/*
 * Fetches a PDF as base64 from PushService, writes the decoded bytes through the platform
 * ISaveAndLoad service, and points pdfViewer at the string SavePDF returns. The constructor copies
 * the name and path into fields, pdfDocEntity and the shared Common.gFilePath, turns the busy
 * indicator on, then starts DisplayData without awaiting it. Each outcome turns the indicator off,
 * with an alert when the file is missing or an exception occurs.
 */
using TalleTra.Extensions;
using TalleTra.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmViewPDF : ContentPage
    {
        public frmViewPDF(string FileName, string FilePath)
        {
            InitializeComponent();
            sFileName = FileName;
            sFilePath = FilePath;
            pdfDocEntity.FileName = sFileName;
            pdfDocEntity.Url = sFilePath;
            // Stores the path before DisplayData strips "Root/", so this shared static keeps the
            // original form.
            TalleTra.General.Common.gFilePath = sFilePath;
            SetBusyIndicator(true);
            DisplayData();
        }

        private void SetBusyIndicator(bool isBusyIndicatorIsVisible)
        {
            // Visibility and spinning are always switched together from one flag.
            BusyIndicator.IsRunning = BusyIndicator.IsVisible = isBusyIndicatorIsVisible;
        }

        TalleTra.Model.APIStaus oAPIStatus;
        string sBase64 = string.Empty;
        PushService oPushService = new PushService();
        string sFileName = string.Empty;
        string sFilePath = string.Empty;
        TalleTra.Model.PdfDocEntity pdfDocEntity = new TalleTra.Model.PdfDocEntity();

        public async void DisplayData()
        {
            try
            {
                // Removes every occurrence of "Root/", so "Root/Docs/a" becomes "Docs/a", and only
                // this field changes.
                sFilePath = sFilePath.Replace("Root/", "");
                var psModel = new TalleTra.Model.PDFDataInBase64() { Field = sFileName, ApplicationType = "PDF", FolderPath = sFilePath };

                this.oAPIStatus = await oPushService.GetPDFInbase64Formate(psModel);

                // A null response or empty message clears the busy indicator and says so.
                if (this.oAPIStatus != null && !string.IsNullOrWhiteSpace(oAPIStatus.Message))
                {
                    var pdfBytes = Convert.FromBase64String(oAPIStatus.Message);
                    // The indicator stays on until the save finishes, and the returned string
                    // becomes the viewer's Uri.
                    var sSavedFilePath = await DependencyService.Get<ISaveAndLoad>().SavePDF(sFileName, pdfBytes);

                    pdfViewer.Uri = sSavedFilePath;
                    SetBusyIndicator(false);
                }
                else
                {
                    SetBusyIndicator(false);
                    await DisplayAlert(TalleTra.General.Common.gApplicationName, "File not found", "OK");
                }

            }
            catch (Exception)
            {
                SetBusyIndicator(false);
                await DisplayAlert(TalleTra.General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }
    }
}
