/*
 * A Xamarin.Forms page whose content is declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmBusy : ContentPage
    {
        public frmBusy()
        {
            // Loads the XAML-declared controls; without it the page shows nothing.
            InitializeComponent();            
        }
    }
}
