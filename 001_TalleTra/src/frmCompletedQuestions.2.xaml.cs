using TalleTra.Data;
using TalleTra.Rest;
using PCLStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmCompletedQuestions : ContentPage
    {
        /// <summary>
        /// Controls the page shows or changes per question. Each field is assigned exactly once, in
        /// InitializeComponent, so none is null after construction.
        /// </summary>
        private Grid GridStackProgress;
        private ActivityIndicator LoadingData;
        private Label labelQuestion;
        private StackLayout stackSingleAnswer;
        private Editor EditorAnswer;
        private ScrollView StackRadioButtons;
        /// <summary>
        /// Twelve fixed answer rows, A to L, so a choice question can show at most twelve options.
        /// </summary>
        private StackLayout stackAnswerA;
        private Image ImageAnswerA;
        private Label LabelAnswerA;
        private StackLayout stackAnswerB;
        private Image ImageAnswerB;
        private Label LabelAnswerB;
        private StackLayout stackAnswerC;
        private Image ImageAnswerC;
        private Label LabelAnswerC;
        private StackLayout stackAnswerD;
        private Image ImageAnswerD;
        private Label LabelAnswerD;
        private StackLayout stackAnswerE;
        private Image ImageAnswerE;
        private Label LabelAnswerE;
        private StackLayout stackAnswerF;
        private Image ImageAnswerF;
        private Label LabelAnswerF;
        private StackLayout stackAnswerG;
        private Image ImageAnswerG;
        private Label LabelAnswerG;
        private StackLayout stackAnswerH;
        private Image ImageAnswerH;
        private Label LabelAnswerH;
        private StackLayout stackAnswerI;
        private Image ImageAnswerI;
        private Label LabelAnswerI;
        private StackLayout stackAnswerJ;
        private Image ImageAnswerJ;
        private Label LabelAnswerJ;
        private StackLayout stackAnswerK;
        private Image ImageAnswerK;
        private Label LabelAnswerK;
        private StackLayout stackAnswerL;
        private Image ImageAnswerL;
        private Label LabelAnswerL;
        private StackLayout stackSlider;
        /// <summary>
        /// Ten cells for the 1–10 scale. StackSlider1 sits in grid column 0, and so on up to
        /// StackSlider10 in column 9.
        /// </summary>
        private StackLayout StackSlider1;
        private Label labelSlider1;
        private StackLayout StackSlider2;
        private Label labelSlider2;
        private StackLayout StackSlider3;
        private Label labelSlider3;
        private StackLayout StackSlider4;
        private Label labelSlider4;
        private StackLayout StackSlider5;
        private Label labelSlider5;
        private StackLayout StackSlider6;
        private Label labelSlider6;
        private StackLayout StackSlider7;
        private Label labelSlider7;
        private StackLayout StackSlider8;
        private Label labelSlider8;
        private StackLayout StackSlider9;
        private Label labelSlider9;
        private StackLayout StackSlider10;
        private Label labelSlider10;
        private Grid GridHappyOKNotHappy;
        private StackLayout stackHappy;
        private StackLayout stackInnerHappy;
        private Label LabelHappy;
        private StackLayout stackOK;
        private StackLayout stackInnerOk;
        private Label LabelOk;
        private StackLayout stackNotHappy;
        private StackLayout stackInnerNotHappy;
        private Label LabelNotHappy;
        private Grid gridNavQuestions;
        private Button btnPrevQuestion;
        private Button btnNextQuestion;

        public frmCompletedQuestions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole tree in code. The free-text, scale and mood panels start hidden, while
        /// the choice list has no IsVisible set and so starts visible. Prev starts disabled and
        /// Next enabled.
        /// </summary>
        private void InitializeComponent()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                Icon = "AppIcon.png",
                Order = ToolbarItemOrder.Primary,
                Priority = 1
            });

            var root = new StackLayout { Padding = new Thickness(10) };

            GridStackProgress = new Grid();
            var progressHolder = new StackLayout
            {
                Padding = new Thickness(2),
                Margin = new Thickness(0, 0, 0, 10)
            };
            progressHolder.Children.Add(GridStackProgress);
            root.Children.Add(progressHolder);

            LoadingData = new ActivityIndicator
            {
                Color = Color.FromHex("#F0B61A"),
                IsRunning = true,
                VerticalOptions = LayoutOptions.Center
            };
            root.Children.Add(LoadingData);

            labelQuestion = new Label
            {
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };
            root.Children.Add(labelQuestion);

            EditorAnswer = new Editor
            {
                HeightRequest = 100,
                IsEnabled = false
            };
            stackSingleAnswer = new StackLayout { IsVisible = false };
            stackSingleAnswer.Children.Add(EditorAnswer);
            root.Children.Add(stackSingleAnswer);

            var answers = new StackLayout();
            stackAnswerA = CreateAnswerRow(out ImageAnswerA, out LabelAnswerA);
            answers.Children.Add(stackAnswerA);
            stackAnswerB = CreateAnswerRow(out ImageAnswerB, out LabelAnswerB);
            answers.Children.Add(stackAnswerB);
            stackAnswerC = CreateAnswerRow(out ImageAnswerC, out LabelAnswerC);
            answers.Children.Add(stackAnswerC);
            stackAnswerD = CreateAnswerRow(out ImageAnswerD, out LabelAnswerD);
            answers.Children.Add(stackAnswerD);
            stackAnswerE = CreateAnswerRow(out ImageAnswerE, out LabelAnswerE);
            answers.Children.Add(stackAnswerE);
            stackAnswerF = CreateAnswerRow(out ImageAnswerF, out LabelAnswerF);
            answers.Children.Add(stackAnswerF);
            stackAnswerG = CreateAnswerRow(out ImageAnswerG, out LabelAnswerG);
            answers.Children.Add(stackAnswerG);
            stackAnswerH = CreateAnswerRow(out ImageAnswerH, out LabelAnswerH);
            answers.Children.Add(stackAnswerH);
            stackAnswerI = CreateAnswerRow(out ImageAnswerI, out LabelAnswerI);
            answers.Children.Add(stackAnswerI);
            stackAnswerJ = CreateAnswerRow(out ImageAnswerJ, out LabelAnswerJ);
            answers.Children.Add(stackAnswerJ);
            stackAnswerK = CreateAnswerRow(out ImageAnswerK, out LabelAnswerK);
            answers.Children.Add(stackAnswerK);
            stackAnswerL = CreateAnswerRow(out ImageAnswerL, out LabelAnswerL);
            answers.Children.Add(stackAnswerL);
            StackRadioButtons = new ScrollView { Content = answers };
            root.Children.Add(StackRadioButtons);

            var sliderGrid = new Grid();
            sliderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            for (int column = 0; column < 10; column++)
            {
                sliderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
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
            root.Children.Add(stackSlider);

            GridHappyOKNotHappy = new Grid { IsVisible = false };
            GridHappyOKNotHappy.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            GridHappyOKNotHappy.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GridHappyOKNotHappy.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            GridHappyOKNotHappy.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            stackHappy = CreateMoodTile(GridHappyOKNotHappy, 0, "Smile_Happy.png", "HAPPY", out stackInnerHappy, out LabelHappy);
            stackOK = CreateMoodTile(GridHappyOKNotHappy, 1, "Smile_OK.png", "OK", out stackInnerOk, out LabelOk);
            stackNotHappy = CreateMoodTile(GridHappyOKNotHappy, 2, "Smile_NotHappy.png", "NOT HAPPY", out stackInnerNotHappy, out LabelNotHappy);
            root.Children.Add(GridHappyOKNotHappy);

            gridNavQuestions = new Grid
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#F0F0F0"),
                MinimumHeightRequest = 40
            };
            gridNavQuestions.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gridNavQuestions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gridNavQuestions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            btnPrevQuestion = new Button
            {
                Text = "Prev",
                BackgroundColor = Color.FromHex("#3498DB"),
                TextColor = Color.White,
                IsEnabled = false
            };
            btnPrevQuestion.Clicked += btnPrevQuestion_Clicked;
            gridNavQuestions.Children.Add(btnPrevQuestion, 0, 0);

            btnNextQuestion = new Button
            {
                Text = "Next",
                BackgroundColor = Color.FromHex("#3498DB"),
                TextColor = Color.White
            };
            btnNextQuestion.Clicked += btnNextQuestion_Clicked;
            gridNavQuestions.Children.Add(btnNextQuestion, 1, 0);

            root.Children.Add(gridNavQuestions);

            Content = root;
        }

        /// <summary>
        /// Builds one image-and-label row. The out parameters give the caller the controls that are
        /// filled per question, and the caller must add the returned row to a parent itself.
        /// </summary>
        private static StackLayout CreateAnswerRow(out Image image, out Label label)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };

            image = new Image
            {
                HeightRequest = 30,
                WidthRequest = 30
            };
            // The parent is a horizontal StackLayout, so order comes from the Add calls, image
            // first and label second.
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            row.Children.Add(image);

            label = new Label
            {
                TextColor = Color.Black,
                FontSize = 15,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 1);
            row.Children.Add(label);

            return row;
        }

        /// <summary>
        /// Adds a cell to the given grid and returns it so the caller can restyle it.
        /// </summary>
        private static StackLayout CreateSliderCell(Grid grid, int column, out Label label)
        {
            var cell = new StackLayout { BackgroundColor = Color.White };
            // The caption is one-based. Column 0 shows "1" and column 9 shows "10".
            label = new Label
            {
                Text = (column + 1).ToString(),
                HorizontalOptions = LayoutOptions.Center
            };
            cell.Children.Add(label);
            // Places the cell at (column, row 0). The grid must already define that column.
            grid.Children.Add(cell, column, 0);
            return cell;
        }

        /// <summary>
        /// Builds one mood tile and places it at (column, row 0) of the grid. The caller gets the
        /// inner stack and the label through out parameters.
        /// </summary>
        private static StackLayout CreateMoodTile(Grid grid, int column, string imageFile, string caption, out StackLayout inner, out Label label)
        {
            var tile = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5)
            };

            // The white inner stack is kept separate from the padded tile, so it can be recoloured
            // apart from the tile.
            inner = new StackLayout { BackgroundColor = Color.White };
            inner.Children.Add(new Image
            {
                Source = ImageSource.FromFile(imageFile),
                HeightRequest = 45,
                WidthRequest = 45
            });

            label = new Label
            {
                Text = caption,
                TextColor = Color.Black,
                FontSize = 15,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap
            };
            inner.Children.Add(label);

            tile.Children.Add(inner);
            grid.Children.Add(tile, column, 0);
            return tile;
        }
    }
}
