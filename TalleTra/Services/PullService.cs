/*
 * Fetches data from the server's web API and turns it into model objects. Each public method
 * builds a GET URL from Common.gApplicationURL, a route, and either its arguments or
 * Common.gUserId. It then sends the request with a new HttpClient and deserializes the JSON body
 * with Newtonsoft.Json. The methods share no state of their own and may be called in any order,
 * but the static values in Common must be set before any call. Every method catches all exceptions
 * and returns null, so a null result stands for any failure, from an unreachable server to a body
 * of the wrong shape.
 */
using TalleTra.General;
using TalleTra.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TalleTra.Services
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls, and no call affects another.
    /// </summary>
    class PullService
    {
        /// <summary>
        /// Loads the survey records of the current user from getByUserId, taking the id from
        /// Common.gUserId rather than from an argument.
        /// </summary>
        public async Task<SurveyDetails[]> getServiceDetails()
        {
            // Stays null unless both the request and the deserialization succeed; the caller sees
            // this null on failure.
            SurveyDetails[] oSurveyDetails = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                // The URL is plain string concatenation, so Common.gApplicationURL must end with a
                // slash for "api/..." to join onto it; with gUserId 7 the path ends in
                // getByUserId/7.
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/getByUserId/" + Common.gUserId);
                // GetAsync is awaited, but the body is then read by blocking on .Result. The
                // status code is not looked at, so whatever body comes back goes to the
                // deserializer, and a body that is not a JSON array of SurveyDetails throws into
                // the catch below.
                oSurveyDetails = JsonConvert.DeserializeObject<SurveyDetails[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            // Null here carries no detail about which step failed; the catch above keeps no record
            // of the exception.
            return oSurveyDetails;

        }
        /// <summary>
        /// Gets the questions of one survey; the id goes into the path as is, so 12 requests
        /// getBySurveyId/12.
        /// </summary>
        public async Task<TalleTra.Model.SurveyQuestions[]> getServiceQuestions(int iSurveyId)
        {
            SurveyQuestions[] oSurveyQuestions = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/getBySurveyId/" + iSurveyId);
                oSurveyQuestions = JsonConvert.DeserializeObject<SurveyQuestions[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oSurveyQuestions;

        }
        /// <summary>
        /// Returns one record, not an array, for a survey and a person. Both ids go into the path
        /// in argument order, so (5, 12) requests GetSurveyInviteesRecord/5/12.
        /// </summary>
        public async Task<SurveyInventaryIdGet> getSuveyInventaryId(int iSurveyId, int iPersonId)
        {
            SurveyInventaryIdGet oSurveyInventaryIdGet = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/GetSurveyInviteesRecord/" + iSurveyId + "/" + iPersonId);
                oSurveyInventaryIdGet = JsonConvert.DeserializeObject<SurveyInventaryIdGet>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oSurveyInventaryIdGet;

        }
        /// <summary>
        /// Gets the stored answers for the id passed in, requested as getBySurveyInvites/{id}, and
        /// yields null on any failure.
        /// </summary>
        public async Task<R_Surveyanswerinventories[]> getSurveyAnswerByInvetoryID(int iInvetoryID)
        {
            R_Surveyanswerinventories[] oR_Surveyanswerinventories = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/getBySurveyInvites/" + iInvetoryID);
                oR_Surveyanswerinventories = JsonConvert.DeserializeObject<R_Surveyanswerinventories[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oR_Surveyanswerinventories;

        }
        /// <summary>
        /// Sends no user or survey id; the GetAllTextdata route is fixed, so every call requests
        /// the same URL.
        /// </summary>
        public async Task<OpenTextOptions[]> GetOpenTextOptions()
        {
            OpenTextOptions[] oOpenTextOptions = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/GetAllTextdata");
                oOpenTextOptions = JsonConvert.DeserializeObject<OpenTextOptions[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oOpenTextOptions;

        }
        /// <summary>
        /// Looks up company details by user name. The name is appended to the path exactly as
        /// given, with no URL encoding, so characters such as a slash or a space become part of the
        /// requested path.
        /// </summary>
        public async Task<UserCompanyDetails[]> GetCompanyDetails(string sUserName)
        {
            UserCompanyDetails[] oUserCompanyDetails = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/getByUserName/" + sUserName);
                oUserCompanyDetails = JsonConvert.DeserializeObject<UserCompanyDetails[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex)
            {

            }

            return oUserCompanyDetails;

        }
        /// <summary>
        /// Requests folder levels with no id of any kind, unlike GetIMSFiles, which adds the
        /// current user.
        /// </summary>
        public async Task<IMSFolders[]> GetIMSFolders()
        {
            IMSFolders[] oIMSFolders = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                // This request and the next one use the "api/Buget" route prefix, not
                // "api/TalleTra".
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/Buget/GetAllFolderLevels");
                oIMSFolders = JsonConvert.DeserializeObject<IMSFolders[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oIMSFolders;

        }
        /// <summary>
        /// Requests file details for the current user. The fixed segment "Policies" follows the id,
        /// so gUserId 7 gives GetAllFilesDetails/7/Policies.
        /// </summary>
        public async Task<IMSFiles[]> GetIMSFiles()
        {
            IMSFiles[] oIMSFiles = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/Buget/GetAllFilesDetails/" + Common.gUserId+ "/Policies");
                oIMSFiles = JsonConvert.DeserializeObject<IMSFiles[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

                
            }
            catch (Exception Ex) { }

            
            return oIMSFiles;

        }
        /// <summary>
        /// Requests announcements for the current user as GetAllAnnouncement/{gUserId}.
        /// </summary>
        public async Task<Announcemants[]> GetAllAnnouncements()
        {
            Announcemants[] oAnnouncemants = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/GetAllAnnouncement/" + Common.gUserId);
                oAnnouncemants = JsonConvert.DeserializeObject<Announcemants[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oAnnouncemants;

        }
        /// <summary>
        /// Requests AllGroup records from the TalleTra route; GetDmsGroups asks a different route
        /// and yields a different type.
        /// </summary>
        public async Task<AllGroup[]> GetAllGroups()
        {
            AllGroup[] oAllGroup = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/GetAllDMSGroup");
                oAllGroup = JsonConvert.DeserializeObject<AllGroup[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oAllGroup;

        }
        /// <summary>
        /// Asks getByAttendanceId for the id passed as UserId, not for Common.gUserId, and returns
        /// the records as an array.
        /// </summary>
        public async Task<Attendences[]> GetAttendenceLastRecord(int UserId)
        {
            Attendences[] oAttendences = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/DMS/getByAttendanceId/" + UserId);
                oAttendences = JsonConvert.DeserializeObject<Attendences[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oAttendences;

        }
        /// <summary>
        /// Appends no user id to this route, unlike the calls that add Common.gUserId, so the URL
        /// is the same on every call.
        /// </summary>
        public async Task<Classifiers[]> GetClassifiersByUserId()
        {
            Classifiers[] oClassifiers = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/DMS/getClassifiedsByUserId");
                oClassifiers = JsonConvert.DeserializeObject<Classifiers[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oClassifiers;

        }
        /// <summary>
        /// Built the same way as GetClassifiersByUserId but against getClassifiedsByStatus; no
        /// status value is sent.
        /// </summary>
        public async Task<Classifiers[]> GetClassifiersByStatus()
        {
            Classifiers[] oClassifiers = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/DMS/getClassifiedsByStatus");
                oClassifiers = JsonConvert.DeserializeObject<Classifiers[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oClassifiers;

        }
        /// <summary>
        /// The id is nullable, and a null concatenates as an empty string, so the request then goes
        /// to getSubClassifiedsByClassifiedId/ with nothing after the slash.
        /// </summary>
        public async Task<SubClassifiers[]> getSubClassifiresByClassifiersId(int? iClassifiersID)
        {
            SubClassifiers[] colSubClassfiers = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/DMS/getSubClassifiedsByClassifiedId/" + iClassifiersID);
                colSubClassfiers = JsonConvert.DeserializeObject<SubClassifiers[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return colSubClassfiers;

        }
        /// <summary>
        /// Returns all attendance records of userId from getAttendanceByUserId, a different route
        /// from GetAttendenceLastRecord.
        /// </summary>
        public async Task<Attendences[]> getAllAttendence(int userId)
        {
            Attendences[] colAttendences = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/DMS/getAttendanceByUserId/" + userId);
                colAttendences = JsonConvert.DeserializeObject<Attendences[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return colAttendences;

        }
        /// <summary>
        /// Returns a single LoginStatus, not an array, for the user id placed in the path.
        /// </summary>
        public async Task<LoginStatus> getUserDetailsByUserID(int userId)
        {
            LoginStatus oLoginStatus = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/DMS/getUserDetailsByUserId/" + userId);
                oLoginStatus = JsonConvert.DeserializeObject<LoginStatus>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return oLoginStatus;

        }
        /// <summary>
        /// The only method here that returns a List rather than an array. On failure it still gives
        /// null, not an empty list.
        /// </summary>
        public async Task<List<RequestSubjectMaster>> RequestSubjectMasterData()
        {
            List<RequestSubjectMaster> requestSubjectMaster = null;
            try
            {

                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/TalleTra/RequestSubjectMasterData");
                requestSubjectMaster = JsonConvert.DeserializeObject<List<RequestSubjectMaster>>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);

            }
            catch (Exception Ex) { }

            return requestSubjectMaster;

        }
        /// <summary>
        /// userId is nullable, so a null id yields a path ending in GetAlljobCareersByUserId/ with
        /// nothing after it.
        /// </summary>
        public async Task<R_JobCareers[]> GetJobCareers(int? userId)
        {
            R_JobCareers[] r_JobCareers = null;
            try
            {
                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/HR/GetAlljobCareersByUserId/" + userId);
                r_JobCareers = JsonConvert.DeserializeObject<R_JobCareers[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);
            }
            catch (Exception Ex) { }
            return r_JobCareers;

        }
        public async Task<R_DMSGroups[]> GetDmsGroups()
        {
            R_DMSGroups[] r_DMSGroups = null;
            try
            {
                HttpClient oHttpClient = new HttpClient();
                HttpResponseMessage oHttpResponseMessage = null;
                // This uses the "api/HR" route prefix and is separate from GetAllGroups, which
                // calls "api/TalleTra/GetAllDMSGroup".
                oHttpResponseMessage = await oHttpClient.GetAsync(Common.gApplicationURL + "api/HR/GetAllDMSGroups");
                r_DMSGroups = JsonConvert.DeserializeObject<R_DMSGroups[]>(oHttpResponseMessage.Content.ReadAsStringAsync().Result);
            }
            catch (Exception Ex) { }
            return r_DMSGroups;

        }

    }

}
