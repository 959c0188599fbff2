/*
 * Each backend call of the app is a one-line method that names a URL path and a reply type and
 * hands the request to the generic Post. Post sends the request and turns the reply back into an
 * object. All paths are relative, so every call depends on Common.gApplicationURL being set,
 * ending in '/', before the first request. The methods share no state, so they can be called in
 * any order.
 */
using TalleTra.General;
using TalleTra.Model;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace TalleTra.Services
{
    /// <summary>
    /// Every method POSTs its object as JSON to Common.gApplicationURL plus a path and parses the
    /// reply as JSON. Any exception, whether network, parse or otherwise, is swallowed and the
    /// method returns null, so callers must check for null.
    /// </summary>
    class PushService
    {
        public Task<LoginStatus> pushLoginDetails(LoginDetails oLoginDetails) => Post<LoginStatus>("api/TalleTra/Login", oLoginDetails);
        public Task<RegistrationSaveStatus> pushForgotDetails(ForgotDetails oForgotDetails) => Post<RegistrationSaveStatus>("api/TalleTra/ForgotPassword", oForgotDetails);
        public Task<RegistrationSaveStatus> pushRegistrationSaveStatus(RegistrationSave oRegistrationSave) => Post<RegistrationSaveStatus>("api/TalleTra/SaveRegistration", oRegistrationSave);
        public Task<APIStaus> pushFillingQuestions(SendAnswers oSendAnswers) => Post<APIStaus>("api/TalleTra/SaveSurveyAnswers", oSendAnswers);
        public Task<APIStaus> GetPDFInbase64Formate(PDFDataInBase64 oPDFDataInBase64) => Post<APIStaus>("api/Buget/GetFileInBase64", oPDFDataInBase64);
        public Task<APIStaus> UpdateStatus(IMSFiles oIMSFiles) => Post<APIStaus>("api/Buget/UpdateFileStatus", oIMSFiles);
        public Task<APIStaus> UpdateStatusforAnnouncement(Announcemants oAnnouncemants) => Post<APIStaus>("api/TalleTra/UpdateAnnouncementStatus", oAnnouncemants);
        public Task<APIStaus> UpdateStatusforJob(R_JobCareers oR_JobCareers) => Post<APIStaus>("api/HR/UpdateJobCareerStatus", oR_JobCareers);
        public Task<APIStaus> SaveAndUpdateAttendence(Attendences oAttendences) => Post<APIStaus>("api/DMS/SaveAttendance", oAttendences);
        /// <summary>
        /// Unlike the other calls, the upload's reply is read back into the same ImageUpload shape
        /// that was sent.
        /// </summary>
        public Task<ImageUpload> pushImageUpload(ImageUpload oImageUpload) => Post<ImageUpload>("api/DMS/UploadImage", oImageUpload);
        public Task<APIStaus> SaveClassifiers(RootClassifiers oRootClassifiers) => Post<APIStaus>("api/DMS/SaveClassifieds", oRootClassifiers);
        public Task<APIStaus> pushLetters(R_Letters oR_Letters) => Post<APIStaus>("api/HR/SaveLetters", oR_Letters);
        public Task<APIStaus> pushSuggestionss(R_HRSuggetions oR_HRSuggetions) => Post<APIStaus>("api/HR/SaveSuggestions", oR_HRSuggetions);

        async Task<T> Post<T>(string sPath, object oBody) where T : class
        {
            T oResult = null;
            try
            {
                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                // Newtonsoft serialises with its default settings, so property names become the
                // JSON keys and null members are sent as null.
                StringContent oContent = new StringContent(JsonConvert.SerializeObject(oBody), Encoding.UTF8, "application/json");
                // The status code is never checked: an error reply with a JSON body is still
                // parsed into T, a body that is not JSON throws and ends in null, and a body of
                // literal null also gives null.
                oHttpResponseMessage = await oHttpClient.PostAsync(Common.gApplicationURL + sPath, oContent);
                oResult = JsonConvert.DeserializeObject<T>(await oHttpResponseMessage.Content.ReadAsStringAsync());
            }
            catch (Exception Ex) { }

            return oResult;
        }
    }
}
