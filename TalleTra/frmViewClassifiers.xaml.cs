/*
 * Shows classified ads on a three-tab page (Published, Rejected and New), built entirely in code
 * by InitializeComponent. ApiCalling fetches the user's classifiers, the classifiers by status and
 * all groups from PullService. It sorts them newest first, copies each group's name into the
 * matching classifier's Title, binds filtered views to the three lists and toggles the empty
 * labels and the loading indicator. The constructor starts a load and each Appearing event starts
 * another. Each tab's search bar refilters the cached arrays without a new request, and tapping a
 * row pushes frmViewSubClassifiers for that item.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TalleTra.Model;
using TalleTra.Services;
using System;
using TalleTra.General;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmViewClassifiers : TabbedPage
    {
        /// <summary>
        /// Cache of the user's classifiers, replaced on every load and sorted newest first; the New
        /// and Rejected tabs and their search bars filter it. Null until the first load finishes,
        /// which is why the search handlers use ?. on it.
        /// </summary>
        Classifiers[] colClassifiers;
        /// <summary>
        /// Null until a load assigns it; sorted by Date descending only when the user's own array
        /// is non-empty.
        /// </summary>
        Classifiers[] colPusblishedClassifiers;
        /// <summary>
        /// Read only to map each classifier's DMSGroupId to a group name.
        /// </summary>
        AllGroup[] colAllGroups;

        /// <summary>
        /// One service instance per page, reused by every reload.
        /// </summary>
        PullService oPullService = new PullService();
        public frmViewClassifiers()
        {
            // Must run before ApiCalling, since ApiCalling writes to the lists, labels and
            // indicator that are created here.
            InitializeComponent();
            // ApiCalling is async void and is not awaited, so the constructor returns while the
            // requests are still pending.
            ApiCalling();
        }

        /// <summary>
        /// Loads the three arrays, then binds and decorates the tabs. It keeps no guard between
        /// calls, so a constructor load and an Appearing load can overlap, and the later one to
        /// finish sets the fields and lists last.
        /// </summary>
        public async void ApiCalling()
        {
            // The three awaits run one after another, so each request starts only after the
            // previous one returns.
            colClassifiers = await oPullService.GetClassifiersByUserId();
            // The published tab and its search both read this array.
            colPusblishedClassifiers = await oPullService.GetClassifiersByStatus();
            colAllGroups = await oPullService.GetAllGroups();
            // When any of the three comes back null, the loading indicator stops and the user is
            // told.
            if (colClassifiers != null && colPusblishedClassifiers != null && colAllGroups != null)
            {
                // Only the user's array decides this branch. When it is empty, the published and
                // rejected lists keep whatever ItemsSource they had before, and only the New empty
                // label is shown.
                if (colClassifiers.Count() > 0)
                {


                    // Hidden up front and shown again below if the New filter turns out empty.
                    labelNewNoItems.IsVisible = false;

                    // ToArray stores the sorted copy back, so later searches also list the newest
                    // first.
                    colClassifiers = colClassifiers.OrderByDescending(q => q.Date).ToArray();

                    colPusblishedClassifiers = colPusblishedClassifiers.OrderByDescending(q => q.Date).ToArray();
                    // Where gives a deferred query over the array. The list therefore shows the
                    // same Classifiers objects whose Title the group loops below overwrite.
                    listViewPublishedClassifiers.ItemsSource = colPusblishedClassifiers.Where(cl => cl.Status == "Published");
                    // A row needs both Status "New" and CreatedBy equal to the signed-in user id.
                    // A "New" item created by someone else does not appear here.
                    listViewNewClassifiers.ItemsSource = colClassifiers.Where(cl => cl.Status == "New" && cl.CreatedBy == Common.gUserId);
                    listViewRejectedClassifiers.ItemsSource = colClassifiers.Where(cl => cl.Status == "Rejected" && cl.CreatedBy == Common.gUserId);

                    // Nested scan, each classifier against each group. Every match overwrites
                    // Title, so when two groups share a DMSGroupId the last one in the array wins,
                    // and a classifier with no match keeps the Title it came with. The search bars
                    // match on this Title, so users search by group name.
                    foreach (var cls in colClassifiers)
                    {
                        foreach (var group in colAllGroups)
                        {
                            if (cls.DMSGroupId == group.DMSGroupId)
                                cls.Title = group.Name;
                        }
                    }

                    // Same title mapping for the published array, which holds separate objects
                    // from the server's status query.
                    foreach (var cls in colPusblishedClassifiers)
                    {
                        foreach (var group in colAllGroups)
                        {
                            if (cls.DMSGroupId == group.DMSGroupId)
                                cls.Title = group.Name;
                        }
                    }


                    // These checks show the empty-list labels of the tabs left empty; the labels
                    // are all hidden first, so a label shown on an earlier load goes away.
                    labelRejectedNoItems.IsVisible = labelPublishedNoItems.IsVisible = false;
                    // Repeats the New filter from the binding above to decide whether that tab is
                    // empty.
                    if (colClassifiers.Where(cl => cl.Status == "New" && cl.CreatedBy == Common.gUserId).Count() == 0)
                    {
                        labelNewNoItems.IsVisible = true;
                    }
                    if (colClassifiers.Where(cl => cl.Status == "Rejected" && cl.CreatedBy == Common.gUserId).Count() == 0)
                    {
                        labelRejectedNoItems.IsVisible = true;
                    }
                    // Counts the whole published array rather than the Status == "Published" view
                    // bound to the list. An array holding only other statuses therefore shows an
                    // empty list without the label.
                    if (colPusblishedClassifiers.Count() == 0)
                    {
                        labelPublishedNoItems.IsVisible = true;
                    }
                    // The indicator lives on the New tab and is stopped and hidden only after all
                    // labels are settled.
                    ActivityLoadingNew.IsRunning = false;
                    ActivityLoadingNew.IsVisible = false;
                }
                else
                {
                    // No classifiers for the user: show the New tab's empty label and stop the
                    // spinner.
                    labelNewNoItems.IsVisible = true;
                    ActivityLoadingNew.IsRunning = false;
                    ActivityLoadingNew.IsVisible = false;
                }
            }
            else
            {
                // Reached when any request returned null. The spinner stops before the alert so it
                // does not keep spinning behind the dialog.
                ActivityLoadingNew.IsRunning = false;
                ActivityLoadingNew.IsVisible = false;
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }

        /// <summary>
        /// Opens the detail page for the tapped New row. The SelectedItem check skips the event
        /// raised while the selection is being cleared.
        /// </summary>
        private void listViewNewClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (listViewNewClassifiers.SelectedItem != null)
            {
                // The as cast yields null for anything that isn't a Classifiers, and that null is
                // passed on to the detail page.
                Classifiers c = ((ListView)sender).SelectedItem as Classifiers;
                // PushAsync is not awaited, so the selection is cleared right away. Clearing it
                // removes the highlight and lets the same row open again on the next tap.
                Navigation.PushAsync(new frmViewSubClassifiers(c));
                listViewNewClassifiers.SelectedItem = null;
            }
        }

        /// <summary>
        /// Same tap handling as the New tab, for the Rejected list.
        /// </summary>
        private void listViewRejectedClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (listViewRejectedClassifiers.SelectedItem != null)
            {
                Classifiers c = ((ListView)sender).SelectedItem as Classifiers;
                Navigation.PushAsync(new frmViewSubClassifiers(c));
                listViewRejectedClassifiers.SelectedItem = null;
            }
        }

        /// <summary>
        /// Same tap handling, for the Published list.
        /// </summary>
        private void listViewPublishedClassifiers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (listViewPublishedClassifiers.SelectedItem != null)
            {
                Classifiers c = ((ListView)sender).SelectedItem as Classifiers;
                Navigation.PushAsync(new frmViewSubClassifiers(c));
                listViewPublishedClassifiers.SelectedItem = null;
            }
        }


        /// <summary>
        /// Hooked to Appearing in InitializeComponent. Returning from the add or detail pages
        /// therefore reloads all three tabs from the server.
        /// </summary>
        private void ContentPage_Appearing(object sender, System.EventArgs e)
        {
            ApiCalling();
        }

        private void ToolbarItem_Clicked(object sender, System.EventArgs e)
        {
            // Opens the add page; this page reloads when it reappears after that page closes.
            Navigation.PushAsync(new frmClassifiers() { Title = "New Classifieds" });
        }

        /// <summary>
        /// Refilters the New tab from the cached array with no server call. Matching is
        /// case-insensitive by lowering both sides, so typing "bike" keeps a row titled "Mountain
        /// Bike". The status and owner checks from the initial binding still apply.
        /// </summary>
        private void SearchBar_NewTextChanged(object sender, TextChangedEventArgs e)
        {
            // The Begin/EndRefresh pair wraps the swap of ItemsSource.
            listViewNewClassifiers.BeginRefresh();

            // Empty or whitespace search text restores the full tab, the user's own ads as in the
            // initial binding. Before a load has filled the array the list is left empty.
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listViewNewClassifiers.ItemsSource = colClassifiers?.Where(i => i.Status == "New" && i.CreatedBy == Common.gUserId);
            }
            else
            {
                listViewNewClassifiers.ItemsSource = colClassifiers?.Where(i => i.Title.ToLower().Contains(e.NewTextValue.ToLower()) && i.Status == "New" && i.CreatedBy == Common.gUserId);
            }

            listViewNewClassifiers.EndRefresh();
        }

        /// <summary>
        /// Same search as the New tab, keeping only the user's "Rejected" rows.
        /// </summary>
        private void SearchBar_RejectedTextChanged(object sender, TextChangedEventArgs e)
        {
            listViewRejectedClassifiers.BeginRefresh();

            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listViewRejectedClassifiers.ItemsSource = colClassifiers?.Where(i => i.Status == "Rejected" && i.CreatedBy == Common.gUserId);
            }
            else
            {
                listViewRejectedClassifiers.ItemsSource = colClassifiers?.Where(i => i.Title.ToLower().Contains(e.NewTextValue.ToLower()) && i.Status == "Rejected" && i.CreatedBy == Common.gUserId);
            }

            listViewRejectedClassifiers.EndRefresh();
        }

        /// <summary>
        /// Same search over the published array, keeping only rows whose Status is "Published".
        /// </summary>
        private void SearchBar_PublishedTextChanged(object sender, TextChangedEventArgs e)
        {
            listViewPublishedClassifiers.BeginRefresh();

            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listViewPublishedClassifiers.ItemsSource = colPusblishedClassifiers?.Where(i => i.Status == "Published");
            }
            else
            {
                listViewPublishedClassifiers.ItemsSource = colPusblishedClassifiers?.Where(i => i.Title.ToLower().Contains(e.NewTextValue.ToLower()) && i.Status == "Published");
            }

            listViewPublishedClassifiers.EndRefresh();
        }

        /// <summary>
        /// Control fields are assigned in InitializeComponent and read by ApiCalling and the
        /// handlers.
        /// </summary>
        private Label labelPublishedNoItems;
        private ListView listViewPublishedClassifiers;
        private Label labelRejectedNoItems;
        private ListView listViewRejectedClassifiers;
        private ActivityIndicator ActivityLoadingNew;
        private Label labelNewNoItems;
        private ListView listViewNewClassifiers;

        /// <summary>
        /// Builds the page in code. It puts the two label styles into the page resources first,
        /// because the cell loader looks them up there when each row is created. It then adds the
        /// toolbar and three tabs in the order Published, Rejected, New. Only the New tab gets the
        /// loading indicator, whose style must exist in the application resources under the given
        /// key, and it starts running.
        /// </summary>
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
            BarBackgroundColor = Color.FromHex(Common.gApplicationColorCode);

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
            var rejectedLayout = new StackLayout
            {
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#ECEBEF")
            };

            var searchRejected = new SearchBar { Placeholder = "Search Title" };
            searchRejected.TextChanged += SearchBar_RejectedTextChanged;
            rejectedLayout.Children.Add(searchRejected);

            labelRejectedNoItems = new Label
            {
                Text = "Items not found",
                IsVisible = false,
                FontSize = 15,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            rejectedLayout.Children.Add(labelRejectedNoItems);

            listViewRejectedClassifiers = new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(CreateRejectedClassifierCell)
            };
            listViewRejectedClassifiers.ItemTapped += listViewRejectedClassifiers_ItemTapped;
            rejectedLayout.Children.Add(listViewRejectedClassifiers);

            Children.Add(new ContentPage { Title = "Rejected", Content = rejectedLayout });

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
        /// Only calls the base. Reloading happens through the Appearing handler, not here.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();            
        }


        /// <summary>
        /// Every tab's cells come from ClassifierCellLoader, which finds its label styles on this page.
        /// </summary>
        private object CreatePublishedClassifierCell() => new ClassifierCellLoader { parentValues = new object[] { this }, root = this }.LoadDataTemplate();
        /// <summary>
        /// All three tabs share one cell layout. Each call creates a new loader, so every cell gets
        /// its own views.
        /// </summary>
        private object CreateRejectedClassifierCell() => CreatePublishedClassifierCell();
        private object CreateNewClassifierCell() => CreatePublishedClassifierCell();



		/// <summary>
		/// Builds the same card as ClassifierCellLoader. Its styles are set as dynamic resources,
		/// so they resolve through the cell's element tree once it is attached and follow later
		/// changes to the keyed resource.
		/// </summary>
		private sealed class ClassifierCellTemplate
		{
			internal object LoadDataTemplate ()
			{
				var headerGrid = new Grid ();
				headerGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				// Columns split 2:3:2:3. Caption columns take a fifth of the width each and value
				// columns three tenths, so 300 units give 60, 90, 60 and 90 before spacing.
				headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });
				headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
				headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });
				headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });

				var idCaption = CreateLabel ("styleForTitleLabel", 0, 0);
				idCaption.Text = "ID :";
				headerGrid.Children.Add (idCaption);

				var codeLabel = CreateLabel ("styleForTitleLabel", 0, 1);
				codeLabel.SetBinding (Label.TextProperty, new Binding ("Code"));
				headerGrid.Children.Add (codeLabel);

				var statusCaption = CreateLabel ("styleForTitleLabel", 0, 2);
				statusCaption.Text = "Status :";
				headerGrid.Children.Add (statusCaption);

				var statusLabel = CreateLabel ("styleForTitleLabel", 0, 3);
				statusLabel.SetBinding (Label.TextProperty, new Binding ("Status"));
				statusLabel.TextColor = Color.Blue;
				headerGrid.Children.Add (statusLabel);

				var separator = new BoxView {
					Color = Color.Black,
					HeightRequest = 1d
				};

				// Four Auto rows are defined but labels use rows 0 to 2, so the fourth row holds
				// nothing.
				var detailGrid = new Grid ();
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				// Caption and value columns share what is left after the fixed 3-unit colon column
				// in a 3:7 ratio. For example, 200 spare units give 60 and 140.
				detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
				detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3) });
				detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (7, GridUnitType.Star) });

				var titleCaption = CreateLabel ("styleForTitleLabel", 0, 0);
				titleCaption.Text = "Title";
				detailGrid.Children.Add (titleCaption);

				var titleColon = CreateLabel ("styleForTitleLabel", 0, 1);
				titleColon.Text = ":";
				detailGrid.Children.Add (titleColon);

				var titleLabel = CreateLabel ("styleForDescLabel", 0, 2);
				titleLabel.SetBinding (Label.TextProperty, new Binding ("Title"));
				detailGrid.Children.Add (titleLabel);

				var dateCaption = CreateLabel ("styleForTitleLabel", 1, 0);
				dateCaption.Text = "Date";
				detailGrid.Children.Add (dateCaption);

				var dateColon = CreateLabel ("styleForTitleLabel", 1, 1);
				dateColon.Text = ":";
				detailGrid.Children.Add (dateColon);

				var dateLabel = CreateLabel ("styleForDescLabel", 1, 2);
				// Formats as two-digit day, abbreviated month name and two-digit year joined by
				// hyphens; the month name follows the current culture.
				dateLabel.SetBinding (Label.TextProperty, new Binding ("Date", stringFormat: "{0:dd-MMM-yy}"));
				detailGrid.Children.Add (dateLabel);

				var descriptionCaption = CreateLabel ("styleForTitleLabel", 2, 0);
				descriptionCaption.Text = "Description";
				detailGrid.Children.Add (descriptionCaption);

				var descriptionColon = CreateLabel ("styleForTitleLabel", 2, 1);
				descriptionColon.Text = ":";
				detailGrid.Children.Add (descriptionColon);

				var descriptionLabel = CreateLabel ("styleForDescLabel", 2, 2);
				descriptionLabel.SetBinding (Label.TextProperty, new Binding ("Description"));
				detailGrid.Children.Add (descriptionLabel);

				var stack = new StackLayout ();
				stack.Children.Add (headerGrid);
				stack.Children.Add (separator);
				stack.Children.Add (detailGrid);

				var frame = new Frame {
					BackgroundColor = Color.White,
					Margin = new Thickness (5d, 5d, 5d, 5d),
					Padding = new Thickness (5d),
					Content = stack
				};

				return new ViewCell { View = frame };
			}

			/// <summary>
			/// Sets the style key as a dynamic resource and places the label by row, then column,
			/// through the attached Grid properties.
			/// </summary>
			private static Label CreateLabel (string styleKey, int row, int column)
			{
				var label = new Label ();
				label.SetDynamicResource (VisualElement.StyleProperty, styleKey);
				Grid.SetRow (label, row);
				Grid.SetColumn (label, column);
				return label;
			}
		}


        
        /// <summary>
        /// Same card as the loader, built by parsing grid lengths from strings: "Auto" for rows,
        /// "2*"/"3*" for proportional columns, and a bare "3" for a fixed width. Styles are looked
        /// up once, at creation, through FindStyle.
        /// </summary>
        private object LoadDataTemplate() {
            var cell = new ViewCell ();
            var frame = new Frame ();
            frame.BackgroundColor = global::Xamarin.Forms.Color.White;
            frame.Margin = new Thickness (5, 5, 5, 5);
            frame.Padding = new Thickness (5);
            var stack = new StackLayout ();

            var headerGrid = new Grid ();
            headerGrid.RowDefinitions.Add (new RowDefinition () {
                Height = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("Auto")
            });
            headerGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("2*")
            });
            headerGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("3*")
            });
            headerGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("2*")
            });
            headerGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("3*")
            });

            var idCaptionLabel = new Label ();
            idCaptionLabel.Text = "ID :";
            idCaptionLabel.Style = FindStyle ("styleForTitleLabel");
            // Grid.Children.Add takes column, then row, the reverse order of the row/column
            // helpers. So (1, 0) below is column 1 of row 0.
            headerGrid.Children.Add (idCaptionLabel, 0, 0);

            var idValueLabel = new Label ();
            idValueLabel.SetBinding (Label.TextProperty, "Code");
            idValueLabel.Style = FindStyle ("styleForTitleLabel");
            headerGrid.Children.Add (idValueLabel, 1, 0);

            var statusCaptionLabel = new Label ();
            statusCaptionLabel.Text = "Status :";
            statusCaptionLabel.Style = FindStyle ("styleForTitleLabel");
            headerGrid.Children.Add (statusCaptionLabel, 2, 0);

            var statusValueLabel = new Label ();
            statusValueLabel.SetBinding (Label.TextProperty, "Status");
            statusValueLabel.Style = FindStyle ("styleForTitleLabel");
            statusValueLabel.TextColor = global::Xamarin.Forms.Color.Blue;
            headerGrid.Children.Add (statusValueLabel, 3, 0);
            stack.Children.Add (headerGrid);

            var separator = new BoxView ();
            separator.Color = global::Xamarin.Forms.Color.Black;
            separator.HeightRequest = 1;
            stack.Children.Add (separator);

            var detailGrid = new Grid ();
            detailGrid.RowDefinitions.Add (new RowDefinition () {
                Height = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("Auto")
            });
            detailGrid.RowDefinitions.Add (new RowDefinition () {
                Height = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("Auto")
            });
            detailGrid.RowDefinitions.Add (new RowDefinition () {
                Height = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("Auto")
            });
            detailGrid.RowDefinitions.Add (new RowDefinition () {
                Height = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("Auto")
            });
            detailGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("3*")
            });
            detailGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("3")
            });
            detailGrid.ColumnDefinitions.Add (new ColumnDefinition () {
                Width = (GridLength)new GridLengthTypeConverter ().ConvertFromInvariantString ("7*")
            });

            var titleCaptionLabel = new Label ();
            titleCaptionLabel.Text = "Title";
            titleCaptionLabel.Style = FindStyle ("styleForTitleLabel");
            detailGrid.Children.Add (titleCaptionLabel, 0, 0);

            var titleColonLabel = new Label ();
            titleColonLabel.Text = ":";
            titleColonLabel.Style = FindStyle ("styleForTitleLabel");
            detailGrid.Children.Add (titleColonLabel, 1, 0);

            var titleValueLabel = new Label ();
            titleValueLabel.SetBinding (Label.TextProperty, "Title");
            titleValueLabel.Style = FindStyle ("styleForDescLabel");
            detailGrid.Children.Add (titleValueLabel, 2, 0);

            var dateCaptionLabel = new Label ();
            dateCaptionLabel.Text = "Date";
            dateCaptionLabel.Style = FindStyle ("styleForTitleLabel");
            detailGrid.Children.Add (dateCaptionLabel, 0, 1);

            var dateColonLabel = new Label ();
            dateColonLabel.Text = ":";
            dateColonLabel.Style = FindStyle ("styleForTitleLabel");
            detailGrid.Children.Add (dateColonLabel, 1, 1);

            var dateValueLabel = new Label ();
            dateValueLabel.SetBinding (Label.TextProperty, new Binding ("Date", stringFormat: "{0:dd-MMM-yy}"));
            dateValueLabel.Style = FindStyle ("styleForDescLabel");
            detailGrid.Children.Add (dateValueLabel, 2, 1);

            var descriptionCaptionLabel = new Label ();
            descriptionCaptionLabel.Text = "Description";
            descriptionCaptionLabel.Style = FindStyle ("styleForTitleLabel");
            detailGrid.Children.Add (descriptionCaptionLabel, 0, 2);

            var descriptionColonLabel = new Label ();
            descriptionColonLabel.Text = ":";
            descriptionColonLabel.Style = FindStyle ("styleForTitleLabel");
            detailGrid.Children.Add (descriptionColonLabel, 1, 2);

            var descriptionValueLabel = new Label ();
            descriptionValueLabel.SetBinding (Label.TextProperty, "Description");
            descriptionValueLabel.Style = FindStyle ("styleForDescLabel");
            detailGrid.Children.Add (descriptionValueLabel, 2, 2);
            stack.Children.Add (detailGrid);

            frame.Content = stack;
            cell.View = frame;
            return cell;
        }

        /// <summary>
        /// Page resources are checked first, then the application's. A missing key, or a value that
        /// isn't a Style, gives null, and the label keeps its default look.
        /// </summary>
        private Style FindStyle (string key) {
            object value;
            if (Resources != null && Resources.TryGetValue (key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
                return value as Style;
            return null;
        }



        private sealed partial class ClassifierCellLoader {
			/// <summary>
			/// Elements whose Resources are searched in order for styles. The page passes itself
			/// here, so the styles added in InitializeComponent are found.
			/// </summary>
			internal object[] parentValues;
			internal frmViewClassifiers root;


            /// <summary>
            /// Builds one row: a white card holding a header grid (ID, Status), a one-unit black
            /// rule and a detail grid (Title, Date, Description). The bindings resolve against the
            /// Classifiers item the list assigns to the cell.
            /// </summary>
            internal object LoadDataTemplate() {
                ViewCell viewCell = new ViewCell();

                Frame frame = new Frame();
                frame.BackgroundColor = Color.White;
                frame.Margin = new Thickness(5, 5, 5, 5);
                frame.Padding = new Thickness(5);

                StackLayout stackLayout = new StackLayout();

                Grid headerGrid = new Grid();
                headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                headerGrid.Children.Add(CreateLabel("ID :", "styleForTitleLabel", 0, 0));
                headerGrid.Children.Add(CreateBoundLabel(new Binding("Code"), "styleForTitleLabel", 0, 1));
                headerGrid.Children.Add(CreateLabel("Status :", "styleForTitleLabel", 0, 2));
                Label statusLabel = CreateBoundLabel(new Binding("Status"), "styleForTitleLabel", 0, 3);
                // Status value is blue. It is set after the style is applied, so it takes
                // precedence over the style's grey.
                statusLabel.TextColor = Color.Blue;
                headerGrid.Children.Add(statusLabel);
                stackLayout.Children.Add(headerGrid);

                BoxView separator = new BoxView();
                separator.Color = Color.Black;
                separator.HeightRequest = 1.0;
                stackLayout.Children.Add(separator);

                Grid detailGrid = new Grid();
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                // The colon column is a fixed 3 units; the other two share the remaining width
                // 3:7.
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Absolute) });
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });

                detailGrid.Children.Add(CreateLabel("Title", "styleForTitleLabel", 0, 0));
                detailGrid.Children.Add(CreateLabel(":", "styleForTitleLabel", 0, 1));
                detailGrid.Children.Add(CreateBoundLabel(new Binding("Title"), "styleForDescLabel", 0, 2));

                detailGrid.Children.Add(CreateLabel("Date", "styleForTitleLabel", 1, 0));
                detailGrid.Children.Add(CreateLabel(":", "styleForTitleLabel", 1, 1));
                detailGrid.Children.Add(CreateBoundLabel(new Binding("Date", stringFormat: "{0:dd-MMM-yy}"), "styleForDescLabel", 1, 2));

                detailGrid.Children.Add(CreateLabel("Description", "styleForTitleLabel", 2, 0));
                detailGrid.Children.Add(CreateLabel(":", "styleForTitleLabel", 2, 1));
                detailGrid.Children.Add(CreateBoundLabel(new Binding("Description"), "styleForDescLabel", 2, 2));

                stackLayout.Children.Add(detailGrid);

                frame.Content = stackLayout;
                viewCell.View = frame;
                return viewCell;
            }

            /// <summary>
            /// Static-text label. The style is resolved once here, so later resource changes do not
            /// reach it.
            /// </summary>
            private Label CreateLabel(string text, string styleKey, int row, int column) {
                Label label = new Label();
                label.Text = text;
                label.Style = FindStyle(styleKey);
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                return label;
            }

            /// <summary>
            /// Same as CreateLabel but with the Text bound to an item property instead of fixed
            /// text.
            /// </summary>
            private Label CreateBoundLabel(BindingBase binding, string styleKey, int row, int column) {
                Label label = new Label();
                label.SetBinding(Label.TextProperty, binding);
                label.Style = FindStyle(styleKey);
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                return label;
            }

            /// <summary>
            /// The first parent holding the key ends the search, even if its value isn't a Style,
            /// in which case null is returned. The application resources are tried only when no
            /// parent holds the key.
            /// </summary>
            private Style FindStyle(string key) {
                object value;
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        VisualElement element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                            return value as Style;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as Style;
                return null;
            }
        }
    }
}
