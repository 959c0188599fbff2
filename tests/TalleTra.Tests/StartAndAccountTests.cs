/*
 * Covers what the app shows at start and the account flows: the welcome carousel on a phone, the
 * sign-in page shown first on iOS, the tablet images, sign-in validation and its global user
 * values, sign-up guarded by a captcha, password reset, and the social links. StartPhone restarts
 * the app with the iOS or tablet flag, so one test can compare layouts. Results are checked on the
 * screen and in the backend State.
 */
using System.Linq;
using Xunit;

namespace TalleTra.Tests
{
    public class StartAndAccountTests : AppTest
    {
        [Fact]
        public void Start_ShowsTheWelcomeCarousel_OrTheIosSignIn_AndTabletImages()
        {
            Assert.Contains("== frmFirstPage", Screen);
            Assert.Contains("(arrow.png)", Screen);
            // On iOS the app opens straight to its own sign-in page.
            StartPhone(ios: true);
            Assert.Contains("== frmLoginPageForIOS", Screen);
            StartPhone(tablet: true);
            // The tablet layout uses the wide half1280X400.png image on the sign-in page.
            Assert.Contains("(half1280X400.png)", Do("tap arrow", "tap SIGN IN"));
        }

        [Fact]
        public void SignIn_GreetsTheEmployee_OrShowsWhyNot()
        {
            // The first SIGN IN opens the page and the second submits it empty. Messages then
            // follow the order: user name, password, wrong password, unknown user.
            Assert.Contains("Please enter UserName.", Do("tap arrow", "tap SIGN IN", "tap SIGN IN"));
            Assert.Contains("Please enter Password.", Do("type entryUserName asha", "tap SIGN IN"));
            Assert.Contains("Password is incorrect.", Do("type entryPassword wrong", "tap SIGN IN"));
            Assert.Contains("User name not found.", Do("type entryUserName nobody", "tap SIGN IN"));
            Do("type entryUserName asha", "type entryPassword asha123", "tap SIGN IN");
            Assert.Contains("== frmFirstNavigation", Screen);
            Assert.Contains("Asha Rao", Screen);
            // A successful sign-in sets Common.gUserId and Common.gEmpCode for later requests.
            Assert.Equal(1, General.Common.gUserId);
            Assert.Equal("EMP-1001", General.Common.gEmpCode);
        }

        [Fact]
        public void SignIn_OnIos_UsesItsOwnPage()
        {
            StartPhone(ios: true);
            // The iOS page needs no arrow or SIGN IN tap first.
            Do("type entryUserName ravi", "type entryPassword ravi123", "tap SIGN IN");
            Assert.Contains("Ravi Kumar", Screen);
        }

        [Fact]
        public void SignUp_StoresTheRequest_OnlyWithTheRightCaptcha()
        {
            Do("tap arrow", "tap SIGN UP");
            Assert.Contains("== frmUserRegistration", Screen);
            // The captcha is read from its label so the matching text can be typed later.
            string sCaptcha = ((Xamarin.Forms.Label)Phone.Named("labelCaptcha")).Text;
            Do("type entryFirstName Meera", "type entryLastName Das", "pick pickerCompany 0", "type entryEmailAddress meera@example.com",
                "type entryCountryCode 091", "type entryStateCode 80", "type entryPhoneNumber 5551234", "type entryCapthca XXXXX", "tap Submit");
            Assert.Contains("Captcha is not matched.", Screen);
            // A wrong captcha sends nothing to the server.
            Assert.Empty(State.Registrations);
            Do("type entryCapthca " + sCaptcha, "tap Submit");
            Assert.Contains("Thank you for using", Screen);
            Assert.Contains("== frmFirstPage", Screen);
            // The number is joined as country, state and number with hyphens: "091-80-5551234".
            Assert.Equal("091-80-5551234", State.Registrations.Single().MobileNumber);
            Do("tap arrow", "tap SIGN UP", "tap Cancel");
            Assert.Contains("== frmFirstPage", Screen);
        }

        [Fact]
        public void ForgotPassword_SendsAKnownAddress_AndShowsTheServersMessageElse()
        {
            Do("tap arrow", "tap SIGN IN", "tap FORGOT YOUR PASSWORD?", "type EntryEmail nobody@example.com", "tap Submit");
            Assert.Contains("This e-mail address is not registered.", Screen);
            Do("type EntryEmail asha@example.com", "tap Submit");
            Assert.Contains("Successfully send your request", Screen);
            Assert.Contains("== frmFirstPage", Screen);
            // Only the registered address reaches the server's request list.
            Assert.Equal(new[] { "asha@example.com" }, State.PasswordRequests);
        }

        [Fact]
        public void SocialIcons_AskThePhoneToOpenEachPage()
        {
            string sOut = Do("tap twitter") + Do("tap facebook") + Do("tap instagram") + Do("tap linkedin") + Do("tap googleplus");
            Assert.Equal(5, sOut.Split('\n').Count(l => l.StartsWith("OPEN https://")));
            Assert.Contains("OPEN https://twitter.com/SampleCompany", sOut);
        }
    }
}
