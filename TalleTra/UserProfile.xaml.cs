/*
 * Fills a page's three labels with the employee name, email and mobile number held in shared
 * Common fields.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.General;

namespace TalleTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class frmUserProfile : ContentPage
	{
		public frmUserProfile()
		{
			InitializeComponent ();

			// Named labels exist only after InitializeComponent; values are copied once here, so
			// later Common changes aren't shown.
			LabelName.Text = Common.gEmployeeName;
			LabelEmail.Text = Common.gEmail;
			LabelMobile.Text = Common.gMobileNo;
		}
	}
}
