using Xamarin.Forms;

namespace TalleTra
{
	public partial class frmViewClassifiers : TabbedPage
	{
		private sealed partial class cv
		{
			/// <summary>
			/// Values handed over by the calling screen, kept as given.
			/// </summary>
			internal object[] parentValues;
			/// <summary>
			/// Link back to the owning classifiers page.
			/// </summary>
			internal frmViewClassifiers root;
		}
	}
}
