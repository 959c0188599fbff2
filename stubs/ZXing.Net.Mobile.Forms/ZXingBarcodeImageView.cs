// Stand-in for ZXing.Net.Mobile.Forms (not served by NuGet here): the barcode view that
// frmPersonalInfo shows. It encodes BarcodeValue in BarcodeFormat with the ZXing.Net package;
// Matrix holds the encoded code for whatever draws the view.
using Xamarin.Forms;
using ZXing;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        string sBarcodeValue;

        public BarcodeFormat BarcodeFormat { get; set; }

        public BitMatrix Matrix { get; private set; }

        public string BarcodeValue
        {
            get { return sBarcodeValue; }
            set
            {
                sBarcodeValue = value;
                Matrix = new MultiFormatWriter().encode(value, BarcodeFormat, (int)WidthRequest, (int)HeightRequest);
            }
        }
    }
}
