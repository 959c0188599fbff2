/*
 * Shows employee details copied once from the static Common fields when the page is built, so
 * later changes to those fields do not refresh it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using ZXing;
using ZXing.Common;
using ZXing.Net.Mobile.Forms;
using System.Net.Http;
using TalleTra.General;
using System.Net.Http.Headers;
using FFImageLoading.Forms;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmPersonalInfo : ContentPage
    {
        public frmPersonalInfo()
        {
            // Must run first so the XAML-defined labels and barcode view exist before being
            // assigned.
            InitializeComponent();
            labelFirstName.Text = Common.gEmployeeName;
            labelEmpID.Text = "Emp ID: " + Common.gEmpID;
            labelEmail.Text = Common.gEmail;
            labeCompanyName.Text = Common.gCompanyName;
            labelMobileNo.Text = Common.gMobileNo;
            // A blank or whitespace code leaves the barcode value unset.
            if (!string.IsNullOrWhiteSpace(Common.gEmpCode))
            {
                barcodeGenerator.BarcodeValue = Common.gEmpCode;
            }

        }
    }
}
