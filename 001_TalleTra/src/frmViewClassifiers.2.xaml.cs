using FFImageLoading.Forms;
using TalleTra.DAL;
using TalleTra.Helper;
using TalleTra.Model;
using TalleTra.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Linq;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmViewClassifiers : TabbedPage
    {
        public frmViewClassifiers()
        {
            InitializeComponent();
                       
        }

        private Label labelPublishedNoItems;
        private ListView listViewPublishedClassifiers;
        private Label labelApprovedNoItems;
        private ListView listViewApprovedClassifiers;
        private ActivityIndicator ActivityLoadingNew;
        private Label labelNewNoItems;
        private ListView listViewNewClassifiers;

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var styleForTitleLabel = new Style(typeof(Label));
            styleForTitleLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });
            styleForTitleLabel.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            styleForTitleLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#666666") });
            resources.Add("styleForTitleLabel", styleForTitleLabel);

            var styleForDescLabel = new Style(typeof(Label));
            styleForDescLabel.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#666666") });
            styleForDescLabel.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });
            resources.Add("styleForDescLabel", styleForDescLabel);

            Resources = resources;

            Title = "Classifieds";
            Appearing += ContentPage_Appearing;
            BarBackgroundColor = Color.FromHex("#F0B61A");

            ToolbarItems.Add(new ToolbarItem
            {
                Icon = "AppIcon.png",
                Order = ToolbarItemOrder.Primary,
                Priority = 1
            });

            var addToolbarItem = new ToolbarItem { Text = "Add New+" };
            addToolbarItem.Clicked += ToolbarItem_Clicked;
            ToolbarItems.Add(addToolbarItem);

            // Published tab
            var publishedLayout = new StackLayout
            {
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#ECEBEF")
            };

            var searchPublished = new SearchBar { Placeholder = "Search Title" };
            searchPublished.TextChanged += SearchBar_PublishedTextChanged;
            publishedLayout.Children.Add(searchPublished);

            labelPublishedNoItems = new Label
            {
                Text = "Items not found",
                IsVisible = false,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            publishedLayout.Children.Add(labelPublishedNoItems);

            listViewPublishedClassifiers = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(CreatePublishedClassifierCell)
            };
            listViewPublishedClassifiers.ItemTapped += listViewPublishedClassifiers_ItemTapped;
            publishedLayout.Children.Add(listViewPublishedClassifiers);

            Children.Add(new ContentPage { Title = "Published", Content = publishedLayout });

            // Rejected tab
            var approvedLayout = new StackLayout
            {
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#ECEBEF")
            };

            var searchApproved = new SearchBar { Placeholder = "Search Title" };
            searchApproved.TextChanged += SearchBar_ApprovedTextChanged;
            approvedLayout.Children.Add(searchApproved);

            labelApprovedNoItems = new Label
            {
                Text = "Items not found",
                IsVisible = false,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            approvedLayout.Children.Add(labelApprovedNoItems);

            listViewApprovedClassifiers = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(CreateApprovedClassifierCell)
            };
            listViewApprovedClassifiers.ItemTapped += listViewApprovedClassifiers_ItemTapped;
            approvedLayout.Children.Add(listViewApprovedClassifiers);

            Children.Add(new ContentPage { Title = "Rejected", Content = approvedLayout });

            // New tab
            var newLayout = new StackLayout
            {
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#ECEBEF")
            };

            ActivityLoadingNew = new ActivityIndicator
            {
                Style = (Style)Xamarin.Forms.Application.Current.Resources["GlobalStyleForActivityIndicator"],
                IsRunning = true
            };
            newLayout.Children.Add(ActivityLoadingNew);

            var searchNew = new SearchBar { Placeholder = "Search Title" };
            searchNew.TextChanged += SearchBar_NewTextChanged;
            newLayout.Children.Add(searchNew);

            labelNewNoItems = new Label
            {
                Text = "Items not found",
                IsVisible = false,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            newLayout.Children.Add(labelNewNoItems);

            listViewNewClassifiers = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(CreateNewClassifierCell)
            };
            listViewNewClassifiers.ItemTapped += listViewNewClassifiers_ItemTapped;
            newLayout.Children.Add(listViewNewClassifiers);

            Children.Add(new ContentPage { Title = "New", Content = newLayout });
        }

        /// <summary>
        /// This field is replaced on every load and is used only as a local within each load.
        /// </summary>
        ClassifiersAPIService http;

        protected async override void OnAppearing()
        {
            base.OnAppearing();            
        }

        private async void listViewPublishedClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            // Returns when the tapped item is not selected. SelectedItem is reset to null after
            // navigation, so the next tap on the same row can be handled.
            if (listViewPublishedClassifiers.SelectedItem == null) return;

            var mRes = ((ClassifiersDto)e.Item);

            // Opens the same edit page for every tab. Navigation runs without animation.
            await Navigation.PushAsync(new frmAddEditClassifiers(ActivityType.Edit, returnRequest: ReturnRequest, classifier: mRes), false);

            listViewPublishedClassifiers.SelectedItem = null;
        }



        private async void listViewApprovedClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            if (listViewApprovedClassifiers.SelectedItem == null) return;

            var mRes = ((ClassifiersDto)e.Item);

            await Navigation.PushAsync(new frmAddEditClassifiers(ActivityType.Edit, returnRequest: ReturnRequest, classifier: mRes), false);

            listViewApprovedClassifiers.SelectedItem = null;
        }



        public async void listViewNewClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (listViewNewClassifiers.SelectedItem == null) return;

            var mRes = ((ClassifiersDto)e.Item);

            await Navigation.PushAsync(new frmAddEditClassifiers(ActivityType.Edit, returnRequest: ReturnRequest, classifier: mRes), false);

            listViewNewClassifiers.SelectedItem = null;
        }


        public async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Unlike the edit pushes, this push uses the default animation.
            await Navigation.PushAsync(new frmAddEditClassifiers(ActivityType.Add, returnRequest: ReturnRequest));
        }




        /// <summary>
        /// Passed as a callback to the add/edit page, so all three lists reload once that page
        /// reports back. The async void means errors from this reload do not reach the caller.
        /// </summary>
        private async void ReturnRequest()
        {
            await initialize();
        }



        List<ClassifiersDto> newClassifiers;
        List<ClassifiersDto> publishedClassifiers;
        List<ClassifiersDto> approvedClassifiers;
        List<ClassifiersDto> searchedClassifiers;
        List<ClassifiersDto> searchedpublishedClassifiers;
        List<ClassifiersDto> searchedapprovedClassifiers;


        public void ContentPage_Appearing(object sender, EventArgs e)
        {
            try
            {

                // A new handler is attached on every appearance and none is removed. After the
                // page appears N times, one connectivity change runs initialize N times and shows
                // N alerts. Lists load only from this handler or from ReturnRequest, so nothing
                // fills them until one of these fires.
                CrossConnectivity.Current.ConnectivityChanged += async (sender2, args) =>
                {
                    if (args.IsConnected)
                    {
                        await initialize();
                    }
                    else
                    {
                        await DisplayAlert("No Connection", await TranslateExtension.GetValueFromDB("$No Internet Connection$"), await TranslateExtension.GetValueFromDB("$OK$"));
                    }


                };
            }
            catch (Exception) { }

        }



        /// <summary>
        /// Loads in a fixed order: new, then published, then rejected; each step waits for the
        /// previous one. The shared loading style is hidden only after all three finish. A load
        /// that returns early (offline) or throws still lets the rest run, because each loader
        /// catches its own errors.
        /// </summary>
        async Task initialize()
        {
            await LoadClassifiers();
            await LoadPublishedClassifiers();
            await LoadApprovedClassifiers();

           await HideActivityIndicators();
        }

        async Task LoadClassifiers()
        {
            try
            {

                // When offline, each of the three loaders shows its own alert. One refresh can
                // therefore show three alerts in a row.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("No Connection", "No Internet Connection", "Ok");
                    return;
                }

                ActivityLoadingNew.IsRunning = true;

                http = new ClassifiersAPIService();

                newClassifiers = await http.GetClassifiers(Userinfo.UserId, TranslateExtension.CultureInfo, ClassifiersAPIService.ClassifierCategory.New);

                // A null result and an empty list are treated the same: the list is cleared and
                // "not found" is shown.
                if (newClassifiers==null|| newClassifiers.Count <= 0)
                {
                    listViewNewClassifiers.ItemsSource = null;
                    labelNewNoItems.IsVisible = true;
                }
                else
                {
                    listViewNewClassifiers.ItemsSource = newClassifiers;
                    labelNewNoItems.IsVisible = false;
                }

                
            }
            catch (Exception ex)
            {

            }

            // Stops the indicator after a failure too, because the catch above swallows errors. It
            // is skipped on the offline early return, which leaves the indicator in its state from
            // before the call.
            ActivityLoadingNew.IsRunning = false;
        }


        async Task LoadPublishedClassifiers()
        {
            try
            {

                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("No Connection", "No Internet Connection", "Ok");
                    return;
                }

                // Swaps the app-wide "GlobalStyleForActivityIndicator" resource, which affects
                // every indicator that looks it up. ActivityLoadingNew read this key once, at
                // construction, so this swap does not change it.
                Xamarin.Forms.Application.Current.Resources["GlobalStyleForActivityIndicator"] = Xamarin.Forms.Application.Current.Resources["StyleForLoadingActivityIndicator"];

                http = new ClassifiersAPIService();

                publishedClassifiers = await http.GetClassifiers(Userinfo.UserId, TranslateExtension.CultureInfo, ClassifiersAPIService.ClassifierCategory.Published);

                if (publishedClassifiers == null || publishedClassifiers.Count <= 0)
                {
                    listViewPublishedClassifiers.ItemsSource = null;
                    labelPublishedNoItems.IsVisible = true;
                }
                else
                {
                    listViewPublishedClassifiers.ItemsSource = publishedClassifiers;
                    labelPublishedNoItems.IsVisible = false;
                }

               
            }
            catch (Exception ex)
            {

            }

        }


        async Task LoadApprovedClassifiers()
        {
            try
            {

                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("No Connection", "No Internet Connection", "Ok");
                    return;
                }


                http = new ClassifiersAPIService();

                approvedClassifiers = await http.GetClassifiers(Userinfo.UserId, TranslateExtension.CultureInfo, ClassifiersAPIService.ClassifierCategory.Approved);

                if (approvedClassifiers == null || approvedClassifiers.Count <= 0)
                {
                    listViewApprovedClassifiers.ItemsSource = null;
                    labelApprovedNoItems.IsVisible = true;
                }
                else
                {
                    listViewApprovedClassifiers.ItemsSource = approvedClassifiers;
                    labelApprovedNoItems.IsVisible = false;
                }

               
            }
            catch (Exception ex)
            {

            }

        }


        async Task HideActivityIndicators()
        {

            // Points the shared indicator style key at the hidden style. This is app-wide, like
            // the swap done when loading published items.
            Xamarin.Forms.Application.Current.Resources["GlobalStyleForActivityIndicator"] = Xamarin.Forms.Application.Current.Resources["HideLoadingActivityIndicator"];
        }

        private async void SearchBar_NewTextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null || e.NewTextValue.Length <= 0)
            {
                // ItemsSource is cleared first, then set again, so the ListView rebuilds even when
                // the same list instance is assigned. Clearing the search leaves the "not found"
                // label in whatever state the last search set.
                listViewNewClassifiers.ItemsSource = null;
                listViewNewClassifiers.ItemsSource = newClassifiers;
                return;
            }

            var text = e.NewTextValue.Trim();

            // Matching is a case-insensitive substring test on TITLE, using a trimmed query. For
            // example, "  car " matches "Red CAR for sale". A null TITLE on any item throws here,
            // and this async void handler does not catch it.
            searchedClassifiers = (newClassifiers ?? new List<ClassifiersDto>()).Where(item => item.TITLE.ToLower().Contains(text.ToLower())).ToList();

            // When nothing matches, the full list stays visible and the "not found" label is shown
            // above it.
            if (searchedClassifiers == null || searchedClassifiers.Count <= 0)
            {
                listViewNewClassifiers.ItemsSource = null;
                listViewNewClassifiers.ItemsSource = newClassifiers;
                labelNewNoItems.IsVisible = true;
            }
            else
            {
                listViewNewClassifiers.ItemsSource = searchedClassifiers;

            labelNewNoItems.IsVisible = false;
            }
        }



        private async void SearchBar_PublishedTextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null || e.NewTextValue.Length <= 0)
            {
                listViewPublishedClassifiers.ItemsSource = null;
                listViewPublishedClassifiers.ItemsSource = publishedClassifiers;
                return;
            }

            var text = e.NewTextValue.Trim();

            searchedpublishedClassifiers = (publishedClassifiers ?? new List<ClassifiersDto>()).Where(item => item.TITLE.ToLower().Contains(text.ToLower())).ToList();

            if (searchedpublishedClassifiers == null || searchedpublishedClassifiers.Count <= 0)
            {
                listViewPublishedClassifiers.ItemsSource = null;
                listViewPublishedClassifiers.ItemsSource = publishedClassifiers;
                labelPublishedNoItems.IsVisible = true;
            }
            else
            {
                listViewPublishedClassifiers.ItemsSource = searchedpublishedClassifiers;
                labelPublishedNoItems.IsVisible = false;
            }
        }


        private async void SearchBar_ApprovedTextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null || e.NewTextValue.Length <= 0)
            {
                listViewApprovedClassifiers.ItemsSource = null;
                listViewApprovedClassifiers.ItemsSource = approvedClassifiers;
                return;
            }

            var text = e.NewTextValue.Trim();

            searchedapprovedClassifiers = (approvedClassifiers ?? new List<ClassifiersDto>()).Where(item => item.TITLE.ToLower().Contains(text.ToLower())).ToList();

            if (searchedapprovedClassifiers == null || searchedapprovedClassifiers.Count <= 0)
            {
                listViewApprovedClassifiers.ItemsSource = null;
                listViewApprovedClassifiers.ItemsSource = approvedClassifiers;
                labelApprovedNoItems.IsVisible = true;
            }
            else
            {
                listViewApprovedClassifiers.ItemsSource = searchedapprovedClassifiers;
                labelApprovedNoItems.IsVisible = false;
            }
        }


    }
}
