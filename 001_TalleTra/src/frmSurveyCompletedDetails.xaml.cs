using TalleTra.Helper;
using TalleTra.Helpers;
using TalleTra.Model;
using Newtonsoft.Json;
using PCLStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra {
    public partial class frmSurveyCompletedDetails : ContentPage {
        /// <summary>
        /// Builds the page in code: four count circles in a 2x2 grid, hidden no-orders label,
        /// tappable list.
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
            Layout3days = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            threeday = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            Layout3days.Children.Add(threeday,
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
            Layout3days.Children.Add(LabelSevendayscount,
                Constraint.RelativeToView(threeday, (parent, view) => view.X * 0.5 - 9),
                Constraint.RelativeToView(threeday, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(Layout3days, 0, 1);

            // 15 days
            Layout7days = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            img2 = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            Layout7days.Children.Add(img2,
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
            Layout7days.Children.Add(LabelFifteendayscount,
                Constraint.RelativeToView(img2, (parent, view) => view.X * 0.5 - 10),
                Constraint.RelativeToView(img2, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(Layout7days, 1, 1);

            // 30 days
            Layout14days = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            img3 = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            Layout14days.Children.Add(img3,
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
            Layout14days.Children.Add(LabelThirtydayscount,
                Constraint.RelativeToView(img3, (parent, view) => view.X * 0.5 - 9),
                Constraint.RelativeToView(img3, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(Layout14days, 0, 3);

            // 60 days
            Layout30days = new RelativeLayout {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            Img4 = new Image {
                Source = "circlewhiteborder.png",
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            };
            Layout30days.Children.Add(Img4,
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
            Layout30days.Children.Add(LabelSixtydayscount,
                Constraint.RelativeToView(Img4, (parent, view) => view.X * 0.5 - 9),
                Constraint.RelativeToView(Img4, (parent, view) => view.Y * 0.6 + 25),
                Constraint.RelativeToParent(parent => parent.Width * 0.9),
                Constraint.RelativeToParent(parent => parent.Height * 0.9));
            countsGrid.Children.Add(Layout30days, 1, 3);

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
            var cellLoader = new cd();
            var cellTemplate = new DataTemplate(cellLoader.LoadDataTemplate);
            cellLoader.parentValues = new object[] { cellTemplate, listviewAcceptedQuestions, pageLayout, this };
            cellLoader.root = this;
            listviewAcceptedQuestions.ItemTemplate = cellTemplate;
            pageLayout.Children.Add(listviewAcceptedQuestions);

            Content = pageLayout;
        }
    }
}
