/*
 * Code-behind for a carousel page built from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace TalleTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmTest : CarouselPage
	{
		public frmTest()
		{
			// Builds the child pages declared in the XAML.
			InitializeComponent();
		}
	}
}
