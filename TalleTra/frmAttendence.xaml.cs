/*
 * Shows the signed-in user's attendance page and lets them start or end a shift. The constructor
 * starts APICalling. That method loads the latest attendance record to decide which of the two
 * buttons is active, then counts the days attended this month. The mode it stores in
 * sTimeInOrTimeOut gates both click handlers. Start sends a new record and End sends an update of
 * the loaded record. Each handler shows the server's reply and, on success, closes the page.
 */
using TalleTra.General;
using TalleTra.Model;
using TalleTra.Services;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TalleTra
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class frmAttendence : ContentPage
    {
        #region global/class level variable(s)
        /// <summary>
        /// Latest record returned by the server. It is set only when that result holds at least one
        /// entry, and ButtonEndTime_Clicked reads its id, TimeIn and creation fields.
        /// </summary>
        Attendences objLastAttences;
        string sDeviceName = string.Empty;
        double dLatitude;
        double dLongitude;
        /// <summary>
        /// Holds "Start Time", "End Time" or stays empty. A handler only runs when this matches its
        /// own text, so while it is empty both buttons do nothing.
        /// </summary>
        string sTimeInOrTimeOut = string.Empty;
        PushService oPushService = new PushService();
        #endregion
        #region constructor
        public frmAttendence()
        {
            InitializeComponent();
            // The header uses a month-name format, while the last-record label further down uses a
            // numeric month.
            labelDateAndTime.Text = "Today :" + DateTime.Now.ToString("dd-MMM-yyyy hh:mm tt");
            // APICalling is async void and is not awaited, so the page appears first and the
            // labels and button colours fill in when the calls return.
            APICalling();
        }
        #endregion 
        #region Calling Function 
        /// <summary>
        ///  Calling All Function  
        /// </summary>
        public async void APICalling()
        {
            PullService oPullService = new PullService();

            // A TimeOut equal to DateTime.MinValue marks a shift that has been started but not
            // ended.
            DateTime nulldate = DateTime.MinValue;
            Attendences[] objAttendances;
            objAttendances = await oPullService.GetAttendenceLastRecord(Common.gUserId);
            if (objAttendances != null)
            {
                // When the server returns records, only the first is treated as the latest. An
                // empty array means the user has no history, so the page goes straight to start
                // mode. A null result sets no mode at all.
                if (objAttendances.Count() > 0)
                {
                    objLastAttences = objAttendances[0];
                }
                else
                {
                    sTimeInOrTimeOut = "Start Time";

                    // The active button takes the application colour and the inactive one turns
                    // grey. This only signals the mode, because the click handlers check
                    // sTimeInOrTimeOut themselves.
                    ButtonStartTime.BackgroundColor = Color.FromHex(Common.gApplicationColorCode);
                    ButtonEndTime.BackgroundColor = Color.FromHex("#4a4a55");

                }



            }
            if (objLastAttences != null)
            {
                // When the shift is closed, the page offers a new start and shows when the last
                // shift ended.
                if (objLastAttences.TimeOut != nulldate)
                {
                    sTimeInOrTimeOut = "Start Time";
                    LastDateTime.Text = "Last End Date And Time";
                    labelDisplayLastDateAndTime.Text = ": " + Convert.ToDateTime(objLastAttences.TimeOut).ToString("dd-MM-yyyy hh:mm tt");
                    ButtonStartTime.BackgroundColor = Color.FromHex(Common.gApplicationColorCode);
                    ButtonEndTime.BackgroundColor = Color.FromHex("#4a4a55");

                }
                else if (objLastAttences.TimeOut == nulldate)
                {
                    sTimeInOrTimeOut = "End Time";
                    LastDateTime.Text = "Last Start Date And Time";
                    labelDisplayLastDateAndTime.Text = ": " + Convert.ToDateTime(objLastAttences.TimeIn).ToString("dd-MM-yyyy hh:mm tt");
                    ButtonEndTime.BackgroundColor = Color.FromHex(Common.gApplicationColorCode);
                    ButtonStartTime.BackgroundColor = Color.FromHex("#4a4a55");
                }
            }
            labelAttendenceMonth.Text = "(IN " + DateTime.Now.ToString("MMM") + " MONTH)";
            Attendences[] objAllAttendances;
            objAllAttendances = await oPullService.getAllAttendence(Common.gUserId);
            if (objAllAttendances != null)
            {
                // Keeps this month's records, groups them by calendar day of TimeIn and keeps one
                // per day. For example, two check-ins on the 3rd and one on the 5th count as 2
                // days.
                objAttendances = objAllAttendances
                                                    .Where(x => x.TimeIn.Month == DateTime.Now.Month && x.TimeIn.Year == DateTime.Now.Year).ToLookup(q => q.TimeIn.Date)
                                                    .Select(q => q.First())
                                                    .ToArray();


                // The total is the day of the month, so on the 10th with 2 days attended the label
                // reads ": 2 Out of 10 Days".
                labelAttendeceCount.Text = ": " + objAttendances.Count() + " Out of " + DateTime.Now.Day + " Days";
            }

        }
        #endregion 
        #region Button Event
        /// <summary>
        /// Attendence Start Time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonStartTime_Clicked(object sender, EventArgs e)
        {
            if (sTimeInOrTimeOut== "Start Time")
            {
                activityIndicator.IsVisible = true;
                



                // A new record has no AttendanceId and is marked with MobileStatus "I". TimeIn and
                // CreatedDate both take the device clock.
                Attendences attendence = new Attendences()
                {
                    UserId = Common.gUserId.ToString(),
                    EmployeeID = Common.gEmpID,
                    Code = Common.gEmpCode,
                    Name = Common.gEmployeeName,
                    PDADevice = sDeviceName,
                    TimeIn = DateTime.Now,
                    CreatedBy = Common.gUserId.ToString(),
                    CreatedDate = DateTime.Now,
                    StartLatitude = dLatitude,
                    StartLongitude = dLongitude,
                    MobileStatus = "I",
                };
                APIStaus oAPIStaus = await oPushService.SaveAndUpdateAttendence(attendence);
                if (oAPIStaus != null)
                {
                    // Success is decided by an exact match on the message text. Any other message
                    // is shown to the user as it came back.
                    if (oAPIStaus.Message == "Success")
                    {
                        activityIndicator.IsVisible = false;
                        await DisplayAlert(Common.gApplicationName, "Your Valuable Details have been Saved Successfully.", "OK");
                        // Popping the page on success means the mode is not reloaded here, so
                        // reopening the page fetches fresh state.
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        activityIndicator.IsVisible = false;
                        await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
                    }

                }
            }
        }
        /// <summary>
        /// Attendence End Time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ButtonEndTime_Clicked(object sender, EventArgs e)
        {
            // objLastAttences is always set in this branch, because "End Time" is only assigned
            // after that record has been loaded.
            if (sTimeInOrTimeOut == "End Time")
            {
                activityIndicator.IsVisible = true;
                

                // Whole days count as hours, so a shift of 26h 5m reads "26 Hours : 5 Minuts".
                TimeSpan ts = DateTime.Now - Convert.ToDateTime(objLastAttences.TimeIn);

                // The minutes and seconds come from the TimeSpan components, not from totals, so
                // they stay below 60.
                string sTimeDiff = (int)ts.TotalHours + " Hours : " + ts.Minutes + " Minuts : " + ts.Seconds + " Seconds";



                // The update reuses the loaded record's AttendanceId, TimeIn, creation fields and
                // start coordinates. This way the sent record carries both the start and end
                // halves, and MobileStatus "U" marks it as an update.
                Attendences attendence = new Attendences()
                {
                    AttendanceId=objLastAttences.AttendanceId,
                    UserId = Common.gUserId.ToString(),
                    EmployeeID = Common.gEmpID,
                    Code = Common.gEmpCode,
                    Name = Common.gEmployeeName,
                    PDADevice = sDeviceName,
                    TimeOut = DateTime.Now,
                    ModifiedBy = Common.gUserId.ToString(),
                    ModifiedDate = DateTime.Now,
                    EndLatitude = dLatitude,
                    EndLongitude = dLongitude,
                    TimeDiff = sTimeDiff,
                    CreatedBy=objLastAttences.CreatedBy,
                    CreatedDate= objLastAttences.CreatedDate,
                    StartLatitude=objLastAttences.StartLatitude,
                    StartLongitude=objLastAttences.StartLongitude,
                    TimeIn = objLastAttences.TimeIn,
                    MobileStatus = "U",
                };
                APIStaus oAPIStaus = await oPushService.SaveAndUpdateAttendence(attendence);
                if (oAPIStaus != null)
                {
                    // The success path mirrors the start handler, with only the confirmation text
                    // differing.
                    if (oAPIStaus.Message == "Success")
                    {
                        activityIndicator.IsVisible = false;
                        await DisplayAlert(Common.gApplicationName, "Your Valuable Details have been Updated Successfully. ", "OK");
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        activityIndicator.IsVisible = false;
                        await DisplayAlert(Common.gApplicationName, oAPIStaus.Message, "OK");
                    }

                }
            }
        }
        #endregion
    }
}
