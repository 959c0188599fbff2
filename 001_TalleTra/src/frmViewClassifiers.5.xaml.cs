namespace TalleTra {
    using Xamarin.Forms;
    
    
    public partial class frmViewClassifiers : TabbedPage {
        
        /// <summary>
        /// Builds one record card each time it is called. The object return type matches the
        /// Func&lt;object&gt; that a Xamarin.Forms DataTemplate takes. The bindings resolve against
        /// the cell's BindingContext.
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
            // Captions take 2 parts and values take 3 parts of 10. With column spacing ignored, a
            // 500-unit row gives 100, 150, 100 and 150.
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
            headerGrid.Children.Add (idCaptionLabel, 0, 0);

            var idValueLabel = new Label ();
            // If the record has no Code property, the label is left empty.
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
            // This explicit colour takes precedence over any TextColor set by the style.
            statusValueLabel.TextColor = global::Xamarin.Forms.Color.Blue;
            headerGrid.Children.Add (statusValueLabel, 3, 0);
            stack.Children.Add (headerGrid);

            var separator = new BoxView ();
            separator.Color = global::Xamarin.Forms.Color.Black;
            // The divider is one unit tall and stretches across the stack's width.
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
            // A fixed 3-unit column for the colon, while the star columns split the remaining
            // width 3:7. With column spacing ignored, a 303-unit row gives 90, 3 and 210.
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
            // Renders as a two-digit day, an abbreviated month name and a two-digit year, joined
            // by hyphens.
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
        /// Looks on this page first and then on the application, so a page-level key hides an
        /// application key of the same name.
        /// </summary>
        private Style FindStyle (string key) {
            object value;
            if (Resources != null && Resources.TryGetValue (key, out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
                return value as Style;
            // A null Style leaves the label with its default look rather than failing.
            return null;
        }
    }
}
