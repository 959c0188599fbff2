/*
 * Builds a two-part page from hard-coded lists: a horizontal row of buttons, one per Items entry,
 * and a three-column grid of images for the categories that match the chosen button. The
 * constructor fills the lists and draws the buttons, so the grid stays empty until the first
 * click. A click stores the button's text in sPresentPage, redraws the whole button row so that
 * button is highlighted, and then rebuilds the grid for that item in scrollCategories.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    public partial class TestPage : ContentPage
    {
        List<Items> listItems = new List<Items>();
        List<categories> listCategories = new List<categories>();
        /// <summary>
        /// Name of the selected item; it is empty until the first click, so no button is
        /// highlighted on the first draw.
        /// </summary>
        string sPresentPage = string.Empty;
        public TestPage()
        {
            InitializeComponent();
            // FillData must run before FillItemsInView, because the row is drawn from listItems;
            // in reverse order the row would be empty.
            this.FillData();
            this.FillItemsInView();
        }
        /// <summary>
        /// Appends to the lists rather than replacing them, so a second call would duplicate every
        /// button and tile.
        /// </summary>
        public void FillData()
        {
            listItems.Add(new Items { ItemName = "Documents" });
            listItems.Add(new Items { ItemName = "Files" });
            listItems.Add(new Items { ItemName = "Data Base" });
            listItems.Add(new Items { ItemName = "Folders" });
            listItems.Add(new Items { ItemName = "Zip files" });
            listItems.Add(new Items { ItemName = "Cloud data" });
            listItems.Add(new Items { ItemName = "Resouces" });

            // Categories link to items only through equal ItemName strings. Documents gets five
            // tiles, Files four and Data Base three; the other four items have none, so clicking
            // them shows an empty grid.
            listCategories.Add(new categories { ItemName = "Documents", CategoryImge = "Accepted.png" });
            listCategories.Add(new categories { ItemName = "Documents", CategoryImge = "Accepted.png" });
            listCategories.Add(new categories { ItemName = "Documents", CategoryImge = "Accepted.png" });
            listCategories.Add(new categories { ItemName = "Documents", CategoryImge = "Accepted.png" });
            listCategories.Add(new categories { ItemName = "Documents", CategoryImge = "Accepted.png" });
            listCategories.Add(new categories { ItemName = "Files", CategoryImge = "cancel.png" });
            listCategories.Add(new categories { ItemName = "Files", CategoryImge = "cancel.png" });
            listCategories.Add(new categories { ItemName = "Files", CategoryImge = "cancel.png" });
            listCategories.Add(new categories { ItemName = "Files", CategoryImge = "cancel.png" });
            listCategories.Add(new categories { ItemName = "Data Base", CategoryImge = "completed.png" });
            listCategories.Add(new categories { ItemName = "Data Base", CategoryImge = "completed.png" });
            listCategories.Add(new categories { ItemName = "Data Base", CategoryImge = "completed.png" });

        }
        /// <summary>
        /// Creates a new StackLayout on every call and puts it in scrollItems, so each redraw
        /// replaces the old buttons and their handlers.
        /// </summary>
        public void FillItemsInView()
        {
            StackLayout stackItems = new StackLayout { Orientation = StackOrientation.Horizontal };

            foreach (Items item in listItems)
            {
                Button button = new Button();
                button.Text = item.ItemName;
                button.HeightRequest = 40;
                button.WidthRequest = 100;

                // Only the button whose text equals sPresentPage is colored; every other button
                // keeps the default colors.
                if (!String.IsNullOrWhiteSpace(sPresentPage))
                {
                    if (sPresentPage == item.ItemName)
                    {
                        button.BackgroundColor = Color.Red;
                        button.TextColor = Color.White;
                    }
                }


                // The lambda captures item, and C# 5 and later give each foreach pass its own
                // variable, so each button rebuilds the grid for its own item.
                button.Clicked += (sender, e) =>
                {
                    sPresentPage = ((Button)sender).Text;

                    // The row is redrawn first so the new highlight appears, and then the grid is
                    // rebuilt for the same item.
                    this.FillItemsInView();
                    this.FillCategoiresInView(item.ItemName);
                };

                stackItems.Children.Add(button);

            }

            scrollItems.Content = stackItems;

        }
        public void FillCategoiresInView(string ItemName)
        {
            Grid gridCategories = new Grid();
            gridCategories.Padding = 3;

            // nColumn is the column, nRowIndex is the number of rows added so far, and nRow
            // counts the tiles placed.
            int nColumn = 0, nRowIndex = 0, nRow = 0;


            gridCategories.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            gridCategories.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            gridCategories.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            foreach (categories category in listCategories)
            {
                if (ItemName == category.ItemName)
                {
                    Image image = new Image
                    {
                        Source = category.CategoryImge,
                        Aspect = Aspect.AspectFit
                    };

                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += (sender, e) =>
                    {

                    };

                    image.GestureRecognizers.Add(tapGestureRecognizer);

                    StackLayout stackCategories = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, HeightRequest = 100 };
                    stackCategories.Children.Add(image);

                    // Every third tile starts a new row. With five Documents tiles, tiles 1 and 4
                    // (nRow 0 and 3) add a row and go to column 0, tiles 2 and 3 fill columns 1
                    // and 2 of row 0, and tile 5 goes to column 1 of row 1.
                    if (nRow % 3 == 0)
                    {
                        gridCategories.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                        nColumn = 0;
                        nRowIndex = nRowIndex + 1;
                        nRow = nRow + 1;
                        // nRowIndex was just incremented, so nRowIndex - 1 is the zero-based index
                        // of the row added above.
                        gridCategories.Children.Add(stackCategories, nColumn, nRowIndex - 1);
                    }
                    else
                    {
                        nRow = nRow + 1;
                        nColumn = nColumn + 1;
                        gridCategories.Children.Add(stackCategories, nColumn, nRowIndex - 1);
                    }
                }
            }

            // Replaces the grid from any earlier click, so only the chosen item's tiles are shown.
            scrollCategories.Content = gridCategories;
        }
    }
}
