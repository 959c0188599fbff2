/*
 * Shows a survey's questions one at a time, each with the answers already saved for it, and lets
 * the user step back and forth through them without changing anything. The constructor builds the
 * controls in code, stores the survey, person, page name and title, then starts DisplayData.
 * DisplayData fills the shared ObsebSurveyQuestions collection and the inventory record through
 * frmAcceptedQuestions.LoadQuestions. FillQuestions then redraws every part of the page from the
 * question at iQuestionPosition, and the Prev and Next buttons only move that index and call it
 * again. MoreOptions sends an accept or reject status for the loaded inventory through
 * PushService, so it needs DisplayData to have set oSurveyInventaryIdGet first.
 */
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmCompletedQuestions : ContentPage
    {
        /// <summary>
        /// InitializeComponent builds these controls and keeps them as fields so FillQuestions and
        /// SliderPosition can show, hide and recolor them after the page exists. The twelve answer
        /// rows A to L line up by index with a question's option and value arrays, and the ten
        /// range cells stand for the values 1 to 10.
        /// </summary>
        private Grid GridStackProgress;
        private ActivityIndicator LoadingData;
        private Label labelQuestion;
        private StackLayout stackSingleAnswer;
        private Editor EditorAnswer;
        private ScrollView StackRadioButtons;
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


        /// <summary>
        /// Builds the whole page in code, top to bottom: the progress bar grid, a running spinner,
        /// the question label, a disabled editor for text answers, the scrollable answer rows, the
        /// ten-cell range row, the three mood tiles and the Prev/Next bar. The text, range and mood
        /// sections start hidden and Prev starts disabled, so the first FillQuestions call decides
        /// what is shown. The range cells and mood tiles are placed in equal star columns, ten and
        /// three of them, so each takes the same width.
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
                Color = Color.FromHex(Common.gApplicationColorCode),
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
        /// Builds one answer row, a 30 by 30 image followed by a word-wrapping label, and hands
        /// both back through out parameters so the caller can store them in the field for that
        /// letter. The caller adds the row to the scrollable answer list.
        /// </summary>
        private static StackLayout CreateAnswerRow(out Image image, out Label label)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };

            image = new Image
            {
                HeightRequest = 30,
                WidthRequest = 30
            };
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            // The image is added before the label, so in this horizontal stack the radio mark sits
            // to the left of the option text.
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
        /// Adds one cell of the range row to the given grid at row 0 and the given column, labelled
        /// with the column number plus one, so column 0 shows "1" and column 9 shows "10". The
        /// white background and default text color are the unselected look that SliderPosition sets
        /// back on cells above the saved value.
        /// </summary>
        private static StackLayout CreateSliderCell(Grid grid, int column, out Label label)
        {
            var cell = new StackLayout { BackgroundColor = Color.White };
            label = new Label
            {
                Text = (column + 1).ToString(),
                HorizontalOptions = LayoutOptions.Center
            };
            cell.Children.Add(label);
            grid.Children.Add(cell, column, 0);
            return cell;
        }

        /// <summary>
        /// Builds one mood tile, an outer padded stack holding a white inner stack with a 45 by 45
        /// image and a centered caption, and places it in row 0 of the grid at the given column.
        /// The inner stack is returned so FillQuestions can shade it to mark the saved choice.
        /// </summary>
        private static StackLayout CreateMoodTile(Grid grid, int column, string imageFile, string caption, out StackLayout inner, out Label label)
        {
            var tile = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(5)
            };

            inner = new StackLayout { BackgroundColor = Color.White };
            inner.Children.Add(new Image
            {
                Source = ImageSource.FromFile(imageFile),
                HeightRequest = 45,
                WidthRequest = 45
            });

            // The caption set here is also what FillQuestions compares against a question's first
            // three options to decide whether it is a mood question, so changing "HAPPY", "OK" or
            // "NOT HAPPY" changes which questions get tiles.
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


        /// <summary>
        /// Survey id from the constructor; it is passed to LoadQuestions, sent back in MoreOptions
        /// and given to the page opened after accepting.
        /// </summary>
        int iSurveyId;
        /// <summary>
        /// Person id from the constructor, used the same three ways as the survey id.
        /// </summary>
        int iPersonId;
        string sPageName = string.Empty;
        /// <summary>
        /// Title from the constructor, given to the frmAcceptedQuestions page pushed after a
        /// successful accept.
        /// </summary>
        string sTitle = string.Empty;
        PushService oPushServices = new PushService();
        /// <summary>
        /// Inventory record returned by LoadQuestions; it stays null until DisplayData succeeds,
        /// and MoreOptions reads its id and creation fields without checking.
        /// </summary>
        SurveyInventaryIdGet oSurveyInventaryIdGet;
        /// <summary>
        /// Filled in place by LoadQuestions, which receives this collection, and then read by index
        /// in FillQuestions.
        /// </summary>
        ObservableCollection<SurveyQuestions> ObsebSurveyQuestions = new ObservableCollection<SurveyQuestions>();
        /// <summary>
        /// Index of the question on screen, starting at 0; FillQuestions enables Prev and Next only
        /// while a step keeps it inside the collection.
        /// </summary>
        int iQuestionPosition;

        public frmCompletedQuestions(string pageName, int surveyId, int personId, string title)
        {
            // The controls must exist before DisplayData runs, since it hides the spinner and
            // FillQuestions writes to the labels and rows.
            InitializeComponent();
            sPageName = pageName;
            iSurveyId = surveyId;
            iPersonId = personId;
            sTitle = title;
            // DisplayData is async void, so the constructor returns before loading finishes and
            // the page first appears with only the spinner running.
            DisplayData();
        }

        /// <summary>
        /// Loads the questions, the invitation and its saved answers, and shows the first question.
        /// </summary>
        public async void DisplayData()
        {
            // LoadQuestions adds the questions, with their saved answers, to ObsebSurveyQuestions
            // and returns the inventory record for this survey and person.
            oSurveyInventaryIdGet = await frmAcceptedQuestions.LoadQuestions(iSurveyId, iPersonId, ObsebSurveyQuestions);
            // A null record is treated as a failed load: the alert is shown and the method returns
            // before the spinner is stopped, so it keeps running on the page.
            if (oSurveyInventaryIdGet == null)
            {
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
                return;
            }
            LoadingData.IsRunning = false;
            LoadingData.IsVisible = false;
            // FillQuestions reads the item at iQuestionPosition, which is 0 here, so it runs only
            // when at least one question was loaded; otherwise the page stays empty apart from the
            // navigation bar.
            if (ObsebSurveyQuestions.Count > 0)
            {
                FillQuestions();
            }
        }

        /// <summary>
        /// Shows the question at iQuestionPosition with its saved answer; nothing can be changed.
        /// </summary>
        public void FillQuestions()
        {
            // The index must be within the collection; the Prev and Next enabled states set at the
            // end of this method keep it so.
            SurveyQuestions oItem = ObsebSurveyQuestions[iQuestionPosition];
            // The loop below reads twelve entries from each of these arrays, one per answer row A
            // to L, so index 0 is row A and index 11 is row L.
            string[] colOptions = oItem.GetOptions();
            string[] colValues = oItem.GetValues();
            // These three arrays pair each row with its image and label by index, so colRows[i],
            // colImages[i] and colLabels[i] all belong to the same option.
            StackLayout[] colRows = { stackAnswerA, stackAnswerB, stackAnswerC, stackAnswerD, stackAnswerE, stackAnswerF, stackAnswerG, stackAnswerH, stackAnswerI, stackAnswerJ, stackAnswerK, stackAnswerL };
            Image[] colImages = { ImageAnswerA, ImageAnswerB, ImageAnswerC, ImageAnswerD, ImageAnswerE, ImageAnswerF, ImageAnswerG, ImageAnswerH, ImageAnswerI, ImageAnswerJ, ImageAnswerK, ImageAnswerL };
            Label[] colLabels = { LabelAnswerA, LabelAnswerB, LabelAnswerC, LabelAnswerD, LabelAnswerE, LabelAnswerF, LabelAnswerG, LabelAnswerH, LabelAnswerI, LabelAnswerJ, LabelAnswerK, LabelAnswerL };
            // Numbers the question from 1, so position 0 shows "1. " followed by the question
            // text.
            labelQuestion.Text = (iQuestionPosition + 1) + ". " + oItem.Question;
            for (int i = 0; i < colRows.Length; i++)
            {
                // An empty option hides its row, so a question with four options shows rows A to D
                // and hides E to L.
                colRows[i].IsVisible = !string.IsNullOrEmpty(colOptions[i]);
                colLabels[i].Text = colOptions[i];
                // An option whose value is "Yes" is drawn as checked; for values "", "Yes", "" …
                // only row B shows the checked radio image.
                colImages[i].Source = colValues[i] == "Yes" ? "radio_checked.png" : "radio_unchecked.png";
            }
            bool bSingle = oItem.AnswerType == Common.SingleOptionName;
            // A single-option question counts as a mood question only when options A, B and C
            // equal the tile captions in that order and option D is empty; for example "HAPPY",
            // "OK", "NOT HAPPY", "" gives tiles, while the same three plus a fourth option gives
            // the radio list.
            bool bMoods = bSingle && colOptions[0] == LabelHappy.Text && colOptions[1] == LabelOk.Text && colOptions[2] == LabelNotHappy.Text && string.IsNullOrEmpty(colOptions[3]);
            // The radio list shows only for single-option questions that are not mood questions,
            // so text and range questions hide it.
            StackRadioButtons.IsVisible = bSingle && !bMoods;
            GridHappyOKNotHappy.IsVisible = bMoods;
            // The tiles are shaded from the first three values on every call, even when the mood
            // grid is hidden, so a "Yes" in value A, B or C greys the matching tile.
            stackInnerHappy.BackgroundColor = colValues[0] == "Yes" ? Color.FromHex("#b4b4b4") : Color.White;
            stackInnerOk.BackgroundColor = colValues[1] == "Yes" ? Color.FromHex("#b4b4b4") : Color.White;
            stackInnerNotHappy.BackgroundColor = colValues[2] == "Yes" ? Color.FromHex("#b4b4b4") : Color.White;

            // Text questions show the saved AnswerAValue in the disabled editor; any other type
            // clears the editor so text from an earlier question does not remain.
            stackSingleAnswer.IsVisible = oItem.AnswerType == Common.OpenTextName;
            EditorAnswer.Text = stackSingleAnswer.IsVisible ? oItem.AnswerAValue : "";

            stackSlider.IsVisible = oItem.AnswerType == Common.RangeOptionName;
            if (stackSlider.IsVisible)
            {
                // The saved range answer is AnswerAValue as a whole number; text that doesn't
                // parse gives 0, and SliderPosition acts only on 1 to 10.
                int.TryParse(oItem.AnswerAValue, out int iRange);
                SliderPosition(iRange);
            }

            // The progress bar is rebuilt from scratch on each call; without clearing, every step
            // would add another full set of columns and boxes.
            GridStackProgress.Children.Clear();
            GridStackProgress.ColumnDefinitions.Clear();
            // One equal star column per question, with the current one in the application color
            // and the rest silver; with five questions at position 2, the third of five segments
            // is colored.
            for (int i = 0; i < ObsebSurveyQuestions.Count; i++)
            {
                GridStackProgress.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                GridStackProgress.Children.Add(new BoxView { HeightRequest = 8, Color = i == iQuestionPosition ? Color.FromHex(Common.gApplicationColorCode) : Color.Silver }, i, 0);
            }

            // With five questions, position 0 disables Prev and position 4 disables Next; with one
            // question both stay disabled.
            btnPrevQuestion.IsEnabled = iQuestionPosition > 0;
            btnNextQuestion.IsEnabled = iQuestionPosition < ObsebSurveyQuestions.Count - 1;
        }

        /// <summary>
        /// Steps back one question; the button is disabled at position 0, so the index does not go
        /// below 0.
        /// </summary>
        private void btnPrevQuestion_Clicked(object sender, EventArgs e)
        {
            iQuestionPosition--;
            FillQuestions();
        }

        /// <summary>
        /// Steps forward one question; the button is disabled on the last question, so the index
        /// stays below the question count.
        /// </summary>
        private void btnNextQuestion_Clicked(object sender, EventArgs e)
        {
            iQuestionPosition++;
            FillQuestions();
        }


        /// <summary>
        /// Shades range cells 1 through iPosition grey with white numbers and leaves the cells
        /// above it white with black numbers, so 3 greys cells 1 to 3 and whitens 4 to 10. Each
        /// branch sets all ten cells, so the result does not depend on the previous question; a
        /// value outside 1 to 10 matches no branch and leaves the cells as they were.
        /// </summary>
        private void SliderPosition(int iPosition)
        {
            // Position 1 shades only the first cell.
            if (iPosition == 1)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.White;
                labelSlider2.TextColor = Color.Black;

                StackSlider3.BackgroundColor = Color.White;
                labelSlider3.TextColor = Color.Black;

                StackSlider4.BackgroundColor = Color.White;
                labelSlider4.TextColor = Color.Black;

                StackSlider5.BackgroundColor = Color.White;
                labelSlider5.TextColor = Color.Black;

                StackSlider6.BackgroundColor = Color.White;
                labelSlider6.TextColor = Color.Black;

                StackSlider7.BackgroundColor = Color.White;
                labelSlider7.TextColor = Color.Black;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 2)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.White;
                labelSlider3.TextColor = Color.Black;

                StackSlider4.BackgroundColor = Color.White;
                labelSlider4.TextColor = Color.Black;

                StackSlider5.BackgroundColor = Color.White;
                labelSlider5.TextColor = Color.Black;

                StackSlider6.BackgroundColor = Color.White;
                labelSlider6.TextColor = Color.Black;

                StackSlider7.BackgroundColor = Color.White;
                labelSlider7.TextColor = Color.Black;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 3)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.White;
                labelSlider4.TextColor = Color.Black;

                StackSlider5.BackgroundColor = Color.White;
                labelSlider5.TextColor = Color.Black;

                StackSlider6.BackgroundColor = Color.White;
                labelSlider6.TextColor = Color.Black;

                StackSlider7.BackgroundColor = Color.White;
                labelSlider7.TextColor = Color.Black;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            // Position 4 shades cells 1 to 4 and resets 5 to 10.
            if (iPosition == 4)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.White;
                labelSlider5.TextColor = Color.Black;

                StackSlider6.BackgroundColor = Color.White;
                labelSlider6.TextColor = Color.Black;

                StackSlider7.BackgroundColor = Color.White;
                labelSlider7.TextColor = Color.Black;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 5)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider5.TextColor = Color.White;

                StackSlider6.BackgroundColor = Color.White;
                labelSlider6.TextColor = Color.Black;

                StackSlider7.BackgroundColor = Color.White;
                labelSlider7.TextColor = Color.Black;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 6)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider5.TextColor = Color.White;

                StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider6.TextColor = Color.White;

                StackSlider7.BackgroundColor = Color.White;
                labelSlider7.TextColor = Color.Black;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 7)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider5.TextColor = Color.White;

                StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider6.TextColor = Color.White;

                StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider7.TextColor = Color.White;

                StackSlider8.BackgroundColor = Color.White;
                labelSlider8.TextColor = Color.Black;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 8)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider5.TextColor = Color.White;

                StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider6.TextColor = Color.White;

                StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider7.TextColor = Color.White;

                StackSlider8.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider8.TextColor = Color.White;

                StackSlider9.BackgroundColor = Color.White;
                labelSlider9.TextColor = Color.Black;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            if (iPosition == 9)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider5.TextColor = Color.White;

                StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider6.TextColor = Color.White;

                StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider7.TextColor = Color.White;

                StackSlider8.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider8.TextColor = Color.White;

                StackSlider9.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider9.TextColor = Color.White;

                StackSlider10.BackgroundColor = Color.White;
                labelSlider10.TextColor = Color.Black;
            }

            // Position 10 shades every cell and resets none.
            if (iPosition == 10)
            {
                StackSlider1.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider1.TextColor = Color.White;

                StackSlider2.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider2.TextColor = Color.White;

                StackSlider3.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider3.TextColor = Color.White;

                StackSlider4.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider4.TextColor = Color.White;

                StackSlider5.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider5.TextColor = Color.White;

                StackSlider6.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider6.TextColor = Color.White;

                StackSlider7.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider7.TextColor = Color.White;

                StackSlider8.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider8.TextColor = Color.White;

                StackSlider9.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider9.TextColor = Color.White;

                StackSlider10.BackgroundColor = Color.FromHex("#b4b4b4");
                labelSlider10.TextColor = Color.White;
            }
        }
        /// <summary>
        /// Offers Accept and Reject in an action sheet and sends the chosen status for this
        /// inventory; any other result, such as dismissing the sheet, matches no case and does
        /// nothing. It reads oSurveyInventaryIdGet, so it must run after DisplayData has loaded the
        /// record.
        /// </summary>
        public async void MoreOptions()
        {
            var action = await DisplayActionSheet("Choose Options", "", "", "Accept", "Reject");
            switch (action)
            {
                case "Accept":
                    // The answer list stays empty, so the request carries only the inventory
                    // status and no answers.
                    List<R_Surveyanswerinventories> oR_Surveyanswerinventories = new List<R_Surveyanswerinventories>();
                    R_Surveyinventories oR_Surveyinventories = new R_Surveyinventories();

                    // The id and the creation fields come from the record loaded by DisplayData,
                    // while the modification fields are set to the current user and time.
                    oR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
                    oR_Surveyinventories.ServeyID = iSurveyId;
                    oR_Surveyinventories.SPersonID = iPersonId;
                    oR_Surveyinventories.FilledStatus = "";
                    oR_Surveyinventories.SurveyInventoriesStatus = Common.StatusAccepted;
                    oR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
                    oR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
                    oR_Surveyinventories.ModifiedBy = Common.gUserId;
                    oR_Surveyinventories.ModifiedDate = DateTime.Now;
                    oR_Surveyinventories.MobileStatus = "U";

                    SendAnswers oSendAnswers = new SendAnswers();
                    oSendAnswers.R_SurveyInventories = oR_Surveyinventories;
                    oSendAnswers.R_SurveyAnswerInventories = oR_Surveyanswerinventories.ToArray();

                    // A null result from the push shows nothing and leaves the page open.
                    var oAPIStaus = await oPushServices.pushFillingQuestions(oSendAnswers);
                    if (oAPIStaus != null)
                    {
                        // Only the exact message "Success" counts as success; any other message is
                        // shown to the user as returned.
                        if (oAPIStaus.Message == "Success")
                        {
                            // This page is popped and a frmAcceptedQuestions page for the same
                            // survey and person is pushed with the stored title; neither
                            // navigation call is awaited.
                            Navigation.PopAsync();
                            Navigation.PushAsync(new frmAcceptedQuestions(iSurveyId, iPersonId) { Title = sTitle });
                        }
                        else
                        {
                            await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
                        }
                    }
                    break;
                // Reject builds the same request as Accept with the reject status and an empty
                // answer list.
                case "Reject":
                    List<R_Surveyanswerinventories> cR_Surveyanswerinventories = new List<R_Surveyanswerinventories>();
                    R_Surveyinventories cR_Surveyinventories = new R_Surveyinventories();

                    cR_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
                    cR_Surveyinventories.ServeyID = iSurveyId;
                    cR_Surveyinventories.SPersonID = iPersonId;
                    cR_Surveyinventories.FilledStatus = "";
                    cR_Surveyinventories.SurveyInventoriesStatus = Common.StatusReject;
                    cR_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
                    cR_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
                    cR_Surveyinventories.ModifiedBy = Common.gUserId;
                    cR_Surveyinventories.ModifiedDate = DateTime.Now;
                    cR_Surveyinventories.MobileStatus = "U";

                    SendAnswers cSendAnswers = new SendAnswers();
                    cSendAnswers.R_SurveyInventories = cR_Surveyinventories;
                    cSendAnswers.R_SurveyAnswerInventories = cR_Surveyanswerinventories.ToArray();

                    var cAPIStaus = await oPushServices.pushFillingQuestions(cSendAnswers);
                    if (cAPIStaus != null)
                    {
                        if (cAPIStaus.Message == "Success")
                        {
                            // The confirmation is awaited before the pop, so the page closes only
                            // after the user dismisses the alert.
                            await DisplayAlert(Common.gApplicationName, "Your request is successfully submitted", "OK");
                            Navigation.PopAsync();
                        }
                        else
                        {
                            // A message other than "Success" is shown and the page stays open.
                            await DisplayAlert(Common.gApplicationName, cAPIStaus.Message, "OK");
                        }
                    }
                    break;
            }
        }
    }
}
