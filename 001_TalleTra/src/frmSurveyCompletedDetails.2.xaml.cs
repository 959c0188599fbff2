using Xamarin.Forms;

namespace TalleTra
{
    public partial class frmSurveyCompletedDetails : ContentPage
    {
        private sealed partial class cd
        {
            /// <summary>
            /// Builds a fresh cell with its own controls on every call, so each list item gets a
            /// separate set of labels. It returns the cell as object for use as a template factory.
            /// </summary>
            internal object LoadDataTemplate()
            {
                Grid grid = new Grid
                {
                    Margin = new Thickness(10d, 5d, 10d, 5d),
                    Padding = new Thickness(5d),
                    BackgroundColor = Color.Silver
                };
                // There is one Auto row per field, so the row indices 0–3 passed to Children.Add
                // must stay in step with these four rows.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The two star columns split whatever width is left after the fixed separator
                // column, in a 3:7 ratio. For example, a 303-unit inner width leaves 300, giving
                // 90 for captions and 210 for values.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d, GridUnitType.Star) });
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
                // Children.Add takes the column before the row, so this places the caption at
                // column 0, row 0.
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
                // The path is matched by name against the bound item's property, spelled exactly
                // as written here. A name that doesn't match leaves the value blank without
                // raising an error.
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
                // The value shows as a two-digit day, the month's abbreviated name from the
                // current culture, and a four-digit year, joined by hyphens.
                lblDate.SetBinding(Label.TextProperty, new Binding("SurveyUpdatedDate", stringFormat: "{0:dd-MMM-yyyy}"));
                grid.Children.Add(lblDate, 2, 3);

                StackLayout stackLayout = new StackLayout();
                stackLayout.Children.Add(grid);
                // List rows must be a Cell, and ViewCell is what lets an arbitrary layout serve as
                // a row.
                ViewCell viewCell = new ViewCell();
                viewCell.View = stackLayout;
                return viewCell;
            }
        }
    }
}
