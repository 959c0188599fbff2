/*
 * Collects one classified entry (title, description, item name, quantity, price, an optional group
 * and up to three photos) and sends it to the server. The constructor wires the camera and gallery
 * taps, starts loading group names into the picker, and sets the date label. Each photo is kept
 * twice: as a base64 string in listBase64Strings and as a thumbnail in viewStackimage, and adding
 * or deleting a photo updates both. The quantity and price handlers keep lblTotalPrice current.
 * Submit validates the entries, shows a busy modal, uploads each photo, then saves one header
 * record with one sub-row.
 */
using TalleTra.Model;
using TalleTra.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmClassifiers : ContentPage
    {
        private AllGroup[] colGroups;
        /// <summary>
        /// Group list from the server. It stays null until the APICalling await completes. The
        /// picker handler looks up ids here by name.
        /// </summary>
        R_DMSGroups[] r_DMSGroups;
        decimal dGrandTotal;
        /// <summary>
        /// This is a field, not a local; each submit clears it before adding its SubClassifiers, so
        /// a second submit from the same page instance sends only its own row.
        /// </summary>
        List<SubClassifiers> listClassifiers = new List<SubClassifiers>();
        /// <summary>
        /// Group id sent with the submit. It is 0 until a group is picked, and RESET sets it back
        /// to 0.
        /// </summary>
        int DMSGroupId;
        /// <summary>
        /// Base64 text of each photo in the order added. Its count enforces the three-photo limit,
        /// and submit uploads the entries in this order.
        /// </summary>
        List<string> listBase64Strings = new List<string>();
        /// <summary>
        /// InitializeComponent must run first, because the tap setup and picker fill use the
        /// XAML-named controls. APICalling is async void, so the constructor returns before the
        /// groups arrive and the picker fills in later.
        /// </summary>
        public frmClassifiers()
        {
            InitializeComponent();
            TapGatureCalling();
            APICalling();
            labelDate.Text = DateTime.Now.ToString("dd-MMM-yy");
        }

        /// <summary>
        /// Attaches one tap handler to the camera grid and one to the gallery grid. Both follow the
        /// same steps: below three photos, get an image, store its base64 and build a thumbnail; at
        /// three, offer to clear all photos. The try covers only attaching the handlers, so
        /// exceptions inside the async lambdas are raised later, outside it.
        /// </summary>
        public void TapGatureCalling()
        {
            try
            {
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += async (s, e) => {
                    // Checked before taking a photo, so a count of 0, 1 or 2 allows one more and
                    // the fourth tap goes to the clear prompt instead.
                    if (listBase64Strings.Count() < 3)
                    {
                        // Initialize is awaited on every tap, before the capability flags are
                        // read.
                        await CrossMedia.Current.Initialize();

                        // Both a camera and photo-taking support are required. If either is
                        // missing, the tap ends after the alert and nothing is added.
                        if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                        {
                            await DisplayAlert("No Camera", ":( No camera available.", "OK");
                            return;
                        }

                        // The file name carries a timestamp to the second, with hh giving a
                        // 12-hour hour. The call returns null when the user cancels.
                        var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                        {
                            Directory = "Sample",
                            Name = "b2b" + DateTime.Now.ToString("yyyyMMddhhmmss") + ".jpg",
                            CompressionQuality = 20,
                            CustomPhotoSize = 20
                        });

                        // A cancelled capture adds nothing and leaves the count unchanged.
                        if (file == null)
                            return;

                        // GetImageStreamAsBytes disposes the plugin's stream. The same byteArray
                        // backs both the base64 string and the thumbnail.
                        byte[] byteArray = GetImageStreamAsBytes(file.GetStream());
                        string sbase64 = Convert.ToBase64String(byteArray);
                        // sbase64 is captured by the view and delete handlers below, so each
                        // thumbnail stays tied to its own string.
                        listBase64Strings.Add(sbase64);
                        viewStackimage.IsVisible = true;
                        viewscrollimage.IsVisible = true;

                        // FromStream takes a factory, so a fresh MemoryStream over the same bytes
                        // is created each time the source is loaded.
                        var imgFace = new Image
                        {
                            Source = ImageSource.FromStream(() => new MemoryStream(byteArray))
                        };
                        imgFace.HorizontalOptions = LayoutOptions.FillAndExpand;
                        imgFace.VerticalOptions = LayoutOptions.FillAndExpand;
                        imgFace.HeightRequest = 60;
                        imgFace.WidthRequest = 60;
                        imgFace.Aspect = Aspect.Fill;

                        // The x mark is drawn inside closestack, a 30 by 30 white box placed at
                        // the thumbnail's top right.
                        Label lblDel = new Label
                        {
                            Text = "x",
                            FontSize = 20,
                            TextColor = Color.Gray,
                            FontAttributes = FontAttributes.Bold
                        };
                        lblDel.HorizontalOptions = LayoutOptions.Center;
                        lblDel.VerticalOptions = LayoutOptions.Center;

                        StackLayout closestack = new StackLayout
                        {
                            BackgroundColor = Color.White,
                            HorizontalOptions = LayoutOptions.End,
                            VerticalOptions = LayoutOptions.Start,
                            HeightRequest = 30,
                            WidthRequest = 30,
                            Margin = 5
                        };
                        closestack.Children.Add(lblDel);

                        // Each photo gets its own RelativeLayout holding the image and its close
                        // box. This layout is the unit removed on delete.
                        var layout = new RelativeLayout
                        {
                            HeightRequest = 100,
                            WidthRequest = 150
                        };

                        // The constraints fix the image at the origin, 150 wide and 200 tall; the
                        // parent argument is not used.
                        layout.Children.Add(imgFace, Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent((parent) =>
                        {
                            return 150;
                        }), Constraint.RelativeToParent((parent) =>
                        {
                            return 200;
                        }));
                        // The close box sits at x 120, so with its width of 30 its right edge
                        // lines up with the image's 150 width.
                        layout.Children.Add(closestack, Constraint.Constant(120), Constraint.Constant(0), Constraint.RelativeToParent((parent) =>
                        {
                            return 30;
                        }), Constraint.RelativeToParent((parent) =>
                        {
                            return 30;
                        }));

                        // Thumbnails are appended in the order added, matching the order in
                        // listBase64Strings.
                        viewStackimage.Children.Add(layout);
                        TapGestureRecognizer tapGestureRecognizerView = new TapGestureRecognizer();
                        tapGestureRecognizerView.Tapped += (s2, e2) => {
                            // Opens a viewer page for this photo's base64. PushAsync is not
                            // awaited.
                            Navigation.PushAsync(new frmViewImage(sbase64));
                        };
                        layout.GestureRecognizers.Add(tapGestureRecognizerView);

                        TapGestureRecognizer tapGestureRecognizerDelete = new TapGestureRecognizer();
                        tapGestureRecognizerDelete.Tapped += async (s1, e1) => {
                            // Only OK deletes; CANCEL keeps both the thumbnail and the string.
                            if (await DisplayAlert(General.Common.gApplicationName, "Do You Want to Delete a image", "OK", "CANCEL"))
                            {
                                viewStackimage.Children.Remove(layout);
                                // List.Remove drops the first equal string. If identical photos
                                // were added twice, one copy goes, which keeps the count in step
                                // with the thumbnails.
                                listBase64Strings.Remove(sbase64);
                            }
                        };
                        // On the camera path the delete tap is attached to the whole white box,
                        // not only to the x label.
                        closestack.GestureRecognizers.Add(tapGestureRecognizerDelete);

                    }
                    else
                    {
                        // Yes clears every thumbnail and stored string, so the next tap starts
                        // from zero. NO keeps the three photos and adds nothing.
                        if (await DisplayAlert(General.Common.gApplicationName, "Only 3 Images allowed,want to clear to add new.", "Yes", "NO"))
                        {
                            viewStackimage.Children.Clear();
                            viewStackimage.IsVisible = false;
                            listBase64Strings.Clear();
                        }
                    }
                };
                gridCamera.GestureRecognizers.Add(tapGestureRecognizer);

                TapGestureRecognizer tapGestureRecognizerG = new TapGestureRecognizer();
                // Same flow as the camera tap, with the photo coming from the gallery.
                tapGestureRecognizerG.Tapped += async (s, e) => {
                    if (listBase64Strings.Count() < 3)
                    {
                        await CrossMedia.Current.Initialize();

                        // The gallery path checks only that picking photos is supported, so a
                        // device without a camera can still pick from the gallery.
                        if (!CrossMedia.Current.IsPickPhotoSupported)
                        {
                            await DisplayAlert("No Gallery", ":( Picking photos is not supported.", "OK");
                            return;
                        }

                        // Null uses the plugin's default pick options. A cancelled pick returns
                        // null, and the tap then adds nothing.
                        var file = await CrossMedia.Current.PickPhotoAsync(null);

                        if (file == null)
                            return;

                        // As on the camera path, this disposes the picked file's stream and feeds
                        // both the stored string and the thumbnail.
                        byte[] byteArray = GetImageStreamAsBytes(file.GetStream());
                        string sbase64 = Convert.ToBase64String(byteArray);
                        listBase64Strings.Add(sbase64);
                        viewStackimage.IsVisible = true;
                        viewscrollimage.IsVisible = true;

                        var imgFace = new Image
                        {
                            Source = ImageSource.FromStream(() => new MemoryStream(byteArray))
                        };
                        imgFace.HorizontalOptions = LayoutOptions.FillAndExpand;
                        imgFace.VerticalOptions = LayoutOptions.FillAndExpand;
                        imgFace.HeightRequest = 60;
                        imgFace.WidthRequest = 60;
                        imgFace.Aspect = Aspect.Fill;

                        Label lblDel = new Label
                        {
                            Text = "x",
                            FontSize = 20,
                            TextColor = Color.Gray,
                            FontAttributes = FontAttributes.Bold
                        };
                        lblDel.HorizontalOptions = LayoutOptions.Center;
                        lblDel.VerticalOptions = LayoutOptions.Center;

                        StackLayout closestack = new StackLayout
                        {
                            BackgroundColor = Color.White,
                            HorizontalOptions = LayoutOptions.End,
                            VerticalOptions = LayoutOptions.Start,
                            HeightRequest = 30,
                            WidthRequest = 30,
                            Margin = 5
                        };
                        closestack.Children.Add(lblDel);

                        var layout = new RelativeLayout
                        {
                            HeightRequest = 100,
                            WidthRequest = 150
                        };

                        layout.Children.Add(imgFace, Constraint.Constant(0), Constraint.Constant(0), Constraint.RelativeToParent((parent) =>
                        {
                            return 150;
                        }), Constraint.RelativeToParent((parent) =>
                        {
                            return 200;
                        }));
                        layout.Children.Add(closestack, Constraint.Constant(120), Constraint.Constant(0), Constraint.RelativeToParent((parent) =>
                        {
                            return 30;
                        }), Constraint.RelativeToParent((parent) =>
                        {
                            return 30;
                        }));

                        viewStackimage.Children.Add(layout);
                        TapGestureRecognizer tapGestureRecognizerView = new TapGestureRecognizer();
                        tapGestureRecognizerView.Tapped += (s2, e2) => {
                            Navigation.PushAsync(new frmViewImage(sbase64));
                        };
                        layout.GestureRecognizers.Add(tapGestureRecognizerView);
                        TapGestureRecognizer tapGestureRecognizerDelete = new TapGestureRecognizer();
                        tapGestureRecognizerDelete.Tapped += async (s1, e1) => {
                            if (await DisplayAlert(General.Common.gApplicationName, "Do You Want to Delete a image", "OK", "CANCEL"))
                            {
                                viewStackimage.Children.Remove(layout);
                                listBase64Strings.Remove(sbase64);
                            }
                        };
                        // Unlike the camera path, the delete tap is attached to the x label rather
                        // than the box around it.
                        lblDel.GestureRecognizers.Add(tapGestureRecognizerDelete);
                    }
                    else
                    {
                        if(await DisplayAlert(General.Common.gApplicationName, "Only 3 Images allowed,want to clear to add new.", "Yes", "NO"))
                        {
                            viewStackimage.Children.Clear();
                            viewStackimage.IsVisible = false;
                            listBase64Strings.Clear();
                        }
                    }
                };
                // Only taps on gridGallery run the gallery handler.
                gridGallery.GestureRecognizers.Add(tapGestureRecognizerG);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Copies the whole stream into memory 16 KB at a time. An empty stream gives an empty
        /// array. The input stream is disposed here.
        /// </summary>
        private byte[] GetImageStreamAsBytes(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (input)
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                // Read returns 0 only at the end of the stream, and each pass writes just the
                // bytes read. For example, a 40,000-byte photo could take reads of 16,384, 16,384
                // and 7,232, then 0.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                // ToArray copies only the bytes written, not the stream's spare capacity.
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Being async void, this cannot be awaited by the caller. Any failure is swallowed by the
        /// catch, leaving the picker as it was.
        /// </summary>
        public async void APICalling()
        {
            try
            {
                PullService oService = new PullService();
                r_DMSGroups = await oService.GetDmsGroups();
                if (r_DMSGroups != null)
                {
                    foreach (var item in r_DMSGroups)
                    {
                        // Only names go into the picker. The id is found again by name on
                        // selection, so of two groups with the same name the first one's id is
                        // used.
                        pickerGroup.Items.Add(item.Name);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Checks for empty fields in the order title, description, item name, quantity, price;
        /// a quantity or price that is not a number counts as missing. Only the first missing
        /// field is reported. Group and photos are not required.
        /// </summary>
        private async void SubmitButton_Clicked(object sender, EventArgs e)
        {
            if (entryTitle.Text == null || entryTitle.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Title.", "OK");
                return;
            }

            else if (entryDescription.Text == null || entryDescription.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Description.", "OK");
                return;
            }

            else if (entryItemName.Text == null || entryItemName.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter ItemName.", "OK");
                return;
            }
            else if (!int.TryParse(entryQuantity.Text, out _))
            {
                // int.TryParse and the later Convert.ToInt32 calls both parse with the current
                // culture, so text that passes here also converts below; the same holds for the
                // price and Convert.ToDecimal.
                await DisplayAlert(General.Common.gApplicationName, "Please enter Quantity.", "OK");
                return;
            }
            else if (!decimal.TryParse(entryPrice.Text, out _))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Price.", "OK");
                return;
            }

            // Every exit after this point must PopModalAsync, or the busy page stays on screen.
            await Navigation.PushModalAsync(new frmBusy());
            // One PushService instance serves both the photo uploads and the final save.
            PushService oPushService = new PushService();


            // Total is parsed from lblTotalPrice, so it holds whatever the last TextChanged
            // handler wrote rather than being computed here. All three FileType fields are set to
            // ".jpeg" whatever the photo count.
            var oClassifiers = new Classifiers
            {
                Title = entryTitle.Text,
                Description = entryDescription.Text,
                CreatedBy = General.Common.gUserId,
                CreatedDate = DateTime.Now,
                Date = DateTime.Now,
                Code = null,
                DMSGroupId = DMSGroupId,
                MobileStatus = "I",
                Status = "New",
                Qty = Convert.ToInt32(entryQuantity.Text),
                UnitPirce = Convert.ToDecimal(entryPrice.Text),
                ItemName = entryItemName.Text,
                Total = Convert.ToDecimal(lblTotalPrice.Text),
                FileType = ".jpeg",
                FileType2 = ".jpeg",
                FileType3 = ".jpeg"
            };

            // Holds the name the server returns for each successful upload, in upload order.
            List<string> listImageName = new List<string>();
            // Makes upload names unique within one submit. For example, photo 2 at 14:05:09 on 3
            // Mar 2024 becomes "TalleTra 203-Mar-2024 02-05-09.jpeg", with hh giving a 12-hour
            // clock.
            int imgid = 1;
            foreach (var item in listBase64Strings)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    var oImageUpload = new ImageUpload { Field = "TalleTra " + imgid + DateTime.Now.ToString("dd-MMM-yyyy hh-mm-ss") + ".jpeg", Base64DataUrl = item };
                    imgid++;
                    // Uploads are awaited one at a time. A null result drops that photo, and later
                    // photos move up one slot.
                    var oImageUploadStatus = await oPushService.pushImageUpload(oImageUpload);
                    if (oImageUploadStatus != null)
                    {
                        // The server's returned Field is stored, not the name that was sent.
                        listImageName.Add(oImageUploadStatus.Field);
                    }
                }
            }

            // Maps the returned names onto Image1 to Image3; with no names, none is set. For
            // example, three photos with the second upload failing give two names, which fill
            // Image1 and Image2.
            if (listImageName.Count() == 1)
            {
                oClassifiers.Image1 = listImageName[0];
            }
            else if (listImageName.Count == 2)
            {
                oClassifiers.Image1 = listImageName[0];
                oClassifiers.Image2 = listImageName[1];
            }
            else if (listImageName.Count == 3)
            {
                oClassifiers.Image1 = listImageName[0];
                oClassifiers.Image2 = listImageName[1];
                oClassifiers.Image3 = listImageName[2];
            }

            // This row's Total is computed from the entries. For example, quantity 3 and price
            // 12.50 give 37.50.
            var oSubClassifiers = new SubClassifiers
            {
                ItemName = entryItemName.Text,
                Qty = Convert.ToInt32(entryQuantity.Text),
                UnitPirce = Convert.ToDecimal(entryPrice.Text),

                Total = (Convert.ToInt32(entryQuantity.Text) * Convert.ToDecimal(entryPrice.Text)),
                MobileStatus = "I",
                CreatedBy = General.Common.gUserId,
                CreatedDate = DateTime.Now
            };
            listClassifiers.Clear();
            listClassifiers.Add(oSubClassifiers);

            // The server receives one header record and an array holding one sub-row.
            var oRootClassifiers = new RootClassifiers
            {
                R_Classifieds = oClassifiers,
                R_SubClassifieds = listClassifiers.ToArray()
            };

            // Any result other than a Message of exactly "Success" is shown as an error, and the
            // form stays filled so it can be submitted again.
            var oAPIStatus = await oPushService.SaveClassifiers(oRootClassifiers);
            if (oAPIStatus != null)
            {
                if (oAPIStatus.Message == "Success")
                {
                    // The busy modal is popped before the alert so the alert shows over this page.
                    // PopAsync then leaves the form.
                    await Navigation.PopModalAsync();
                    await DisplayAlert(General.Common.gApplicationName, "Thank you for contacting HR. we will get back to you within 48hours.", "OK");
                    await Navigation.PopAsync();
                }
                else
                {
                    await Navigation.PopModalAsync();
                    await DisplayAlert(General.Common.gApplicationName, oAPIStatus.Message, "OK");
                }
            }
            else
            {
                // A null status gets a generic message. Photos already uploaded in this attempt
                // are uploaded again on the next submit, since listBase64Strings is unchanged.
                await Navigation.PopModalAsync();
                await DisplayAlert(General.Common.gApplicationName, "Something went wrong,try again", "OK");
            }
        }

        /// <summary>
        /// Maps the chosen name back to its DMSGroupId. The try catches any lookup failure and
        /// leaves the old id in place.
        /// </summary>
        private void pickerGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 after RESET clears the picker, so that case leaves
                // DMSGroupId as RESET set it.
                if (pickerGroup.SelectedIndex >= 0)
                {
                    string s = pickerGroup.Items[pickerGroup.SelectedIndex];
                    // FirstOrDefault gives 0 when no group has this name.
                    DMSGroupId = r_DMSGroups.Where(q => q.Name == s).Select(q1 => q1.DMSGroupId).FirstOrDefault();
                }
            }
            catch (Exception)
            {
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the classifieds list page. The push is not awaited.
        /// </summary>
        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmViewClassifiers());
        }

        private void ProfileButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new frmPersonalInfo());
        }

        private void ClearButton_Clicked(object sender, EventArgs e)
        {
            // The two amount handlers are off while RESET clears their fields, so no "Please
            // enter" alert pops up.
            entryQuantity.TextChanged -= entryQuantity_TextChanged;
            entryPrice.TextChanged -= entryPrice_TextChanged;
            entryDescription.Text = "";
            entryQuantity.Text = "";
            entryTitle.Text = "";
            // Setting -1 raises SelectedIndexChanged, which skips negative indexes, so DMSGroupId
            // is reset directly on the next line.
            pickerGroup.SelectedIndex = -1;
            DMSGroupId = 0;
            viewStackimage.Children.Clear();
            viewStackimage.IsVisible = false;
            entryPrice.Text = "";
            entryItemName.Text = "";
            lblTotalPrice.Text = "";
            // Clearing the strings along with the thumbnails brings the photo count back to zero,
            // so new photos can be added after RESET.
            listBase64Strings.Clear();
            // The handlers are reattached only after every field is cleared. From here on, each
            // edit recomputes the total again.
            entryQuantity.TextChanged += entryQuantity_TextChanged;
            entryPrice.TextChanged += entryPrice_TextChanged;
        }

        /// <summary>
        /// Runs on every keystroke but not on the clears made by RESET, so clearing a field pops
        /// the "Please enter" alert. The price is checked before the quantity.
        /// </summary>
        private async void entryPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (entryPrice.Text == null || entryPrice.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Price.", "OK");
                lblTotalPrice.Text = "";
                return;
            }
            else if (entryQuantity.Text == null || entryQuantity.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Quantity.", "OK");
                lblTotalPrice.Text = "";
                return;
            }

            // Partial input such as "." or "-" counts as 0 until it is a number.
            decimal.TryParse(entryPrice.Text, out decimal price);
            int.TryParse(entryQuantity.Text, out int quantity);

            // For example, price "12.5" and quantity "4" give 50.0. Decimal keeps the scale of the
            // price, so the label reads 50.0.
            decimal total = price * quantity;
            lblTotalPrice.Text = total.ToString();
        }

        /// <summary>
        /// Same checks and arithmetic as the price handler, so typing in either entry refreshes the
        /// total. The price is checked first here too, so typing a quantity while the price is
        /// empty raises the price alert on every keystroke.
        /// </summary>
        private async void entryQuantity_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (entryPrice.Text == null || entryPrice.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Price.", "OK");
                lblTotalPrice.Text = "";
                return;
            }
            else if (entryQuantity.Text == null || entryQuantity.Text.Equals(""))
            {
                await DisplayAlert(General.Common.gApplicationName, "Please enter Quantity.", "OK");
                lblTotalPrice.Text = "";
                return;
            }

            decimal.TryParse(entryPrice.Text, out decimal price);
            int.TryParse(entryQuantity.Text, out int quantity);

            // A quantity such as "2.5" fails int.TryParse and counts as 0, so the total shows 0
            // times the price.
            decimal total = price * quantity;
            lblTotalPrice.Text = total.ToString();
        }
    }
}
