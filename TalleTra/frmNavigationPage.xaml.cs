/*
 * An empty page class linked to frmNavigationPage.xaml; its constructor runs no code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlFilePath("frmNavigationPage.xaml")]
    public partial class frmNavigationPage : ContentPage
    {
        public frmNavigationPage()
        {
        }
    }
}
