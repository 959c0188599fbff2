using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class frmViewClassifiers : TabbedPage
	{
		public frmViewClassifiers ()
		{
			InitializeComponent ();
		}

		private sealed class ClassifierCellTemplate
		{
			internal object LoadDataTemplate ()
			{
				var headerGrid = new Grid ();
				headerGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				// Star widths 2:3:2:3 split the row 20%, 30%, 20%, 30% between caption and value
				// pairs.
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
				// A value set directly on the label overrides the colour from its style.
				statusLabel.TextColor = Color.Blue;
				headerGrid.Children.Add (statusLabel);

				var separator = new BoxView {
					Color = Color.Black,
					HeightRequest = 1d
				};

				var detailGrid = new Grid ();
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
				detailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (3, GridUnitType.Star) });
				// Fixed three units for the colon; the two star columns share the remaining width
				// 3:7, i.e. 30% and 70%.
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
				// Renders as two-digit day, abbreviated month name from the current culture, and
				// two-digit year.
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

				// Each call builds a fresh cell with its own views, so no view is shared between
				// list rows.
				return new ViewCell { View = frame };
			}

			/// <summary>
			/// Row and column only take effect once the label is added to a Grid.
			/// </summary>
			private static Label CreateLabel (string styleKey, int row, int column)
			{
				var label = new Label ();
				// A dynamic resource is looked up by key at runtime and follows later changes to
				// that resource; if no resource matches the key, the label silently keeps the
				// default look.
				label.SetDynamicResource (VisualElement.StyleProperty, styleKey);
				Grid.SetRow (label, row);
				Grid.SetColumn (label, column);
				return label;
			}
		}
	}
}
