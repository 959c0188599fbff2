using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Starts on the welcome carousel; iOS has its own sign-in page.
        /// </summary>
        public App()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.iOS)
            {
                MainPage = new frmLoginPageForIOS();
            }
            else
            {
                MainPage = new frmFirstPage();
            }
        }
    }
}
