using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public class Banner
	{
		// image for banner
		public string ImageUrl { get; set; }
	}
	public partial class frmHistoryPage : ContentPage
	{
		private string[] SlidePhotos;
		private int SlidePosition;
		public frmHistoryPage()
		{
			InitializeComponent();
			DisplayData();
		}
		public void DisplayData()
		{

			ObservableCollection<Banner> Banners = new ObservableCollection<Banner>();
			Banners.Add(new Banner { ImageUrl = "talleTra_logo.png" }); // add your image file to resource folders
			Banners.Add(new Banner { ImageUrl = "Accepted.png" }); // add your image file to resource folders
			Banners.Add(new Banner { ImageUrl = "completed.png" }); // add your image file to resource folders
			CarouselBanners.ItemsSource = Banners;

			// The callback runs on the UI thread every 2 seconds while the page is part of the
			// app; once it is popped or replaced, returning false stops the timer.
			Device.StartTimer(TimeSpan.FromSeconds(2), () =>
			{
				// code to run every 2 seconds
				SlidePosition++;
				// Wraps after the last banner, so positions cycle 0,1,2,0 for the three banners.
				if (SlidePosition == Banners.Count)
				{
					SlidePosition = 0;
				}
				CarouselBanners.Position = SlidePosition;
				return Parent != null;
			});

			// get data range 
			gridBindingContent.BindingContext = new Model.PieChatData("Month");
		}

		private void Picker_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, which would make this indexer throw.
			gridBindingContent.BindingContext = new Model.PieChatData(pickerType.Items[pickerType.SelectedIndex]);
		}
	}
}
