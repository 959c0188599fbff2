/*
 * Drives the HR section through phone commands and checks both the rendered screen and the backend
 * State records: banners and badge counts, policies, letter requests, announcements, classifieds
 * and posting one, job careers, feedback, and the time sheet. The signed-in account is user 1,
 * which is why viewed flags are checked for UserId 1 and must stay "New" for user 2. Most tests
 * end by calling ServerFails to check the failure paths. A list page must show "Something went
 * wrong,try again" without leaving "(loading)" behind, or at least not show "APP ERROR". Form
 * pages must keep what was typed and then submit once ServerRecovers restores the URL. State
 * reflects what the backend received, so it is read directly after each action.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace TalleTra.Tests
{
    public class HrTests : AppTest
    {
        /// <summary>
        /// Every HR test starts here: default sign-in, then the HR home page.
        /// </summary>
        void HrHome()
        {
            SignIn();
            Do("tap HR");
        }

        [Fact]
        public void HrHome_ShowsBannersAndTheNumberOfNewItems_AndGoesBack()
        {
            HrHome();
            Assert.Contains("== frmNavigationTestPage", Screen);
            // Seven banners. The badges show new policies, announcements and jobs as 1, 1 and 2,
            // matched in the order of the name array.
            Assert.Equal(7, Field<CarouselView>("CarouselImages").ItemsSource.Cast<object>().Count());
            Assert.Equal(new[] { "1", "1", "2" }, new[] { "lblCountPolicies", "lblCountAnnounce", "lblCountJob" }.Select(n => Field<BadgeView>(n).Text));
            Assert.Contains("== frmFirstNavigation", Do("tap Back"));
            // With the server failing, returning to HR must only not crash. No message is checked.
            ServerFails();
            Assert.DoesNotContain("APP ERROR", Do("tap HR"));
        }

        [Fact]
        public void Policies_ListAndSearch_ATapMarksViewedAndOpensThePdfOrImage()
        {
            HrHome();
            Do("tap Policies");
            // Rows are numbered from 0, so POL-2 starts as the second row.
            Assert.Contains("row 1: File ID : POL-2", Screen);
            // Upper-case "DRESS" still finds POL-2, and only that row remains.
            Assert.Contains("row 0: File ID : POL-2", Do("type search DRESS"));
            Assert.DoesNotContain("row 1:", Screen);
            // A blank search restores the full list, and row 0 is then opened.
            Do("type search  ", "row 0");
            // Opening POL-1 marks only user 1's record as viewed. User 2's record for the file
            // stays "New".
            Assert.Equal("Viewed", State.Files.Single(f => f.UserId == 1 && f.AutoCodeGeneration == "POL-1").UserMobileStatus);
            Assert.Equal("New", State.Files.Single(f => f.UserId == 2).UserMobileStatus);
            Assert.Contains("== frmViewPDF \"leave-policy.pdf\"", Screen);
            string sPath = Field<CustomWebView>("pdfViewer").Uri;
            // The viewer's Uri is a local path whose bytes must equal the stored PDF, so the file
            // was downloaded in full.
            Assert.Equal(State.FileContents["EAMDOCS/Policies/leave-policy.pdf"], File.ReadAllBytes(sPath));
            Assert.Contains("== frmViewImage \"dress-code.png\"", Do("back", "row 1"));
            Assert.Contains("(picture)", Screen);
            Do("back", "back");
            // After POL-1 was viewed, the policies badge falls from 1 to 0.
            Assert.Equal("0", Field<BadgeView>("lblCountPolicies").Text);
            ServerFails();
            Assert.Contains("Something went wrong,try again", Do("tap Policies"));
            Assert.DoesNotContain("(loading)", Screen);
        }

        [Fact]
        public void Requests_NeedSubjectAndDescription_SubmitStoresTheLetter_ResetClears()
        {
            HrHome();
            Do("tap Requests");
            // The subjects come from the server in this order. Index 1, picked below, is
            // "Experience letter".
            Assert.Equal(new[] { "Salary certificate", "Experience letter", "Bank account letter" }, Field<Picker>("pickerGroup").Items);
            Assert.Contains("Please select subject", Do("tap SUBMIT"));
            Assert.Contains("Description can't be empty", Do("pick pickerGroup 1", "tap SUBMIT"));
            Do("type txtDescription For a visa", "type txtBank City Bank", "tap RESET");
            // RESET clears the picker to -1 and empties the description.
            Assert.Equal(-1, Field<Picker>("pickerGroup").SelectedIndex);
            Assert.Equal("", Field<Editor>("txtDescription").Text);
            Do("pick pickerGroup 1", "type txtDescription For a visa");
            ServerFails();
            Assert.Contains("Something went wrong,try again", Do("tap SUBMIT"));
            // A failed submit leaves the typed description in place for a retry.
            Assert.Equal("For a visa", Field<Editor>("txtDescription").Text);
            ServerRecovers();
            Do("tap SUBMIT");
            Assert.Contains("Thank you for contacting HR.", Screen);
            Assert.Contains("== frmNavigationTestPage", Screen);
            var oLetter = State.Letters.Single();
            // The stored letter takes the subject as FileName and the employee code as FileRefNo.
            // The user id is stored as the string "1".
            Assert.Equal(("Experience letter", "For a visa", "EMP-1001", "1"), (oLetter.FileName, oLetter.FileDescription, oLetter.FileRefNo, oLetter.CreatedBy));
        }

        [Fact]
        public void Announcements_ListAndSearch_ATapMarksViewedAndOpensDetailsWithTheAttachment()
        {
            HrHome();
            Do("tap Announcements");
            Assert.Contains("row 0: ID : ANN-1", Screen);
            // "leave" matches only ANN-2, which moves to row 0.
            Assert.Contains("row 0: ID : ANN-2", Do("type search leave"));
            Do("type search  ", "row 0");
            // Opening ANN-1 marks only user 1's record as viewed.
            Assert.Equal("Viewed", State.Announcements.Single(a => a.UserId == 1 && a.AID == 1).UserMobileStatus);
            Assert.Equal("New", State.Announcements.Single(a => a.UserId == 2).UserMobileStatus);
            Assert.Contains("== frmAnnouncementDetails \"Office closed on Friday\"", Screen);
            // ANN-1 has an image attachment, shown as a picture, and tapping it opens the image
            // viewer.
            Assert.Contains("(picture)", Screen);
            Assert.Contains("== frmViewImage \"holiday.png\"", Do("tap stackImages"));
            Do("back", "back", "type search leave", "row 0");
            // ANN-2 has a PDF attachment, shown with the pdfimg.png icon, and tapping it opens the
            // PDF viewer.
            Assert.Contains("(pdfimg.png)", Screen);
            Assert.Contains("== frmViewPDF \"leave-policy.pdf\"", Do("tap stackImages"));
            ServerFails();
            // Three backs return to HR home before the failing reload.
            Assert.Contains("Something went wrong,try again", Do("back", "back", "back", "tap Announcements"));
            Assert.DoesNotContain("(loading)", Screen);
        }

        [Fact]
        public void Classifieds_TabsWithGroupNames_SearchAndTheAdsDetails()
        {
            HrHome();
            Do("tap Classifieds");
            // The asterisk marks the selected tab, so Published is shown first.
            Assert.Contains("tabs: *Published | Rejected | New", Screen);
            // Rows show the group name as their title.
            Assert.Contains("row 0: ID : CLS-1 Status : Published Title : Electronics", Screen);
            // The search "furn" works within the Published tab and hides CLS-1.
            Assert.Contains("row 0: ID : CLS-4", Do("type search furn"));
            Assert.DoesNotContain("CLS-1", Screen);
            Do("type search  ", "row 0");
            Assert.Contains("== frmViewSubClassifiers \"Electronics\"", Screen);
            // After returns the screen line below each label, so the values line up with Name,
            // Email, Mobile, Quantity and Price in order.
            Assert.Equal(new[] { "Ravi Kumar", "ravi@example.com", "+91-98450-22222", "1", "30000" }, new[] { "Name :", "Email :", "Mobile :", "Quantity :", "Price :" }.Select(After));
            Assert.Contains("(picture)", Screen);
            // A published ad has no Reason line. The rejected ad below shows its reason.
            Assert.DoesNotContain("Reason :", Screen);
            Do("back", "tap Rejected");
            Assert.Contains("row 0: ID : CLS-3 Status : Rejected Title : Vehicles", Screen);
            Do("row 0");
            Assert.Equal("Pictures are missing", After("Reason :"));
            Do("back", "tap New");
            Assert.Contains("row 0: ID : CLS-2 Status : New Title : Furniture", Screen);
            Assert.DoesNotContain("row 1:", Screen);
            ServerFails();
            Do("back", "tap Classifieds");
            // Searching after a failed load must not crash.
            Assert.DoesNotContain("APP ERROR", Do("type search sofa"));
        }

        [Fact]
        public void PostClassified_TotalsAndUploadsPhotos_AndTheAdShowsUnderNew()
        {
            // TALLETRA_PHOTO is set to a sample image path before any picture is picked.
            Environment.SetEnvironmentVariable("TALLETRA_PHOTO", Path.Combine(AppContext.BaseDirectory, "files", "sample.png"));
            HrHome();
            Do("tap Classifieds", "tap Add New+");
            Assert.Contains("Please enter Title.", Do("tap SUBMIT"));
            Do("type entryTitle Stroller", "type entryDescription Foldable", "type entryItemName Pram");
            Assert.Contains("Please enter Quantity.", Do("tap SUBMIT"));
            // Typing a price while quantity is still empty already shows the quantity message.
            Assert.Contains("Please enter Quantity.", Do("type entryPrice 1500.50"));
            Do("type entryQuantity 2.5");
            // 2.5 is not accepted as a quantity, so whole numbers are required.
            Assert.Contains("Please enter Quantity.", Do("tap SUBMIT"));
            Do("type entryQuantity 2");
            // A lone "-" as the price must not crash the total calculation.
            Assert.DoesNotContain("APP ERROR", Do("type entryPrice -"));
            Do("type entryPrice 1500.50");
            // The total is 2 × 1500.50 = 3001.00, shown with two decimals.
            Assert.Equal("3001.00", After("Total Price :"));
            // Group index 1 is stored as "Furniture". Camera, gallery and camera fill three slots,
            // and a fourth pick shows the limit prompt, which "answer NO" dismisses.
            Do("pick pickerGroup 1", "tap gridCamera", "tap gridGallery", "tap gridCamera");
            Assert.Contains("Only 3 Images allowed", Do("tap gridGallery"));
            Do("answer NO");
            ServerFails();
            Assert.Contains("Something went wrong,try again", Do("tap SUBMIT"));
            Assert.Contains("frmClassifiers \"New Classifieds\" ==", Screen);
            ServerRecovers();
            Do("tap SUBMIT");
            Assert.Contains("Thank you for contacting HR.", Screen);
            var oAd = State.Classifieds.Last();
            // The total is stored as the decimal 3001.00, and Name holds the chosen group.
            Assert.Equal(("Stroller", "New", 1, 3001.00m, "Furniture"), (oAd.Title, oAd.Status, oAd.CreatedBy, oAd.Total, oAd.Name));
            // Each of the three stored image names must resolve to content equal to the stored
            // laptop.png bytes.
            Assert.All(new[] { oAd.Image1, oAd.Image2, oAd.Image3 }, sName => Assert.Equal(State.FileContents["EAMDOCS/Classifieds/laptop.png"], State.FileContents["EAMDOCS/Classifieds/" + sName]));
            var oSub = State.SubClassifieds.Single(s => s.ClassifiedsId == oAd.ClassifiedsId);
            // Exactly one sub-record holds the whole-number quantity and the item name.
            Assert.Equal((2, "Pram"), (oSub.Qty, oSub.ItemName));
            Do("tap New");
            // The new ad appears under New with its server-generated Code.
            Assert.Contains("row 0: ID : " + oAd.Code + " Status : New Title : Furniture", Screen);
        }

        [Fact]
        public void JobCareers_ListAndSearch_ATapMarksViewedAndOpensDetailsWithTheAttachment()
        {
            HrHome();
            Do("tap Job Careers");
            Assert.Contains("row 1: Job ID : JOB-2", Screen);
            // Lower-case "ux" finds JOB-2.
            Assert.Contains("row 0: Job ID : JOB-2", Do("type search ux"));
            Do("row 0");
            Assert.Equal("Viewed", State.Jobs.Single(j => j.UserId == 1 && j.JobId == 2).UserMobileStatus);
            Assert.Contains("== frmJobCareersDetails \"UX Designer\"", Screen);
            // labelGroup shows the job's experience text.
            Assert.Equal("3 years in UX", Field<Label>("labelGroup").Text);
            Assert.Contains("== frmViewImage \"ux-designer.png\"", Do("tap stackImages"));
            Assert.Contains("(picture)", Screen);
            ServerFails();
            // Three backs return to HR home before the failing reload.
            Assert.Contains("Something went wrong,try again", Do("back", "back", "back", "tap Job Careers"));
            Assert.DoesNotContain("(loading)", Screen);
        }

        [Fact]
        public void Feedback_NeedsTitleAndDescription_SubmitStoresIt_ResetClears()
        {
            HrHome();
            Do("tap Feedback");
            // Validation checks the title before the description.
            Assert.Contains("Title can't be empty", Do("tap SUBMIT"));
            Assert.Contains("Description can't be empty", Do("type txtTitile Canteen", "tap SUBMIT"));
            Do("type txtDescription Fruit", "tap RESET");
            // RESET empties both fields to "".
            Assert.Equal(("", ""), (Field<Entry>("txtTitile").Text, Field<Editor>("txtDescription").Text));
            Do("type txtTitile Canteen", "type txtDescription More fruit");
            ServerFails();
            Assert.Contains("Something went wrong,try again", Do("tap SUBMIT"));
            // A failed submit keeps both fields for a retry.
            Assert.Equal(("Canteen", "More fruit"), (Field<Entry>("txtTitile").Text, Field<Editor>("txtDescription").Text));
            ServerRecovers();
            Do("tap SUBMIT");
            Assert.Contains("Thank you for contacting HR.", Screen);
            var oSuggestion = State.Suggestions.Single();
            // The suggestion stores title, details, the giver's display name and creator id 1.
            Assert.Equal(("Canteen", "More fruit", "Asha Rao", 1), (oSuggestion.STitle, oSuggestion.SDetails, oSuggestion.SuggestionsgivenBy, oSuggestion.CreatedBy));
        }

        [Fact]
        public void TimeSheet_ShowsTheLastRecordAndTheMonth_StartAndEndAreSaved()
        {
            HrHome();
            // No menu entry opens the time sheet, so the page is pushed onto the Detail
            // NavigationPage and "show" renders it.
            NavigationPage oNav = (NavigationPage)((MasterDetailPage)Phone.App.MainPage).Detail;
            oNav.PushAsync(new frmAttendence());
            Do("show");
            // The seeded last record already has an end time, so the label refers to an end.
            Assert.Equal("Last End Date And Time", Field<Label>("LastDateTime").Text);
            // The count is 1 only when yesterday falls in the current month. On the 15th the label
            // reads ": 1 Out of 15 Days". On the 1st it reads ": 0 Out of 1 Days".
            int iDays = DateTime.Now.AddDays(-1).Month == DateTime.Now.Month ? 1 : 0;
            Assert.Equal(": " + iDays + " Out of " + DateTime.Now.Day + " Days", Field<Label>("labelAttendeceCount").Text);
            Assert.Contains("Saved Successfully", Do("tap End Time", "tap Start Time"));
            var oStarted = State.Attendances.OrderBy(a => a.AttendanceId).Last();
            // Starting creates record 2, whose TimeOut stays DateTime.MinValue until it is ended.
            Assert.Equal((2, DateTime.MinValue), (oStarted.AttendanceId, oStarted.TimeOut));
            oNav.PushAsync(new frmAttendence());
            Do("show");
            Assert.Equal("Last Start Date And Time", Field<Label>("LastDateTime").Text);
            // Ending updates record 2 in place. The count of 2 shows no third record was added.
            Assert.Contains("Updated Successfully", Do("tap Start Time", "tap End Time"));
            Assert.NotEqual(DateTime.MinValue, State.Attendances.Single(a => a.AttendanceId == 2).TimeOut);
            Assert.Equal(2, State.Attendances.Count);
        }
    }
}
