/*
 * Fetches survey records from PullService and counts those whose status matches the page's mode
 * into four age buckets: updated within 7 days, 7–15, 15–30 and 30–60 days before today. Each
 * count appears in a tappable circle. A tap highlights that circle and either lists the bucket's
 * surveys or shows a "no orders" label. The constructor must call InitializeComponent, which
 * builds every control in code, before DisplayData writes to those controls. The tap handlers read
 * the sorted array and status that DisplayData leaves in fields, and SurveyCellLoader builds each
 * list row.
 */
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmSurveyCompletedDetails : ContentPage
    {
        /// <summary>
        /// Controls built by InitializeComponent; each is assigned once there.
        /// </summary>
        private RelativeLayout LayoutSevendays, LayoutFifteendays, LayoutThirtydays, LayoutSixtydays;
        private Image ImageSevendays, ImageFifteendays, ImageThirtydays, ImageSixtydays;
        private Label LabelSevendayscount, LabelFifteendayscount, LabelThirtydayscount, LabelSixtydayscount;
        private Label LabelNoorders;
        /// <summary>
        /// Shown only when the tapped bucket has records; otherwise LabelNoorders takes its place.
        /// </summary>
        private ListView listviewAcceptedQuestions;


        /// <summary>
        /// Holds the fetched records sorted newest first after DisplayData runs. The tap handlers
        /// filter it again, so list rows come out in the same order. It stays null when the fetch
        /// returns null; the labels are then "0", so no handler reaches a query on it.
        /// </summary>
        SurveyDetails[] colSurveyDetails;
        PullService oPullService;
        ObservableCollection<SurveyDetails> ObsebSurveyDetails { get; set; }
        string sPageName = string.Empty;
        /// <summary>
        /// Status every count and list filter compares against. It stays string.Empty for any page
        /// name other than the two recognised ones.
        /// </summary>
        string sStatus = string.Empty;
        /// <summary>
        /// InitializeComponent must come first because DisplayData assigns label text and gesture
        /// recognizers on the controls it creates. DisplayData is async void and not awaited, so
        /// the constructor returns before any data arrives.
        /// </summary>
        public frmSurveyCompletedDetails(string PageName)
        {
            InitializeComponent();
            sPageName = PageName;
            // Exact, case-sensitive match on the name passed in.
            if (sPageName == "Completed")
            {
                sStatus = Common.StatusCompleted;
            }
            else if (sPageName == "Rejected")
            {
                sStatus = Common.StatusReject;
            }
            DisplayData();
        }
        
        /// <summary>
        /// Loads the records, fills the four count labels, then attaches one tap handler per
        /// circle. Because the handlers are attached after the await, taps made before the fetch
        /// finishes do nothing. Being async void, any exception from getServiceDetails cannot be
        /// caught by the constructor.
        /// </summary>
        public async void DisplayData()
        {
            oPullService = new PullService();
            colSurveyDetails = await oPullService.getServiceDetails();
            if (colSurveyDetails != null)
            {
                if (colSurveyDetails.Count() > 0)
                {
                    // OrderByDescending keeps the newest updates first, and the later Where calls
                    // preserve that order.
                    colSurveyDetails = colSurveyDetails.OrderByDescending(date => date.SurveyUpdatedDate).ToArray();
                    // DateTime.Today is midnight, so the buckets are half-open ranges that do not
                    // overlap. A record updated 10 days ago at noon fails this check but passes
                    // the next one, which needs less than Today-7 and at least Today-15. Future
                    // dates land here because there is no upper bound. Records older than 60 days
                    // are counted nowhere.
                    LabelSevendayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-7)).Count().ToString();
                    LabelFifteendayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-7) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-15)).Count().ToString();
                    LabelThirtydayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-15) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-30)).Count().ToString();
                    LabelSixtydayscount.Text = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-30) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-60)).Count().ToString();
                }
                else
                {
                    // Zero text sends every tap handler down its "no orders" branch.
                    LabelSevendayscount.Text = "0";
                    LabelFifteendayscount.Text = "0";
                    LabelThirtydayscount.Text = "0";
                    LabelSixtydayscount.Text = "0";
                }
            }
            else
            {
                LabelSevendayscount.Text = "0";
                LabelFifteendayscount.Text = "0";
                LabelThirtydayscount.Text = "0";
                LabelSixtydayscount.Text = "0";
            }

            // Each of the four handlers follows one pattern: mark its own circle active, reset the
            // other three, then decide from the label's current text rather than recounting. When
            // the count is "0" it shows the message; otherwise it binds the matching filter to the
            // list.
            var sevendaytap = new TapGestureRecognizer();
            sevendaytap.Tapped += (s, e) =>
            {
                if (LabelSevendayscount.Text == "0")
                {
                    ImageSevendays.Source = "activecirclewhiteborder2.png";
                    ImageFifteendays.Source = "circlewhiteborder.png";
                    ImageThirtydays.Source = "circlewhiteborder.png";
                    ImageSixtydays.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    // ItemsSource receives a lazy query that uses the same conditions as the 7-day
                    // count. DateTime.Today is read when the list enumerates it, not when the
                    // count was made.
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-7));
                    ImageSevendays.Source = "activecirclewhiteborder2.png";
                    ImageFifteendays.Source = "circlewhiteborder.png";
                    ImageThirtydays.Source = "circlewhiteborder.png";
                    ImageSixtydays.Source = "circlewhiteborder.png";
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            // The recognizer sits on the RelativeLayout, so taps on either the image or the count
            // label trigger it.
            LayoutSevendays.GestureRecognizers.Add(sevendaytap);

            var fifteendaytap = new TapGestureRecognizer();
            fifteendaytap.Tapped += (s, e) =>
            {
                if (LabelFifteendayscount.Text == "0")
                {
                    ImageSevendays.Source = "circlewhiteborder.png";
                    ImageFifteendays.Source = "activecirclewhiteborder2.png";
                    ImageThirtydays.Source = "circlewhiteborder.png";
                    ImageSixtydays.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    ImageSevendays.Source = "circlewhiteborder.png";
                    ImageFifteendays.Source = "activecirclewhiteborder2.png";
                    ImageThirtydays.Source = "circlewhiteborder.png";
                    ImageSixtydays.Source = "circlewhiteborder.png";
                    // Same range as the 15-day count: before Today-7 and at or after Today-15.
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-7) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-15));
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            LayoutFifteendays.GestureRecognizers.Add(fifteendaytap);

            var thirtydaytap = new TapGestureRecognizer();
            thirtydaytap.Tapped += (s, e) =>
            {
                if (LabelThirtydayscount.Text == "0")
                {
                    ImageSevendays.Source = "circlewhiteborder.png";
                    ImageFifteendays.Source = "circlewhiteborder.png";
                    ImageThirtydays.Source = "activecirclewhiteborder2.png";
                    ImageSixtydays.Source = "circlewhiteborder.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    ImageSevendays.Source = "circlewhiteborder.png";
                    ImageFifteendays.Source = "circlewhiteborder.png";
                    ImageThirtydays.Source = "activecirclewhiteborder2.png";
                    ImageSixtydays.Source = "circlewhiteborder.png";
                    // Same range as the 30-day count: before Today-15 and at or after Today-30.
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-15) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-30));
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            LayoutThirtydays.GestureRecognizers.Add(thirtydaytap);

            var sixtydaytap = new TapGestureRecognizer();
            sixtydaytap.Tapped += (s, e) =>
            {
                if (LabelSixtydayscount.Text == "0")
                {
                    ImageSevendays.Source = "circlewhiteborder.png";
                    ImageFifteendays.Source = "circlewhiteborder.png";
                    ImageThirtydays.Source = "circlewhiteborder.png";
                    ImageSixtydays.Source = "activecirclewhiteborder2.png";
                    listviewAcceptedQuestions.IsVisible = false;
                    LabelNoorders.IsVisible = true;
                }
                else
                {
                    ImageSevendays.Source = "circlewhiteborder.png";
                    ImageFifteendays.Source = "circlewhiteborder.png";
                    ImageThirtydays.Source = "circlewhiteborder.png";
                    ImageSixtydays.Source = "activecirclewhiteborder2.png";
                    // Same range as the 60-day count: before Today-30 and at or after Today-60.
                    listviewAcceptedQuestions.ItemsSource = colSurveyDetails.Where(q => q.SurveyInventoriesStatus == sStatus && q.SurveyUpdatedDate < DateTime.Today.AddDays(-30) && q.SurveyUpdatedDate >= DateTime.Today.AddDays(-60));
                    LabelNoorders.IsVisible = false;
                    listviewAcceptedQuestions.IsVisible = true;
                }
            };
            LayoutSixtydays.GestureRecognizers.Add(sixtydaytap);
        }

        /// <summary>
        /// Navigation happens only on the "Completed" page; taps on the "Rejected" page do nothing.
        /// Clearing SelectedItem removes the row highlight so the same row can be tapped again.
        /// PushAsync is not awaited, and the new page takes the record's survey id, person id and
        /// name, with its title set to the name.
        /// </summary>
        private void listviewAcceptedQuestions_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (sPageName == "Completed")
            {
                var listdata = e.Item as SurveyDetails;
                listviewAcceptedQuestions.SelectedItem = null;
                Navigation.PushAsync(new frmCompletedQuestions("Completed", listdata.ServeyID, listdata.SPersonId, listdata.ServeyName) { Title = listdata.ServeyName });
            }
        }


        /// <summary>
        /// Builds the whole page in code. A 4-row, 2-column grid holds captions in rows 0 and 2 and
        /// circles in rows 1 and 3. Each circle is a RelativeLayout with an image and a bold count
        /// label positioned relative to that image. Below the grid come the hidden LabelNoorders
        /// and the ListView, which has HasUnevenRows set so the auto-height rows of each cell
        /// decide its height. The cell loader receives the template, the list, the page layout and
        /// the page itself.
        /// </summary>
        private void InitializeComponent() {
            ToolbarItems.Add(new ToolbarItem {
                Icon = "AppIcon.png",
                Order = ToolbarItemOrder.Primary,
                Priority = 1
            });

            var countsGrid = new Grid {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 240,
                WidthRequest = 350,
                Padding = new Thickness(10),
                Margin = new Thickness(10)
            };
            countsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            countsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100) });
            countsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            countsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100) });
            countsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            countsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            countsGrid.Children.Add(new Label {
                Text = "7 Days",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            }, 0, 0);
            countsGrid.Children.Add(new Label {
                Text = "15 Days",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            }, 1, 0);
            countsGrid.Children.Add(new Label {
                Text = "30 Days",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            }, 0, 2);
            countsGrid.Children.Add(new Label {
                Text = "60 Days",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            }, 1, 2);

            // 7 days
            LayoutSevendays = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            ImageSevendays = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            LayoutSevendays.Children.Add(ImageSevendays,
                yConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.0001),
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width * 0.9 + 10),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.8 + 10));
            LabelSevendayscount = new Label {
                FontSize = 28,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White
            };
            LabelSevendayscount.SetBinding(Label.TextProperty, "Event.Name");
            LayoutSevendays.Children.Add(LabelSevendayscount,
                Constraint.RelativeToView(ImageSevendays, (parent, view) => view.X * 0.5 - 9),
                Constraint.RelativeToView(ImageSevendays, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(LayoutSevendays, 0, 1);

            // 15 days
            LayoutFifteendays = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            ImageFifteendays = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            LayoutFifteendays.Children.Add(ImageFifteendays,
                yConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.0001),
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width * 0.9 + 10),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.8 + 10));
            LabelFifteendayscount = new Label {
                FontSize = 28,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White
            };
            LabelFifteendayscount.SetBinding(Label.TextProperty, "Event.Name");
            LayoutFifteendays.Children.Add(LabelFifteendayscount,
                Constraint.RelativeToView(ImageFifteendays, (parent, view) => view.X * 0.5 - 10),
                Constraint.RelativeToView(ImageFifteendays, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(LayoutFifteendays, 1, 1);

            // 30 days
            LayoutThirtydays = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            ImageThirtydays = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            LayoutThirtydays.Children.Add(ImageThirtydays,
                yConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.0001),
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width * 0.9 + 10),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.8 + 10));
            LabelThirtydayscount = new Label {
                FontSize = 28,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White
            };
            LabelThirtydayscount.SetBinding(Label.TextProperty, "Event.Name");
            LayoutThirtydays.Children.Add(LabelThirtydayscount,
                Constraint.RelativeToView(ImageThirtydays, (parent, view) => view.X * 0.5 - 9),
                Constraint.RelativeToView(ImageThirtydays, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(LayoutThirtydays, 0, 3);

            // 60 days
            LayoutSixtydays = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            ImageSixtydays = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            LayoutSixtydays.Children.Add(ImageSixtydays,
                yConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.0001),
                widthConstraint: Constraint.RelativeToParent(parent => parent.Width * 0.9 + 10),
                heightConstraint: Constraint.RelativeToParent(parent => parent.Height * 0.8 + 10));
            LabelSixtydayscount = new Label {
                FontSize = 28,
                HorizontalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.NoWrap,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White
            };
            LabelSixtydayscount.SetBinding(Label.TextProperty, "Event.Name");
            LayoutSixtydays.Children.Add(LabelSixtydayscount,
                Constraint.RelativeToView(ImageSixtydays, (parent, view) => view.X * 0.5 - 9),
                Constraint.RelativeToView(ImageSixtydays, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(LayoutSixtydays, 1, 3);

            var countsLayout = new StackLayout();
            countsLayout.Children.Add(countsGrid);

            var pageLayout = new StackLayout();
            pageLayout.Children.Add(countsLayout);

            LabelNoorders = new Label {
                Text = "There is No Orders",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
            pageLayout.Children.Add(LabelNoorders);

            listviewAcceptedQuestions = new ListView {
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true
            };
            listviewAcceptedQuestions.ItemTapped += listviewAcceptedQuestions_ItemTapped;
            var cellLoader = new SurveyCellLoader();
            var cellTemplate = new DataTemplate(cellLoader.LoadDataTemplate);
            cellLoader.parentValues = new object[] { cellTemplate, listviewAcceptedQuestions, pageLayout, this };
            cellLoader.root = this;
            listviewAcceptedQuestions.ItemTemplate = cellTemplate;
            pageLayout.Children.Add(listviewAcceptedQuestions);

            Content = pageLayout;
        }


        private sealed partial class SurveyCellLoader
        {
            /// <summary>
            /// Set by InitializeComponent to the cell template, the list view, the page layout and
            /// the page, in that order.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Link back to the owning page.
            /// </summary>
            internal frmSurveyCompletedDetails root;

            /// <summary>
            /// DataTemplate calls this each time it needs a cell, so every row gets its own grid
            /// and labels. Each of the four rows pairs a bold caption, a ":" separator and a label
            /// bound to a property of the row's SurveyDetails item. The result is a ViewCell
            /// wrapping a StackLayout.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Grid grid = new Grid
                {
                    Margin = new Thickness(10d, 5d, 10d, 5d),
                    Padding = new Thickness(5d),
                    BackgroundColor = Color.Silver
                };
                // Auto heights let each row grow when a bound value wraps onto several lines.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Captions get 3 parts and values 7 parts of the width left after the fixed
                // separator column and spacing; with 200 units left, that is 60 for captions and
                // 140 for values.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
                // Fixed 3-unit column for the ":" separators.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7d, GridUnitType.Star) });

                Label lblSurveyNameCaption = new Label
                {
                    Text = "Survey Name",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                grid.Children.Add(lblSurveyNameCaption, 0, 0);
                Label lblSurveyNameSeparator = new Label
                {
                    Text = ":",
                    FontSize = 18d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                grid.Children.Add(lblSurveyNameSeparator, 1, 0);
                Label lblSurveyName = new Label
                {
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Bindings use property names as strings, so "ServeyName" must match the model's
                // spelling exactly. An unmatched path leaves the label empty and raises no
                // exception.
                lblSurveyName.SetBinding(Label.TextProperty, "ServeyName");
                grid.Children.Add(lblSurveyName, 2, 0);

                Label lblCategoryCaption = new Label
                {
                    Text = "Category",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                grid.Children.Add(lblCategoryCaption, 0, 1);
                Label lblCategorySeparator = new Label
                {
                    Text = ":",
                    FontSize = 18d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                grid.Children.Add(lblCategorySeparator, 1, 1);
                Label lblCategory = new Label
                {
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Bound to CategoryName on the row's item.
                lblCategory.SetBinding(Label.TextProperty, "CategoryName");
                grid.Children.Add(lblCategory, 2, 1);

                Label lblRequestedByCaption = new Label
                {
                    Text = "Req.By",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                grid.Children.Add(lblRequestedByCaption, 0, 2);
                Label lblRequestedBySeparator = new Label
                {
                    Text = ":",
                    FontSize = 18d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                grid.Children.Add(lblRequestedBySeparator, 1, 2);
                Label lblRequestedBy = new Label
                {
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Bound to RequestedBy on the row's item.
                lblRequestedBy.SetBinding(Label.TextProperty, "RequestedBy");
                grid.Children.Add(lblRequestedBy, 2, 2);

                Label lblDateCaption = new Label
                {
                    Text = "Date",
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 15d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                grid.Children.Add(lblDateCaption, 0, 3);
                Label lblDateSeparator = new Label
                {
                    Text = ":",
                    FontSize = 18d,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                grid.Children.Add(lblDateSeparator, 1, 3);
                Label lblDate = new Label
                {
                    TextColor = Color.White,
                    FontSize = 15d,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                // Formats the update date as a two-digit day, a month abbreviation from the
                // current culture and a four-digit year, separated by hyphens.
                lblDate.SetBinding(Label.TextProperty, new Binding("SurveyUpdatedDate", stringFormat: "{0:dd-MMM-yyyy}"));
                grid.Children.Add(lblDate, 2, 3);

                StackLayout stackLayout = new StackLayout();
                stackLayout.Children.Add(grid);
                // The ListView's ItemTemplate has to produce a Cell, so the layout is wrapped in a
                // ViewCell.
                ViewCell viewCell = new ViewCell();
                viewCell.View = stackLayout;
                return viewCell;
            }
        }
    }
}
