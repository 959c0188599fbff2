/*
 * Runs one person's pass through a survey on a single page. It downloads the questions together
 * with any answers already saved for the person's invitation, shows them one at a time, and posts
 * the new answers back. DisplayData fills ObsebSurveyQuestions through LoadQuestions.
 * FillQuestions then repaints the page for the item at iQuestionPosition, picking a radio list, a
 * three-mood grid, a text editor or a scale of up to ten cells by its answer type. Tap handlers
 * write single choices straight into the item as Yes/No values, while Next copies text and scale
 * values in. On the last question Next calls SendDataToServer, which sends only the questions not
 * answered before; those earlier answers are shown with their inputs disabled.
 */
using Xamarin.Forms;
using System;
using System.Globalization;
using Xamarin.Forms.Xaml;
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmAcceptedQuestions : ContentPage
    {
        /// <summary>
        /// Controls built by InitializeComponent; each is assigned once there.
        /// </summary>
        private Grid GridStackProgress;
        /// <summary>
        /// Spins until DisplayData finishes loading. It is hidden only on success, so after a
        /// failed load it keeps running behind the alert.
        /// </summary>
        private ActivityIndicator LoadingData;
        /// <summary>
        /// Shows the current question prefixed with its 1-based number; FillQuestions sets it.
        /// </summary>
        private Label labelQuestion;
        /// <summary>
        /// Holds the editor and its length hint, and is visible only for open text questions.
        /// </summary>
        private StackLayout stackSingleAnswer;
        /// <summary>
        /// Free text entry. Next copies its Text into AnswerAValue, and EditorAnswer_TextChanged
        /// trims it to iMaxCharacters.
        /// </summary>
        private Editor EditorAnswer;
        /// <summary>
        /// Shows the iMaxCharacters limit as text under the editor.
        /// </summary>
        private Label labelMaximumlatters;
        /// <summary>
        /// Scrolling list of the twelve choice rows, shown for single option questions that are not
        /// the mood set.
        /// </summary>
        private ScrollView StackRadioButtons;
        /// <summary>
        /// Rows A to L, one per option slot. Index 0 to 11 in FillQuestions matches slot A to L in
        /// the item's values and in the tap handlers.
        /// </summary>
        private StackLayout stackAnswerA, stackAnswerB, stackAnswerC, stackAnswerD, stackAnswerE, stackAnswerF, stackAnswerG, stackAnswerH, stackAnswerI, stackAnswerJ, stackAnswerK, stackAnswerL;
        /// <summary>
        /// Radio images of the rows, switched between the checked and unchecked pictures according
        /// to the item's Yes values.
        /// </summary>
        private Image ImageAnswerA, ImageAnswerB, ImageAnswerC, ImageAnswerD, ImageAnswerE, ImageAnswerF, ImageAnswerG, ImageAnswerH, ImageAnswerI, ImageAnswerJ, ImageAnswerK, ImageAnswerL;
        /// <summary>
        /// Option texts of the rows; an empty text hides its row.
        /// </summary>
        private Label LabelAnswerA, LabelAnswerB, LabelAnswerC, LabelAnswerD, LabelAnswerE, LabelAnswerF, LabelAnswerG, LabelAnswerH, LabelAnswerI, LabelAnswerJ, LabelAnswerK, LabelAnswerL;
        /// <summary>
        /// Container of the ten-cell scale, visible only for range questions.
        /// </summary>
        private StackLayout stackSlider;
        /// <summary>
        /// Scale cells numbered 1 to 10. A tap stores that number in iSliderRange, and
        /// SliderVisible hides the cells above the question's limit.
        /// </summary>
        private StackLayout StackSlider1, StackSlider2, StackSlider3, StackSlider4, StackSlider5, StackSlider6, StackSlider7, StackSlider8, StackSlider9, StackSlider10;
        /// <summary>
        /// Number labels inside the scale cells. They turn white on the grey filled cells and black
        /// on the others.
        /// </summary>
        private Label labelSlider1, labelSlider2, labelSlider3, labelSlider4, labelSlider5, labelSlider6, labelSlider7, labelSlider8, labelSlider9, labelSlider10;
        /// <summary>
        /// Three-column mood panel, used instead of the radio list when a single option question's
        /// options are exactly the three mood caption texts.
        /// </summary>
        private Grid GridHappyOKNotHappy;
        /// <summary>
        /// Outer mood cells and their inner stacks. The inner stack takes both the tap and the grey
        /// highlight.
        /// </summary>
        private StackLayout stackHappy, stackInnerHappy, stackOK, stackInnerOk, stackNotHappy, stackInnerNotHappy;
        /// <summary>
        /// Mood captions. FillQuestions compares the first three options against their texts to
        /// decide whether to show the mood panel.
        /// </summary>
        private Label LabelHappy, LabelOk, LabelNotHappy;
        private Grid gridNavQuestions;
        /// <summary>
        /// Prev, Next and Skip. Next is relabelled Submit on the last question and then sends
        /// instead of advancing.
        /// </summary>
        private Button btnPrevQuestion, btnNextQuestion, btnSkipQuestion;

        /// <summary>
        /// Survey whose questions are loaded; its id also goes into the sent header.
        /// </summary>
        int iSurveyId;
        /// <summary>
        /// Person whose invitation is looked up; the sent header names this person.
        /// </summary>
        int iPersonId;
        /// <summary>
        /// Invitation returned by LoadQuestions. SendDataToServer reuses its id, creator and
        /// creation date.
        /// </summary>
        SurveyInventaryIdGet oSurveyInventaryIdGet;
        /// <summary>
        /// Questions in the order the service returned them, each carrying its option texts and its
        /// A to L values. Answers live here between screens and are read from here when sending.
        /// </summary>
        ObservableCollection<SurveyQuestions> ObsebSurveyQuestions = new ObservableCollection<SurveyQuestions>();
        /// <summary>
        /// Zero-based index into ObsebSurveyQuestions of the question on screen; it starts at 0.
        /// </summary>
        int iQuestionPosition;
        /// <summary>
        /// Scale value chosen for the shown range question: 1 to 10, or 0 when nothing is chosen.
        /// FillQuestions reloads it from the item on each repaint.
        /// </summary>
        int iSliderRange;
        /// <summary>
        /// Longest allowed open text answer, taken as the largest MaxCharacters among the open text
        /// options.
        /// </summary>
        int iMaxCharacters;
        /// <summary>
        /// False while the shown scale question was answered before, so taps do not repaint it.
        /// </summary>
        bool SliderClickableorNot;

        /// <summary>
        /// Takes the survey and person ids that the question and invitation lookups are keyed by.
        /// </summary>
        public frmAcceptedQuestions(int surveyId, int personId)
        {
            // Must run first, because the gesture setup below adds recognizers to rows and cells
            // that exist only after it.
            InitializeComponent();
            iSurveyId = surveyId;
            iPersonId = personId;
            // Choice rows and mood cells get their taps before any data arrives; the handlers read
            // ObsebSurveyQuestions only when tapped.
            RadioTapGatures();
            SliderTapGatures();
            // DisplayData is async void, so the constructor returns at once and the loading
            // indicator shows until the data arrives.
            DisplayData();
        }

        /// <summary>
        /// Loads the questions, the invitation and the answers saved for it; a question answered
        /// before is marked filled, shows its answer and is not sent again.
        /// </summary>
        public async void DisplayData()
        {
            // Fetched first; of these options only the largest MaxCharacters is kept.
            OpenTextOptions[] colOpenTextOptions = await new PullService().GetOpenTextOptions();
            // Fills ObsebSurveyQuestions in place and returns the invitation, or null if the
            // questions or the invitation could not be loaded.
            oSurveyInventaryIdGet = await LoadQuestions(iSurveyId, iPersonId, ObsebSurveyQuestions);
            // Either failure ends loading here with an alert. The indicator stays on and no
            // question is drawn.
            if (oSurveyInventaryIdGet == null || colOpenTextOptions == null)
            {
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
                return;
            }
            // DefaultIfEmpty makes an empty array give 0 instead of throwing. For options with
            // limits 150 and 300 the result is 300.
            iMaxCharacters = colOpenTextOptions.Select(o => o.MaxCharacters).DefaultIfEmpty().Max();
            LoadingData.IsRunning = false;
            LoadingData.IsVisible = false;
            // FillQuestions indexes the collection directly, so it is called only when at least
            // one question was loaded.
            if (ObsebSurveyQuestions.Count > 0)
            {
                FillQuestions();
            }
        }

        /// <summary>
        /// Fills colQuestions with the survey's questions, each with the answer saved for the
        /// person's invitation; gives the invitation, or null when a load fails.
        /// </summary>
        internal static async Task<SurveyInventaryIdGet> LoadQuestions(int iSurveyId, int iPersonId, ObservableCollection<SurveyQuestions> colQuestions)
        {
            // One service instance serves all three requests.
            PullService oPullService = new PullService();
            // The answer lookup needs the invitation id, so questions and invitation are fetched
            // first and answers only after both arrive.
            SurveyQuestions[] colSurveyQuestions = await oPullService.getServiceQuestions(iSurveyId);
            SurveyInventaryIdGet oInventary = await oPullService.getSuveyInventaryId(iSurveyId, iPersonId);
            // Returning null here adds nothing to colQuestions, so the caller sees an empty
            // collection together with the null result.
            if (colSurveyQuestions == null || oInventary == null)
            {
                return null;
            }
            // A null answer list is treated as empty, so every question then comes out unanswered
            // rather than failing.
            R_Surveyanswerinventories[] colAnswers = await oPullService.getSurveyAnswerByInvetoryID(oInventary.SurveyInvetoryID) ?? new R_Surveyanswerinventories[0];
            foreach (var oItem in colSurveyQuestions)
            {
                // Answers are matched by QuestionCode. If several saved answers share a code the
                // first one wins, and a question with no match gets null.
                R_Surveyanswerinventories oAnswer = colAnswers.FirstOrDefault(a => a.QuestionCode == oItem.QuestionCode);
                // The saved option, or null when none matched, is handed to SetAnswer.
                oItem.SetAnswer(oAnswer?.AnswerOption);
                // Only a non-empty saved option marks the question filled. Filled questions are
                // locked on screen and left out of the submission.
                oItem.AnswerFilledOrNot = !string.IsNullOrEmpty(oAnswer?.AnswerOption);
                // Items are added in service order, which is the order the page walks through.
                colQuestions.Add(oItem);
            }
            return oInventary;
        }

        /// <summary>
        /// Shows the question at iQuestionPosition in the panel of its answer type.
        /// </summary>
        public void FillQuestions()
        {
            // iQuestionPosition must be a valid index here; the Prev and Skip enabling at the end
            // of this method keeps it within range.
            SurveyQuestions oItem = ObsebSurveyQuestions[iQuestionPosition];
            // The loop below reads slots 0 to 11 of both arrays, so each must hold at least twelve
            // entries.
            string[] colOptions = oItem.GetOptions();
            string[] colValues = oItem.GetValues();
            // The row, image and label arrays line up by index with the option and value slots A
            // to L.
            StackLayout[] colRows = { stackAnswerA, stackAnswerB, stackAnswerC, stackAnswerD, stackAnswerE, stackAnswerF, stackAnswerG, stackAnswerH, stackAnswerI, stackAnswerJ, stackAnswerK, stackAnswerL };
            Image[] colImages = { ImageAnswerA, ImageAnswerB, ImageAnswerC, ImageAnswerD, ImageAnswerE, ImageAnswerF, ImageAnswerG, ImageAnswerH, ImageAnswerI, ImageAnswerJ, ImageAnswerK, ImageAnswerL };
            Label[] colLabels = { LabelAnswerA, LabelAnswerB, LabelAnswerC, LabelAnswerD, LabelAnswerE, LabelAnswerF, LabelAnswerG, LabelAnswerH, LabelAnswerI, LabelAnswerJ, LabelAnswerK, LabelAnswerL };
            // Numbering is 1-based, so position 0 shows as "1. " before the question text.
            labelQuestion.Text = (iQuestionPosition + 1) + ". " + oItem.Question;
            for (int i = 0; i < colRows.Length; i++)
            {
                // An empty or null option text hides its row, so a question with three options
                // shows only rows A to C.
                colRows[i].IsVisible = !string.IsNullOrEmpty(colOptions[i]);
                colLabels[i].Text = colOptions[i];
                // Only the exact string "Yes" checks a radio; any other value, null included,
                // shows unchecked.
                colImages[i].Source = colValues[i] == "Yes" ? "radio_checked.png" : "radio_unchecked.png";
            }
            // Mood detection needs an exact, case-sensitive match of the first three options to
            // the mood captions plus an empty fourth option. For example HAPPY, OK, NOT HAPPY,
            // empty gives the mood panel, while Yes, No gives the radio list.
            bool bSingle = oItem.AnswerType == Common.SingleOptionName;
            bool bMoods = bSingle && colOptions[0] == LabelHappy.Text && colOptions[1] == LabelOk.Text && colOptions[2] == LabelNotHappy.Text && string.IsNullOrEmpty(colOptions[3]);
            // A single option question shows exactly one of the two choice panels; other answer
            // types show neither.
            StackRadioButtons.IsVisible = bSingle && !bMoods;
            GridHappyOKNotHappy.IsVisible = bMoods;
            // Mood highlights are set from slots A to C on every call, whichever panel is visible.
            stackInnerHappy.BackgroundColor = colValues[0] == "Yes" ? Color.FromHex("#b4b4b4") : Color.White;
            stackInnerOk.BackgroundColor = colValues[1] == "Yes" ? Color.FromHex("#b4b4b4") : Color.White;
            stackInnerNotHappy.BackgroundColor = colValues[2] == "Yes" ? Color.FromHex("#b4b4b4") : Color.White;
            // A question answered before has both choice panels disabled.
            StackRadioButtons.IsEnabled = GridHappyOKNotHappy.IsEnabled = !oItem.AnswerFilledOrNot;

            // The editor is filled from AnswerAValue for open text questions and cleared
            // otherwise, so text from one question does not carry over to another.
            stackSingleAnswer.IsVisible = oItem.AnswerType == Common.OpenTextName;
            // Setting Text runs EditorAnswer_TextChanged, so a stored answer longer than
            // iMaxCharacters is shortened on screen.
            EditorAnswer.Text = stackSingleAnswer.IsVisible ? oItem.AnswerAValue : "";
            // The editor is locked for a question answered before, and Next also skips copying
            // text for such a question.
            EditorAnswer.IsEnabled = !oItem.AnswerFilledOrNot;
            // The hint is rewritten on every question from the single limit loaded in DisplayData.
            labelMaximumlatters.Text = "Maximum " + iMaxCharacters + " letters";

            // The scale panel shows for range questions only, and the whole block below runs only
            // then.
            stackSlider.IsVisible = oItem.AnswerType == Common.RangeOptionName;
            if (stackSlider.IsVisible)
            {
                // Hides the cells above RangeLimit; only limits from 5 to 10 change anything.
                SliderVisible(oItem.RangeLimit);
                // A missing or non-numeric stored value leaves iSliderRange at 0, meaning no
                // choice; a stored "7" gives 7.
                int.TryParse(oItem.AnswerAValue, out iSliderRange);
                // All cells are cleared first: SliderPosition with 0 paints nothing and would
                // otherwise leave the previous question's fill.
                foreach (StackLayout oCell in new[] { StackSlider1, StackSlider2, StackSlider3, StackSlider4, StackSlider5, StackSlider6, StackSlider7, StackSlider8, StackSlider9, StackSlider10 })
                {
                    oCell.BackgroundColor = Color.White;
                    ((Label)oCell.Children[0]).TextColor = Color.Black;
                }
                // Painting is unlocked for this one call so that a saved value shows even on a
                // locked question.
                SliderClickableorNot = true;
                SliderPosition(iSliderRange);
                // The lock then follows the filled flag: taps paint on an open question and are
                // ignored on one answered before.
                SliderClickableorNot = !oItem.AnswerFilledOrNot;
            }

            // The progress strip is rebuilt from scratch on every call.
            GridStackProgress.Children.Clear();
            GridStackProgress.ColumnDefinitions.Clear();
            for (int i = 0; i < ObsebSurveyQuestions.Count; i++)
            {
                // One equal-width column per question, so the strip always spans the page whatever
                // the question count.
                GridStackProgress.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Colour by state: the current question in the app colour, questions answered
                // before in green, all others silver. With four questions at position 1 and only
                // question 0 saved, the strip reads green, app colour, silver, silver.
                GridStackProgress.Children.Add(new BoxView { HeightRequest = 8, Color = i == iQuestionPosition ? Color.FromHex(Common.gApplicationColorCode) : ObsebSurveyQuestions[i].AnswerFilledOrNot ? Color.Green : Color.Silver }, i, 0);
            }

            // Prev is off on the first question so the index never goes below 0.
            btnPrevQuestion.IsEnabled = iQuestionPosition > 0;
            // Skip is off on the last question so it cannot move past the end.
            btnSkipQuestion.IsEnabled = iQuestionPosition < ObsebSurveyQuestions.Count - 1;
            // On the last question Next reads Submit, and its handler sends instead of advancing.
            btnNextQuestion.Text = btnSkipQuestion.IsEnabled ? "Next" : "Submit";
        }

        /// <summary>
        /// Keeps the shown text or scale answer in the item, then moves on; the last question sends.
        /// </summary>
        private void btnNextQuestion_Clicked(object sender, EventArgs e)
        {
            SurveyQuestions oItem = ObsebSurveyQuestions[iQuestionPosition];
            // Nothing is copied for a question answered before, so its stored value stays as
            // loaded from the server.
            if (oItem.AnswerFilledOrNot == false)
            {
                // Text and scale values live only in the controls until this point; single choices
                // were already written into the item by the tap handlers.
                if (oItem.AnswerType == Common.OpenTextName)
                {
                    oItem.AnswerAValue = EditorAnswer.Text;
                }
                // With no scale cell chosen iSliderRange is 0, and AnswerAValue keeps whatever it
                // held.
                if (oItem.AnswerType == Common.RangeOptionName && iSliderRange > 0)
                {
                    oItem.AnswerAValue = iSliderRange.ToString();
                }
            }
            // At the last index the position stays put and SendDataToServer takes over, returning
            // before FillQuestions would run.
            if (iQuestionPosition == ObsebSurveyQuestions.Count - 1)
            {
                SendDataToServer();
                return;
            }
            // The index stays in range because this branch is reached only below the last
            // position.
            iQuestionPosition++;
            FillQuestions();
        }

        /// <summary>
        /// Goes back one question. Unlike Next, it does not copy the editor text or scale value
        /// into the item, so both are redrawn from the item's stored values.
        /// </summary>
        private void btnPrevQuestion_Clicked(object sender, EventArgs e)
        {
            // The index stays at 0 or above because FillQuestions disables Prev on the first
            // question.
            iQuestionPosition--;
            FillQuestions();
        }

        /// <summary>
        /// Moves on and leaves the question unanswered.
        /// </summary>
        private void btnSkipQuestion_Clicked(object sender, EventArgs e)
        {
            // Skip moves on without copying the editor text or scale value into the item.
            SurveyQuestions oItem = ObsebSurveyQuestions[iQuestionPosition];
            // A question answered before keeps its saved answer.
            if (oItem.AnswerFilledOrNot == false)
            {
                // Passes null to SetAnswer, the same call LoadQuestions makes for a question with
                // no saved answer.
                oItem.SetAnswer(null);
            }
            // Skip is disabled on the last question, so this index stays within the collection.
            iQuestionPosition++;
            FillQuestions();
        }



        /// <summary>
        /// Builds the whole page in code, top to bottom: progress strip, loading indicator,
        /// question label, open text panel, twelve choice rows in a scroll view, the ten-cell
        /// scale, the three mood cells and the navigation bar. The text, scale and mood panels
        /// start hidden, and Prev and Skip start disabled. Every control field is assigned here
        /// once, and the gesture setup in the constructor depends on that.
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
            btnSkipQuestion = CreateNavButton(gridNavQuestions, "Skip", 2, btnSkipQuestion_Clicked);
            btnSkipQuestion.IsEnabled = false;
            pageLayout.Children.Add(gridNavQuestions);

            Content = pageLayout;
        }

        /// <summary>
        /// Makes one choice row, a 30 by 30 radio image with a word-wrapping label beside it. Both
        /// controls are handed back through the out parameters so the row fields can reach them.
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

            // In the horizontal stack, the order of adding puts the image before the label.
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            row.Children.Add(image);
            row.Children.Add(label);
            return row;
        }

        /// <summary>
        /// Makes one scale cell in the given grid column and labels it with column plus one, so
        /// column 0 shows 1 and column 9 shows 10.
        /// </summary>
        private static StackLayout CreateSliderCell(Grid grid, int column, out Label label)
        {
            // InvariantCulture keeps the digits plain whatever the device culture.
            label = new Label
            {
                Text = (column + 1).ToString(CultureInfo.InvariantCulture),
                HorizontalOptions = LayoutOptions.Center
            };

            // Cells start white, the same unselected look that FillQuestions and SliderPosition
            // restore.
            var cell = new StackLayout { BackgroundColor = Color.White };
            Grid.SetRow(cell, 0);
            Grid.SetColumn(cell, column);
            // The label must stay child 0, because FillQuestions resets its colour through
            // Children[0].
            cell.Children.Add(label);
            grid.Children.Add(cell);
            return cell;
        }

        /// <summary>
        /// Makes one mood cell: a padded outer stack in the given column holding an inner stack
        /// with a 45 by 45 picture and the caption.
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

            // The inner stack is the one returned through inner; it receives the grey highlight
            // and the tap recognizer.
            inner = new StackLayout { BackgroundColor = Color.White };
            inner.Children.Add(new Image
            {
                Source = imageFile,
                HeightRequest = 45,
                WidthRequest = 45
            });

            // Its Text is what FillQuestions matches against the question's options when deciding
            // on the mood panel.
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

            // The outer stack is what sits in the grid; only the inner one reacts to taps.
            outer.Children.Add(inner);
            grid.Children.Add(outer);
            return outer;
        }

        /// <summary>
        /// Makes a navigation button wired to its click handler and places it in the given column
        /// of the bar.
        /// </summary>
        private static Button CreateNavButton(Grid grid, string text, int column, EventHandler clicked)
        {
            var button = new Button
            {
                Text = text,
                BackgroundColor = Color.FromHex("#3498DB"),
                TextColor = Color.White
            };
            // The handler is attached here, so each button's click handler is set once at build
            // time.
            button.Clicked += clicked;
            Grid.SetRow(button, 0);
            Grid.SetColumn(button, column);
            grid.Children.Add(button);
            return button;
        }


        /// <summary>
        /// Attaches one tap recognizer to each of the twelve choice rows and each of the three mood
        /// cells. Each handler acts only on a single option question: it marks its own slot Yes and
        /// every other slot No on the current question. It then repaints through FillQuestions, and
        /// SendDataToServer later turns these Yes/No values into a letter.
        /// </summary>
        public void RadioTapGatures()
        {
            TapGestureRecognizer A = new TapGestureRecognizer();
            A.Tapped += (s, e) =>
            {
                // The counter walks the collection to reach the item at iQuestionPosition.
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        // Other answer types are left untouched, though the page is still
                        // repainted.
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            // Writing all twelve slots keeps one Yes per question, so choosing B
                            // after A leaves only B.
                            newitem.AnswerAValue = "Yes";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                // Repainting moves the checked image and the mood highlight to the new choice.
                FillQuestions();
            };
            // The recognizer sits on the whole row, so tapping either the image or the text
            // selects it.
            stackAnswerA.GestureRecognizers.Add(A);
        
            TapGestureRecognizer B = new TapGestureRecognizer();
            B.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "Yes";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerB.GestureRecognizers.Add(B);

            TapGestureRecognizer C = new TapGestureRecognizer();
            C.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "Yes";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerC.GestureRecognizers.Add(C);

            TapGestureRecognizer D = new TapGestureRecognizer();
            D.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "Yes";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerD.GestureRecognizers.Add(D);

            TapGestureRecognizer E = new TapGestureRecognizer();
            E.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "Yes";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerE.GestureRecognizers.Add(E);

            TapGestureRecognizer F = new TapGestureRecognizer();
            F.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "Yes";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerF.GestureRecognizers.Add(F);

            TapGestureRecognizer G = new TapGestureRecognizer();
            G.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "Yes";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerG.GestureRecognizers.Add(G);

            TapGestureRecognizer H = new TapGestureRecognizer();
            H.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "Yes";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerH.GestureRecognizers.Add(H);

            TapGestureRecognizer I = new TapGestureRecognizer();
            I.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "Yes";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerI.GestureRecognizers.Add(I);
        
            TapGestureRecognizer J = new TapGestureRecognizer();
            J.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "Yes";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerJ.GestureRecognizers.Add(J);

            TapGestureRecognizer K = new TapGestureRecognizer();
            K.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "Yes";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerK.GestureRecognizers.Add(K);

            TapGestureRecognizer L = new TapGestureRecognizer();
            L.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "Yes";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerL.GestureRecognizers.Add(L);

            // The mood cells reuse slots A to C: HAPPY writes A, OK writes B and NOT HAPPY writes
            // C, matching the option order FillQuestions checks for.
            TapGestureRecognizer happy = new TapGestureRecognizer();
            happy.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "Yes";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            // Recognizers go on the inner stacks, the same ones FillQuestions highlights.
            stackInnerHappy.GestureRecognizers.Add(happy);

            TapGestureRecognizer Ok = new TapGestureRecognizer();
            Ok.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "Yes";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackInnerOk.GestureRecognizers.Add(Ok);

            TapGestureRecognizer NotHappy = new TapGestureRecognizer();
            NotHappy.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "Yes";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackInnerNotHappy.GestureRecognizers.Add(NotHappy);

        }

        /// <summary>
        /// Gives each of the ten scale cells a tap recognizer that records its number in
        /// iSliderRange and paints the fill up to that number.
        /// </summary>
        public void SliderTapGatures()
        {

            TapGestureRecognizer A = new TapGestureRecognizer();
            A.Tapped += (s, e) =>
            {
                // The value is kept even when SliderPosition does not paint on a locked question.
                // Next still ignores it there, because that question is filled.
                iSliderRange = 1;
                SliderPosition(1);
            };
            StackSlider1.GestureRecognizers.Add(A);

            TapGestureRecognizer B = new TapGestureRecognizer();
            B.Tapped += (s, e) =>
            {
                iSliderRange = 2;
                SliderPosition(2);
            };
            StackSlider2.GestureRecognizers.Add(B);

            TapGestureRecognizer C = new TapGestureRecognizer();
            C.Tapped += (s, e) =>
            {
                iSliderRange = 3;
                SliderPosition(3);
            };
            StackSlider3.GestureRecognizers.Add(C);

            TapGestureRecognizer D = new TapGestureRecognizer();
            D.Tapped += (s, e) =>
            {
                iSliderRange = 4;
                SliderPosition(4);
            };
            StackSlider4.GestureRecognizers.Add(D);

            TapGestureRecognizer E = new TapGestureRecognizer();
            E.Tapped += (s, e) =>
            {
                iSliderRange = 5;
                SliderPosition(5);
            };
            StackSlider5.GestureRecognizers.Add(E);

            TapGestureRecognizer F = new TapGestureRecognizer();
            F.Tapped += (s, e) =>
            {
                iSliderRange = 6;
                SliderPosition(6);
            };
            StackSlider6.GestureRecognizers.Add(F);

            TapGestureRecognizer G = new TapGestureRecognizer();
            G.Tapped += (s, e) =>
            {
                iSliderRange = 7;
                SliderPosition(7);
            };
            StackSlider7.GestureRecognizers.Add(G);

            TapGestureRecognizer H = new TapGestureRecognizer();
            H.Tapped += (s, e) =>
            {
                iSliderRange = 8;
                SliderPosition(8);
            };
            StackSlider8.GestureRecognizers.Add(H);

            TapGestureRecognizer I = new TapGestureRecognizer();
            I.Tapped += (s, e) =>
            {
                iSliderRange = 9;
                SliderPosition(9);
            };
            StackSlider9.GestureRecognizers.Add(I);

            TapGestureRecognizer J = new TapGestureRecognizer();
            J.Tapped += (s, e) =>
            {
                iSliderRange = 10;
                SliderPosition(10);
            };
            StackSlider10.GestureRecognizers.Add(J);
        }

        /// <summary>
        /// Shows the scale up to iPosition cells; for example, 7 shows cells 1 to 7 and hides 8 to
        /// 10. Cells 1 to 4 are never changed. A limit outside 5 to 10 changes nothing, leaving the
        /// visibility set by the previous range question.
        /// </summary>
        private void SliderVisible(int iPosition)
        {
            if (iPosition == 5)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = false;
                StackSlider7.IsVisible = false;
                StackSlider8.IsVisible = false;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 6)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = false;
                StackSlider8.IsVisible = false;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 7)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = false;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 8)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = true;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 9)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = true;
                StackSlider9.IsVisible = true;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 10)
            {
                
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = true;
                StackSlider9.IsVisible = true;
                StackSlider10.IsVisible = true;
            }
        }


        /// <summary>
        /// Fills cells 1 to iPosition in grey with white numbers and the rest in white with black
        /// numbers, so 3 greys cells 1 to 3. A value outside 1 to 10 paints nothing, which is why
        /// FillQuestions clears the cells first.
        /// </summary>
        void SliderPosition(int iPosition)
        {
            // When the flag is false, as on a question answered before, taps leave the shown fill
            // unchanged.
            if (SliderClickableorNot == true)
            {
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
                else if (iPosition == 2)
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
                else if (iPosition == 3)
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
                else if (iPosition == 4)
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
                else if (iPosition == 5)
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
                else if (iPosition == 6)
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
                else if (iPosition == 7)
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
                else if (iPosition == 8)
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
                else if (iPosition == 9)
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
                else if (iPosition == 10)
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
        }
        /// <summary>
        /// Submits the survey. It builds one header for the invitation plus answer rows for the
        /// questions not answered before, posts them together in one SendAnswers, and reports the
        /// result. A busy page covers the screen during the post and is removed on every outcome
        /// before the alert.
        /// </summary>
        public async void SendDataToServer()
        {
            // Pushed before any work; each of the three result branches pops it before showing its
            // alert.
            await Navigation.PushModalAsync(new frmBusy());
            // The header reuses the invitation's id, creator and creation date.
            R_Surveyinventories m_Surveyinventories = new R_Surveyinventories();
            m_Surveyinventories.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
            m_Surveyinventories.ServeyID = iSurveyId;
            m_Surveyinventories.SPersonID = iPersonId;
            m_Surveyinventories.FilledStatus = "";
            // Starts as completed and is lowered to partially completed whenever a question that
            // needed an answer has none.
            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusCompleted;
            m_Surveyinventories.CreatedBy = oSurveyInventaryIdGet.CreatedBy;
            m_Surveyinventories.CreatedDate = oSurveyInventaryIdGet.CreatedDate;
            // The current user and time are stamped as the modifier, while the creator fields keep
            // the invitation's values.
            m_Surveyinventories.ModifiedBy = Common.gUserId;
            m_Surveyinventories.ModifiedDate = DateTime.Now;
            m_Surveyinventories.MobileStatus = "U";

            // Answer rows to send; questions answered before add none.
            List<R_Surveyanswerinventories> m_Surveyanswerinventories = new List<R_Surveyanswerinventories>();

            foreach (var oItem in ObsebSurveyQuestions)
            {
                R_Surveyanswerinventories m_SurveyanswerinventoriesIn = new R_Surveyanswerinventories();

                // Each row is tied to the invitation and its question.
                m_SurveyanswerinventoriesIn.SurveyInvetoryID = oSurveyInventaryIdGet.SurveyInvetoryID;
                m_SurveyanswerinventoriesIn.QuestionCode = oItem.QuestionCode;
                m_SurveyanswerinventoriesIn.Status = true;
                // Each row is stamped with the current user and time.
                m_SurveyanswerinventoriesIn.CreatedBy = Common.gUserId;
                m_SurveyanswerinventoriesIn.CreatedDate = DateTime.Now;

                // Questions answered before are skipped entirely: they send no row and do not
                // affect the status.
                if (oItem.AnswerFilledOrNot == false)
                {
                    // Single option questions always add a row, with or without a chosen letter.
                    if (oItem.AnswerType == Common.SingleOptionName)
                    {
                        // The first slot holding Yes, checked from A to L, gives the letter. The
                        // tap handlers leave at most one Yes, so a B choice sends B and a HAPPY
                        // choice sends A.
                        if (oItem.AnswerAValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "A";
                        }
                        else if (oItem.AnswerBValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "B";
                        }
                        else if (oItem.AnswerCValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "C";
                        }
                        else if (oItem.AnswerDValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "D";
                        }
                        else if (oItem.AnswerEValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "E";
                        }
                        else if (oItem.AnswerFValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "F";
                        }
                        else if (oItem.AnswerGValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "G";
                        }
                        else if (oItem.AnswerHValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "H";
                        }
                        else if (oItem.AnswerIValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "I";
                        }
                        else if (oItem.AnswerJValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "J";
                        }
                        else if (oItem.AnswerKValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "K";
                        }
                        else if (oItem.AnswerLValue == "Yes")
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = "L";
                        }
                        else
                        {
                            // When no slot is Yes, the row still goes out without an AnswerOption
                            // set, and the survey is marked partial.
                            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusPartialCompleted;
                        }
                        // Added after the letter check, so the row goes out whichever branch ran.
                        m_Surveyanswerinventories.Add(m_SurveyanswerinventoriesIn);
                    }
                    // Open text answers send the text itself. Empty or whitespace-only text sends
                    // no row and marks the survey partial.
                    if (oItem.AnswerType == Common.OpenTextName)
                    {
                        if (!string.IsNullOrWhiteSpace(oItem.AnswerAValue))
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = oItem.AnswerAValue;
                            m_Surveyanswerinventories.Add(m_SurveyanswerinventoriesIn);
                        }
                        else
                        {
                            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusPartialCompleted;
                        }
                    }
                    // Range answers send the stored number as text, such as "7". With nothing
                    // stored, no row is sent and the survey is marked partial.
                    if (oItem.AnswerType == Common.RangeOptionName)
                    {
                        if (!string.IsNullOrWhiteSpace(oItem.AnswerAValue))
                        {
                            m_SurveyanswerinventoriesIn.AnswerOption = oItem.AnswerAValue;
                            m_Surveyanswerinventories.Add(m_SurveyanswerinventoriesIn);
                        }
                        else
                        {
                            m_Surveyinventories.SurveyInventoriesStatus = Common.StatusPartialCompleted;
                        }
                    }
                }
            }

            // Header and rows travel together in one request.
            SendAnswers m_SendAnswers = new SendAnswers();
            m_SendAnswers.R_SurveyInventories = m_Surveyinventories;
            m_SendAnswers.R_SurveyAnswerInventories = m_Surveyanswerinventories.ToArray();

            PushService oPushService = new PushService();
            // A null result is treated as a failed call.
            var oAPIStaus = await oPushService.pushFillingQuestions(m_SendAnswers);
            if (oAPIStaus != null)
            {
                // Only the exact message Success counts as saved; any other message is shown to
                // the user as it came back.
                if (oAPIStaus.Message == "Success")
                {
                    // The busy page is removed before the thank-you alert so the alert shows above
                    // this page.
                    await Navigation.PopModalAsync();
                    await DisplayAlert(Common.gApplicationName, "Thank you for completing the survey \nYour valuable answers have been saved successfully. ", "OK");
                    // After a save, the navigation stack returns to its root page.
                    await Navigation.PopToRootAsync();
                }
                else
                {
                    // On a failure the page stays on the last question, so Submit can be pressed
                    // again.
                    await Navigation.PopModalAsync();
                    await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
                }
            }
            else
            {
                // A call with no result gets the same generic message DisplayData uses for a
                // failed load.
                await Navigation.PopModalAsync();
                await DisplayAlert(Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }
        /// <summary>
        /// Keeps the editor within iMaxCharacters by removing the last character when the text is
        /// too long. Setting Text raises this event again, so pasted text 8 characters long with a
        /// limit of 5 loses one character per round until 5 remain.
        /// </summary>
        private void EditorAnswer_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only or empty text is never trimmed.
            if (!string.IsNullOrWhiteSpace(EditorAnswer.Text))
            {
                // With iMaxCharacters at 0, any non-blank text is cut one character per round
                // until it is empty or only whitespace.
                if (iMaxCharacters < EditorAnswer.Text.Length)
                {
                    // Remove drops the final character of the text, wherever the cursor is.
                    EditorAnswer.Text = EditorAnswer.Text.Remove(EditorAnswer.Text.Length - 1);
                }
            }
        }
    }
}
