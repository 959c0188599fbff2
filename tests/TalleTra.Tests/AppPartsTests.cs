/*
 * Covers the app parts outside the survey and HR flows: the profile page and its QR code, every HR
 * menu entry, the device file store, pages that no menu opens, and how the pull and push services
 * and sign-in behave when the server fails. Each test inherits from AppTest a freshly seeded
 * backend and a started phone, and drives the phone through Do, which keeps the last rendered
 * screen in Screen. Some tests change process-wide values such as Common.gApplicationURL or
 * environment variables. AppTest turns off test parallelization, so these changes cannot collide
 * with another running test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TalleTra.General;
using TalleTra.Services;
using Xamarin.Forms;
using Xunit;

namespace TalleTra.Tests
{
    public class AppPartsTests : AppTest
    {
        [Fact]
        public void PersonalInfo_ShowsTheEmployee_AndAQrCodeOfTheEmployeeCode()
        {
            SignIn();
            // The profile is reached from the HAPPINESS menu. It must show every seeded detail of
            // the signed-in employee, plus a QR rendered from the employee code.
            Do("tap HAPPINESS", "tap User Profile");
            Assert.Contains("== frmPersonalInfo \"User Profile\"", Screen);
            foreach (string sText in new[] { "Asha Rao", "Emp ID: 1001", "asha@example.com", "Sample Company", "+91-98450-11111", "[QR EMP-1001]" })
                Assert.Contains(sText, Screen);
            // Field casts the named view, so a view of another type fails the test here. A QR_CODE
            // format with a 100-wide matrix shows the barcode was actually generated.
            var oCode = Field<ZXing.Net.Mobile.Forms.ZXingBarcodeImageView>("barcodeGenerator");
            Assert.Equal(ZXing.BarcodeFormat.QR_CODE, oCode.BarcodeFormat);
            Assert.Equal(100, oCode.Matrix.Width);
        }

        [Fact]
        public void Menu_EachEntryOpensItsPage_AndSignOutAndLogOutReturnToTheStart()
        {
            SignIn();
            Do("tap HR");
            // Pairs each menu entry with the heading it must open, plus a quoted title where one
            // page serves several entries. For example, Cancel opens frmSurveyCompletedDetails
            // titled "Canceled".
            var colEntries = new (string, string)[]
            {
                ("User Profile", "frmPersonalInfo"), ("Survey", "frmSurveyQuestions \"Survey\""), ("Accepted", "frmSurveyQuestions \"Accepted\""),
                ("Completed", "frmSurveyCompletedDetails \"Completed\""), ("Cancel", "frmSurveyCompletedDetails \"Canceled\""), ("Dashboard", "frmDashBoardforHistory"),
                ("Expired", "frmSurveyQuestions \"Expired\""), ("Policies", "frmIMSMainFolders"), ("Requests", "frmLetters"), ("Announcements", "frmAnnouncements"),
                ("Classifieds", "frmViewClassifiers"), ("Job Careers", "frmJobCareers"), ("Feedback", "frmSuggestions"),
            };
            // The taps run in sequence, each from the page the previous one opened.
            foreach (var (sEntry, sPage) in colEntries)
                Assert.Contains("== " + sPage, Do("tap " + sEntry));
            Assert.Contains("== frmFirstPage", Do("tap Sign Out"));
            // Signing in again after a sign-out must work, and a second sign-out must land on the
            // start page again.
            SignIn();
            Assert.Contains("== frmFirstPage", Do("tap Sign Out"));
        }

        [Fact]
        public void DeviceFileStore_SavesAndLoadsRealFiles()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each run gets its own folder.
            string sStorage = Path.Combine(Path.GetTempPath(), "talletra-test-" + Guid.NewGuid().ToString("N"));
            // TALLETRA_STORAGE decides where SaveText writes, as the check on note.txt further
            // down proves. SavePDF instead writes to MyDocuments.
            Environment.SetEnvironmentVariable("TALLETRA_STORAGE", sStorage);
            ISaveAndLoad oStore = DependencyService.Get<ISaveAndLoad>();
            Assert.IsType<Droid.SaveAndLoad>(oStore);
            // The array includes zero bytes, so it only round-trips if the content is handled as
            // binary rather than text.
            byte[] colPdf = { 37, 80, 68, 70, 0, 1, 2 };
            string sPath = oStore.SavePDF("store-test.pdf", colPdf).Result;
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Path.GetDirectoryName(sPath));
            // FileShare.None succeeds only if no other handle is open, so this proves SavePDF
            // closed its file. The same check after the two reads proves they closed it too.
            new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.None).Dispose();
            Assert.Equal(colPdf, oStore.LoadPDF("store-test.pdf"));
            Assert.Equal(colPdf, oStore.ReadAudioFile(sPath));
            new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.None).Dispose();
            // GetAwaiter().GetResult() rethrows the original exception instead of wrapping it in
            // an AggregateException, so the exact exception type can be asserted.
            Assert.Throws<DirectoryNotFoundException>(() => oStore.SavePDF("no-such-folder/x.pdf", colPdf).GetAwaiter().GetResult());
            oStore.SaveText("note.txt", "hello");
            Assert.Equal("hello", File.ReadAllText(Path.Combine(sStorage, "note.txt")));
            Assert.Equal("hello", oStore.LoadText("note.txt"));
            Assert.Throws<FileNotFoundException>(() => oStore.LoadPDF("missing.pdf"));
            // The cleanup resets the variable so later tests use the default storage again.
            File.Delete(sPath);
            Directory.Delete(sStorage, true);
            Environment.SetEnvironmentVariable("TALLETRA_STORAGE", null);
        }

        [Fact]
        public void PagesNoMenuReaches_OpenAndShowWhatTheirCodeFillsIn()
        {
            SignIn();
            // These pages are set as MainPage directly, and "show" renders whatever is current.
            Phone.App.MainPage = new MainPage();
            Assert.Contains("Time Sheets", Do("show"));
            Phone.App.MainPage = new TestPage();
            Assert.Contains("[Documents]", Do("show"));
            Do("tap Files");
            // The check counts 0 if the scroll content is not a Grid, so it fails unless tapping
            // Files filled in exactly four category cells.
            Assert.Equal(4, Field<ScrollView>("scrollCategories").Content is Grid oGrid ? oGrid.Children.Count : 0);
            Phone.App.MainPage = new frmTest();
            Assert.Contains("== frmTest", Do("show"));
            Phone.App.MainPage = new frmHRList();
            Assert.Contains("row 1: Latters 7", Do("show"));
            Phone.App.MainPage = new frmHistoryPage();
            Assert.Contains("Month", Do("show"));
            Assert.Contains("Year", Do("pick pickerType 2"));
            // Keeps the history page's banner carousel so its position can still be read after
            // another page has replaced it.
            CarouselView oBanners = Field<CarouselView>("CarouselBanners");
            Phone.App.MainPage = new frmUserProfile();
            Assert.Contains("asha@example.com", Do("show"));
            Assert.Contains("+91-98450-11111", Screen);
            // Two waits of just over two seconds each. The position after the second wait must
            // equal the one after the first, so the carousel of a page no longer shown does not
            // keep moving.
            System.Threading.Thread.Sleep(2100);
            Do("show");
            int iPosition = oBanners.Position;
            System.Threading.Thread.Sleep(2100);
            Do("show");
            Assert.Equal(iPosition, oBanners.Position);
        }

        [Fact]
        public void Services_GiveNull_WhenTheServerFailsOrAnswersSomethingElse()
        {
            string sUrl = Common.gApplicationURL;
            // Appending "nothing/" sends requests to paths the backend does not serve. Loopback
            // port 1 makes the request fail at connection instead.
            Common.gApplicationURL = sUrl + "nothing/";
            // Task.Run keeps the blocking .Result call off the test thread. The service must
            // return null rather than throw.
            Assert.Null(Task.Run(() => new PullService().getServiceDetails()).Result);
            Assert.Null(Task.Run(() => new PushService().pushLoginDetails(new Model.LoginDetails { LoginName = "asha", Password = "asha123" })).Result);
            Common.gApplicationURL = "http://127.0.0.1:1/";
            Assert.Null(Task.Run(() => new PullService().GetAllAnnouncements()).Result);
            Assert.Null(Task.Run(() => new PushService().pushFillingQuestions(new Model.SendAnswers())).Result);
            // Restoring the URL proves the same services work again and return the two seeded
            // announcements.
            Common.gApplicationURL = sUrl;
            Assert.Equal(2, Task.Run(() => new PullService().GetAllAnnouncements()).Result.Length);
        }

        [Fact]
        public void SignIn_WhenTheServerIsDown_SaysSomethingWentWrong()
        {
            // The failure is set before SignIn, so the login request itself fails. The app shows
            // its message and stays on the start page.
            ServerFails();
            SignIn();
            Assert.Contains("Something went wrong,try again", Screen);
            Assert.Contains("== frmFirstPage", Screen);
        }
    }
}
