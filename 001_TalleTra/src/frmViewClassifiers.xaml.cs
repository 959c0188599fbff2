namespace TalleTra
{
    using System.Linq;
    using General;
    using Model;
    using Services;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmViewClassifiers : TabbedPage
    {
        /// <summary>
        /// Holds the user's ads from GetClassifiersByUserId; the new and rejected tabs and their
        /// searches read from here, sorted newest first once loaded.
        /// </summary>
        Classifiers[] colClassifiers;
        Classifiers[] colPusblishedClassifiers;
        AllGroup[] colAllGroups;

        PullService oPullService = new PullService();
        public frmViewClassifiers()
        {
            InitializeComponent();
            ApiCalling();
        }

        /// <summary>
        /// Runs from the constructor and again from ContentPage_Appearing. Because it is async
        /// void, the calls can overlap, and whichever finishes last sets the lists.
        /// </summary>
        public async void ApiCalling()
        {
            colClassifiers = await oPullService.GetClassifiersByUserId();
            // The published tab's search filters this array. The initial published list, though,
            // is taken from colClassifiers, so the two sources differ until the search text
            // changes.
            colPusblishedClassifiers = await oPullService.GetClassifiersByStatus();
            colAllGroups = await oPullService.GetAllGroups();
            // When the user's ads come back null, nothing below runs and the loading indicator
            // keeps spinning.
            if (colClassifiers != null)
            {
                if (colClassifiers.Count() > 0)
                {


                    labelNewNoItems.IsVisible = false;

                    // The sort must happen before the Where queries are bound below. Those queries
                    // are lazy and read whichever array the field refers to when the list
                    // enumerates them.
                    colClassifiers = colClassifiers.OrderByDescending(q => q.Date).ToArray();

                    colPusblishedClassifiers = colPusblishedClassifiers.OrderByDescending(q => q.Date).ToArray();
                    listViewPublishedClassifiers.ItemsSource = colClassifiers.Where(cl => cl.Status == "Published");
                    listViewNewClassifiers.ItemsSource = colClassifiers.Where(cl => cl.Status == "New" && cl.CreatedBy == Common.gUserId);
                    listViewApprovedClassifiers.ItemsSource = colClassifiers.Where(cl => cl.Status == "Rejected" && cl.CreatedBy == Common.gUserId);

                    // Each ad's Title is overwritten with the name of the group whose DMSGroupId
                    // matches. If several groups match, the last one wins. If none match, the
                    // Title is left unchanged.
                    foreach (var cls in colClassifiers)
                    {
                        foreach (var group in colAllGroups)
                        {
                            if (cls.DMSGroupId == group.DMSGroupId)
                                cls.Title = group.Name;
                        }
                    }

                    // The same title replacement is needed here, because this array holds separate
                    // objects and the published search filters on Title.
                    foreach (var cls in colPusblishedClassifiers)
                    {
                        foreach (var group in colAllGroups)
                        {
                            if (cls.DMSGroupId == group.DMSGroupId)
                                cls.Title = group.Name;
                        }
                    }


                    // These checks only make empty-list labels visible and never hide them. A
                    // label shown on one load stays visible after a later load returns items,
                    // except labelNewNoItems, which is reset above.
                    if (colClassifiers.Where(cl => cl.Status == "New").Count() == 0)
                    {
                        labelNewNoItems.IsVisible = true;
                    }
                    if (colClassifiers.Where(cl => cl.Status == "Published" || cl.Status == "Rejected").Count() == 0)
                    {
                        labelApprovedNoItems.IsVisible = true;
                    }
                    if (colPusblishedClassifiers.Count() == 0)
                    {
                        labelPublishedNoItems.IsVisible = true;
                    }
                    ActivityLoadingNew.IsRunning = false;
                    ActivityLoadingNew.IsVisible = false;
                }
                else
                {
                    labelNewNoItems.IsVisible = true;
                    ActivityLoadingNew.IsRunning = false;
                    ActivityLoadingNew.IsVisible = false;
                }
            }
            
        }

        private void listViewNewClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The selection is cleared after navigating so tapping the same ad again raises a new
            // tap.
            if (listViewNewClassifiers.SelectedItem != null)
            {
                Classifiers c = ((ListView)sender).SelectedItem as Classifiers;
                Navigation.PushAsync(new frmViewSubClassifiers(c));
                listViewNewClassifiers.SelectedItem = null;
            }
        }

        private void listViewApprovedClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (listViewApprovedClassifiers.SelectedItem != null)
            {
                Classifiers c = ((ListView)sender).SelectedItem as Classifiers;
                Navigation.PushAsync(new frmViewSubClassifiers(c));
                listViewApprovedClassifiers.SelectedItem = null;
            }
        }

        private void listViewPublishedClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (listViewPublishedClassifiers.SelectedItem != null)
            {
                Classifiers c = ((ListView)sender).SelectedItem as Classifiers;
                Navigation.PushAsync(new frmViewSubClassifiers(c));
                listViewPublishedClassifiers.SelectedItem = null;
            }
        }


        private void ContentPage_Appearing(object sender, System.EventArgs e)
        {
            ApiCalling();
        }

        private void ToolbarItem_Clicked(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new frmClassifiers() { Title = "New Classifieds" });
        }

        private void SearchBar_NewTextChanged(object sender, TextChangedEventArgs e)
        {
            listViewNewClassifiers.BeginRefresh();

            // Empty or whitespace search text restores the full tab. Unlike the initial binding,
            // this ignores CreatedBy.
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listViewNewClassifiers.ItemsSource = colClassifiers.Where(i => i.Status == "New");
            }
            else
            {
                // The search is a case-insensitive substring match on the group-name Title. An ad
                // with a null Title throws here.
                listViewNewClassifiers.ItemsSource = colClassifiers.Where(i => i.Title.ToLower().Contains(e.NewTextValue.ToLower()) && i.Status == "New");
            }

            listViewNewClassifiers.EndRefresh();
        }

        private void SearchBar_ApprovedTextChanged(object sender, TextChangedEventArgs e)
        {
            listViewApprovedClassifiers.BeginRefresh();

            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listViewApprovedClassifiers.ItemsSource = colClassifiers.Where(i => i.Status == "Rejected");
            }
            else
            {
                listViewApprovedClassifiers.ItemsSource = colClassifiers.Where(i => i.Title.ToLower().Contains(e.NewTextValue.ToLower()) && i.Status == "Rejected");
            }

            listViewApprovedClassifiers.EndRefresh();
        }

        private void SearchBar_PublishedTextChanged(object sender, TextChangedEventArgs e)
        {
            listViewPublishedClassifiers.BeginRefresh();

            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listViewPublishedClassifiers.ItemsSource = colPusblishedClassifiers.Where(i => i.Status == "Published");
            }
            else
            {
                listViewPublishedClassifiers.ItemsSource = colPusblishedClassifiers.Where(i => i.Title.ToLower().Contains(e.NewTextValue.ToLower()) && i.Status == "Published");
            }

            listViewPublishedClassifiers.EndRefresh();
        }
    }
}
