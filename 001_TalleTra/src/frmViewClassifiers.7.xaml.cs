namespace TalleTra {
    using Xamarin.Forms;

    public partial class frmViewClassifiers : TabbedPage {

        private sealed partial class cv {

            /// <summary>
            /// Builds a fresh cell for each record. The labels bind to Code, Status, Title, Date
            /// and Description on the cell's binding context.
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
                // The 2:3:2:3 star split gives each caption 20% of the header width and each value
                // 30%.
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                headerGrid.Children.Add(CreateLabel("ID :", "styleForTitleLabel", 0, 0));
                headerGrid.Children.Add(CreateBoundLabel(new Binding("Code"), "styleForTitleLabel", 0, 1));
                headerGrid.Children.Add(CreateLabel("Status :", "styleForTitleLabel", 0, 2));
                Label statusLabel = CreateBoundLabel(new Binding("Status"), "styleForTitleLabel", 0, 3);
                // The explicit TextColor takes precedence over any text color the shared style
                // sets.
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
                // The middle column is a fixed 3 units wide for the colon. The rest of the width
                // is split 3:7 between caption and value.
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Absolute) });
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });

                detailGrid.Children.Add(CreateLabel("Title", "styleForTitleLabel", 0, 0));
                detailGrid.Children.Add(CreateLabel(":", "styleForTitleLabel", 0, 1));
                detailGrid.Children.Add(CreateBoundLabel(new Binding("Title"), "styleForDescLabel", 0, 2));

                detailGrid.Children.Add(CreateLabel("Date", "styleForTitleLabel", 1, 0));
                detailGrid.Children.Add(CreateLabel(":", "styleForTitleLabel", 1, 1));
                // The date shows as a two-digit day, an abbreviated month name and a two-digit
                // year. The month name follows the current culture.
                detailGrid.Children.Add(CreateBoundLabel(new Binding("Date", stringFormat: "{0:dd-MMM-yy}"), "styleForDescLabel", 1, 2));

                detailGrid.Children.Add(CreateLabel("Description", "styleForTitleLabel", 2, 0));
                detailGrid.Children.Add(CreateLabel(":", "styleForTitleLabel", 2, 1));
                detailGrid.Children.Add(CreateBoundLabel(new Binding("Description"), "styleForDescLabel", 2, 2));

                stackLayout.Children.Add(detailGrid);

                frame.Content = stackLayout;
                viewCell.View = frame;
                return viewCell;
            }

            private Label CreateLabel(string text, string styleKey, int row, int column) {
                Label label = new Label();
                label.Text = text;
                label.Style = FindStyle(styleKey);
                // The row and column are attached properties, so the grid reads them when the
                // label is added to its children.
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                return label;
            }

            private Label CreateBoundLabel(BindingBase binding, string styleKey, int row, int column) {
                Label label = new Label();
                label.SetBinding(Label.TextProperty, binding);
                label.Style = FindStyle(styleKey);
                Grid.SetRow(label, row);
                Grid.SetColumn(label, column);
                return label;
            }

            private Style FindStyle(string key) {
                object value;
                // The parent elements are searched in order and the first match wins. The
                // application resources are only a fallback.
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        VisualElement element = parent as VisualElement;
                        if (element != null && element.Resources != null && element.Resources.TryGetValue(key, out value))
                            return value as Style;
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value as Style;
                // Returns null when no resource has this key or when the value is not a Style. The
                // label then keeps its default look.
                return null;
            }
        }
    }
}
