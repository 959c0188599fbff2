using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class MRListData
	{
		#region Variables
		/// <summary>
		/// Name 
		/// </summary>
		public string Name { get; set; } // to set item name
		/// <summary>
		/// set value count
		/// </summary>
		public int Count { get; set; } // to storeing value count for number of items in List
		#endregion
	}

	public partial class frmHRList : ContentPage
	{
		public frmHRList()
		{
			InitializeComponent();
			DisplayData();
		}
		/// <summary>
		/// Method dsiplayData
		/// Required: to display data over page
		/// </summary>
		public void DisplayData() // to display data 
		{
			//now populate listView
			List<MRListData> contList = new List<MRListData>();
			// Counts are fixed here; each row's Name is shown exactly as written.
			contList.Add(new MRListData() { Name = "Memos", Count = 2 });
			contList.Add(new MRListData() { Name = "Latters", Count = 7 });
			contList.Add(new MRListData() { Name = "Policy", Count = 4 });
			contList.Add(new MRListData() { Name = "Documents", Count = 3 });
			contList.Add(new MRListData() { Name = "Files", Count = 7 });
			// The ListView shows this list as it is now; later changes to a plain List do not
			// refresh it.
			listviewAcceptedQuestions.ItemsSource = contList;
		}
	}
}
