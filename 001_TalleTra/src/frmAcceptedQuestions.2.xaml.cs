using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmAcceptedQuestions : ContentPage
    {
        public frmAcceptedQuestions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The whole page is built here in code, and the fields are assigned in the order the page
        /// shows them.
        /// </summary>
        private void InitializeComponent()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                Icon = "AppIcon.png",
                Order = ToolbarItemOrder.Primary,
                Priority = 1
            });

            var pageLayout = new StackLayout { Padding = new Thickness(10) };

            GridStackProgress = new Grid();
            var progressLayout = new StackLayout
            {
                Padding = new Thickness(2),
                Margin = new Thickness(0, 0, 0, 10)
            };
            progressLayout.Children.Add(GridStackProgress);
            pageLayout.Children.Add(progressLayout);

            LoadingData = new ActivityIndicator
            {
                Style = (Style)Application.Current.Resources["GlobalStyleForActivityIndicator"],
                VerticalOptions = LayoutOptions.Center
            };
            pageLayout.Children.Add(LoadingData);

            labelQuestion = new Label
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };
            pageLayout.Children.Add(labelQuestion);

            // Free text answer
            EditorAnswer = new Editor
            {
                HeightRequest = 100,
                BackgroundColor = Color.White
            };
            EditorAnswer.TextChanged += EditorAnswer_TextChanged;
            var editorFrame = new StackLayout
            {
                BackgroundColor = Color.Black,
                Padding = new Thickness(3, 3, 3, 3)
            };
            editorFrame.Children.Add(EditorAnswer);
            labelMaximumlatters = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
            stackSingleAnswer = new StackLayout { IsVisible = false };
            stackSingleAnswer.Children.Add(editorFrame);
            stackSingleAnswer.Children.Add(labelMaximumlatters);
            pageLayout.Children.Add(stackSingleAnswer);

            // Choice answers
            var answersLayout = new StackLayout();
            stackAnswerA = CreateAnswerRow(out ImageAnswerA, out LabelAnswerA);
            answersLayout.Children.Add(stackAnswerA);
            stackAnswerB = CreateAnswerRow(out ImageAnswerB, out LabelAnswerB);
            answersLayout.Children.Add(stackAnswerB);
            stackAnswerC = CreateAnswerRow(out ImageAnswerC, out LabelAnswerC);
            answersLayout.Children.Add(stackAnswerC);
            stackAnswerD = CreateAnswerRow(out ImageAnswerD, out LabelAnswerD);
            answersLayout.Children.Add(stackAnswerD);
            stackAnswerE = CreateAnswerRow(out ImageAnswerE, out LabelAnswerE);
            answersLayout.Children.Add(stackAnswerE);
            stackAnswerF = CreateAnswerRow(out ImageAnswerF, out LabelAnswerF);
            answersLayout.Children.Add(stackAnswerF);
            stackAnswerG = CreateAnswerRow(out ImageAnswerG, out LabelAnswerG);
            answersLayout.Children.Add(stackAnswerG);
            stackAnswerH = CreateAnswerRow(out ImageAnswerH, out LabelAnswerH);
            answersLayout.Children.Add(stackAnswerH);
            stackAnswerI = CreateAnswerRow(out ImageAnswerI, out LabelAnswerI);
            answersLayout.Children.Add(stackAnswerI);
            stackAnswerJ = CreateAnswerRow(out ImageAnswerJ, out LabelAnswerJ);
            answersLayout.Children.Add(stackAnswerJ);
            stackAnswerK = CreateAnswerRow(out ImageAnswerK, out LabelAnswerK);
            answersLayout.Children.Add(stackAnswerK);
            stackAnswerL = CreateAnswerRow(out ImageAnswerL, out LabelAnswerL);
            answersLayout.Children.Add(stackAnswerL);
            StackRadioButtons = new ScrollView { Content = answersLayout };
            pageLayout.Children.Add(StackRadioButtons);

            // Scale 1 to 10
            var sliderGrid = new Grid();
            sliderGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            for (int column = 0; column < 10; column++)
            {
                sliderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            StackSlider1 = CreateSliderCell(sliderGrid, 0, out labelSlider1);
            StackSlider2 = CreateSliderCell(sliderGrid, 1, out labelSlider2);
            StackSlider3 = CreateSliderCell(sliderGrid, 2, out labelSlider3);
            StackSlider4 = CreateSliderCell(sliderGrid, 3, out labelSlider4);
            StackSlider5 = CreateSliderCell(sliderGrid, 4, out labelSlider5);
            StackSlider6 = CreateSliderCell(sliderGrid, 5, out labelSlider6);
            StackSlider7 = CreateSliderCell(sliderGrid, 6, out labelSlider7);
            StackSlider8 = CreateSliderCell(sliderGrid, 7, out labelSlider8);
            StackSlider9 = CreateSliderCell(sliderGrid, 8, out labelSlider9);
            StackSlider10 = CreateSliderCell(sliderGrid, 9, out labelSlider10);
            stackSlider = new StackLayout { IsVisible = false };
            stackSlider.Children.Add(sliderGrid);
            pageLayout.Children.Add(stackSlider);

            // Mood answers
            GridHappyOKNotHappy = new Grid { IsVisible = false };
            GridHappyOKNotHappy.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            for (int column = 0; column < 3; column++)
            {
                GridHappyOKNotHappy.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            stackHappy = CreateMoodCell(GridHappyOKNotHappy, 0, "Smile_Happy.png", "HAPPY", out stackInnerHappy, out LabelHappy);
            stackOK = CreateMoodCell(GridHappyOKNotHappy, 1, "Smile_OK.png", "OK", out stackInnerOk, out LabelOk);
            stackNotHappy = CreateMoodCell(GridHappyOKNotHappy, 2, "Smile_NotHappy.png", "NOT HAPPY", out stackInnerNotHappy, out LabelNotHappy);
            pageLayout.Children.Add(GridHappyOKNotHappy);

            // Navigation
            gridNavQuestions = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#F0F0F0"),
                MinimumHeightRequest = 40
            };
            gridNavQuestions.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            for (int column = 0; column < 3; column++)
            {
                gridNavQuestions.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            btnPrevQuestion = CreateNavButton(gridNavQuestions, "Prev", 0, btnPrevQuestion_Clicked);
            btnPrevQuestion.IsEnabled = false;
            btnNextQuestion = CreateNavButton(gridNavQuestions, "Next", 1, btnNextQuestion_Clicked);
            btnSciptQuestion = CreateNavButton(gridNavQuestions, "Skip", 2, btnSciptQuestion_Clicked);
            btnSciptQuestion.IsEnabled = false;
            pageLayout.Children.Add(gridNavQuestions);

            Content = pageLayout;
        }

        /// <summary>
        /// The image is created with no source and is fixed at 30 by 30. The label wraps, so long
        /// option text makes the row taller instead of being clipped.
        /// </summary>
        private static StackLayout CreateAnswerRow(out Image image, out Label label)
        {
            image = new Image
            {
                HeightRequest = 30,
                WidthRequest = 30
            };
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);

            label = new Label
            {
                TextColor = Color.Black,
                FontSize = 15,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 1);

            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(image);
            row.Children.Add(label);
            return row;
        }

        /// <summary>
        /// Builds one numbered cell of the 1–10 scale. The grid must already have a column at the
        /// given index; column 0 shows "1" and column 9 shows "10".
        /// </summary>
        private static StackLayout CreateSliderCell(Grid grid, int column, out Label label)
        {
            // Invariant culture keeps the digits the same whatever the device locale is.
            label = new Label
            {
                Text = (column + 1).ToString(CultureInfo.InvariantCulture),
                HorizontalOptions = LayoutOptions.Center
            };

            var cell = new StackLayout { BackgroundColor = Color.White };
            Grid.SetRow(cell, 0);
            Grid.SetColumn(cell, column);
            cell.Children.Add(label);
            grid.Children.Add(cell);
            return cell;
        }

        /// <summary>
        /// The outer stack gives the padding between mood cells. The white background sits on the
        /// inner stack, which is handed back separately from the outer cell.
        /// </summary>
        private static StackLayout CreateMoodCell(Grid grid, int column, string imageFile, string text, out StackLayout inner, out Label label)
        {
            var outer = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5)
            };
            Grid.SetRow(outer, 0);
            Grid.SetColumn(outer, column);

            inner = new StackLayout { BackgroundColor = Color.White };
            inner.Children.Add(new Image
            {
                Source = imageFile,
                HeightRequest = 45,
                WidthRequest = 45
            });

            label = new Label
            {
                Text = text,
                TextColor = Color.Black,
                FontSize = 15,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            inner.Children.Add(label);

            outer.Children.Add(inner);
            grid.Children.Add(outer);
            return outer;
        }

        /// <summary>
        /// Each call adds the handler once. Two calls with the same column put both buttons in the
        /// same grid cell.
        /// </summary>
        private static Button CreateNavButton(Grid grid, string text, int column, EventHandler clicked)
        {
            var button = new Button
            {
                Text = text,
                BackgroundColor = Color.FromHex("#3498DB"),
                TextColor = Color.White
            };
            button.Clicked += clicked;
            Grid.SetRow(button, 0);
            Grid.SetColumn(button, column);
            grid.Children.Add(button);
            return button;
        }
    }
}
