// Stand-in for TalleTra's backend, which can't be had: every route that PullService and
// PushService call, on state loaded at start from seed.json and files/ beside it. Dates in the
// seed are written "@N": N days from now.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using TalleTra.Model;

namespace Server
{
    public class User : LoginStatus
    {
        public string LoginName { get; set; }
        public string Password { get; set; }
    }

    public class Survey
    {
        public int ServeyID { get; set; }
        public string ServeyName { get; set; }
        public string CategoryName { get; set; }
        public string RequestedBy { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class Invitation
    {
        public int SurveyInvetoryID { get; set; }
        public int ServeyID { get; set; }
        public int SPersonId { get; set; }
        public string SurveyInventoriesStatus { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime SurveyUpdatedDate { get; set; }
        public List<R_Surveyanswerinventories> Answers { get; set; } = new List<R_Surveyanswerinventories>();
    }

    /// <summary>
    /// Everything the backend knows; reads filter it, writes change it.
    /// </summary>
    public class State
    {
        public List<User> Users { get; set; }
        public List<Survey> Surveys { get; set; }
        public List<SurveyQuestions> Questions { get; set; }
        public List<Invitation> Invitations { get; set; }
        public List<Announcemants> Announcements { get; set; }
        public List<IMSFiles> Files { get; set; }
        public List<R_JobCareers> Jobs { get; set; }
        public List<AllGroup> Groups { get; set; }
        public List<Classifiers> Classifieds { get; set; }
        public List<SubClassifiers> SubClassifieds { get; set; }
        public List<RequestSubjectMaster> RequestSubjects { get; set; }
        public List<OpenTextOptions> OpenTextOptions { get; set; }
        public List<Attendences> Attendances { get; set; }
        public Dictionary<string, string> StoredFiles { get; set; }
        public Dictionary<string, byte[]> FileContents { get; } = new Dictionary<string, byte[]>();
        public List<RegistrationSave> Registrations { get; } = new List<RegistrationSave>();
        public List<string> PasswordRequests { get; } = new List<string>();
        public List<R_Letters> Letters { get; } = new List<R_Letters>();
        public List<R_HRSuggetions> Suggestions { get; } = new List<R_HRSuggetions>();

        public static State Load(string sFolder)
        {
            string sJson = Regex.Replace(File.ReadAllText(Path.Combine(sFolder, "seed.json")), "\"@(-?[0-9.]+)\"",
                m => "\"" + DateTime.Now.AddDays(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToString("s") + "\"");
            State oState = JsonSerializer.Deserialize<State>(sJson);
            foreach (var oPair in oState.StoredFiles)
            {
                oState.FileContents[oPair.Key] = File.ReadAllBytes(Path.Combine(sFolder, "files", oPair.Value));
            }
            return oState;
        }
    }

    public static class Backend
    {
        static readonly APIStaus Success = new APIStaus { Message = "Success" };

        /// <summary>
        /// The backend on 127.0.0.1 at that port (0 takes a free one), with its state.
        /// </summary>
        public static WebApplication Create(int iPort, State oState)
        {
            WebApplicationBuilder oBuilder = WebApplication.CreateSlimBuilder();
            oBuilder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            oBuilder.Services.AddSingleton(oState);
            WebApplication app = oBuilder.Build();
            app.Urls.Add("http://127.0.0.1:" + iPort);
            State s = oState;

            app.MapPost("api/TalleTra/Login", (LoginDetails o) =>
            {
                User oUser = s.Users.FirstOrDefault(u => string.Equals(u.LoginName, o.LoginName, StringComparison.OrdinalIgnoreCase));
                if (oUser == null) return new LoginStatus { Message = "User name not found." };
                if (oUser.Password != o.Password) return new LoginStatus { Message = "Password is incorrect." };
                return Details(oUser);
            });
            app.MapPost("api/TalleTra/ForgotPassword", (ForgotDetails o) =>
            {
                if (!s.Users.Any(u => string.Equals(u.Email, o.ForgetPassWordEmail, StringComparison.OrdinalIgnoreCase)))
                    return new RegistrationSaveStatus { Message = "This e-mail address is not registered." };
                s.PasswordRequests.Add(o.ForgetPassWordEmail);
                return new RegistrationSaveStatus { Message = "Success" };
            });
            app.MapPost("api/TalleTra/SaveRegistration", (RegistrationSave o) =>
            {
                s.Registrations.Add(o);
                return new RegistrationSaveStatus { Message = "Success" };
            });
            app.MapGet("api/DMS/getUserDetailsByUserId/{userId}", (string userId) => Details(s.Users.FirstOrDefault(u => u.UserId == userId)));

            app.MapGet("api/TalleTra/getByUserId/{userId}", (int userId) =>
                from i in s.Invitations
                join v in s.Surveys on i.ServeyID equals v.ServeyID
                where i.SPersonId == userId
                select new SurveyDetails { ServeyID = v.ServeyID, SPersonId = i.SPersonId, ServeyName = v.ServeyName, CategoryName = v.CategoryName, RequestedBy = v.RequestedBy, SurveyInventoriesStatus = i.SurveyInventoriesStatus, CreatedDate = i.CreatedDate, SurveyUpdatedDate = i.SurveyUpdatedDate, EndDate = v.EndDate });
            app.MapGet("api/TalleTra/getBySurveyId/{surveyId}", (int surveyId) => s.Questions.Where(q => q.ServeyID == surveyId));
            app.MapGet("api/TalleTra/GetSurveyInviteesRecord/{surveyId}/{personId}", (int surveyId, int personId) =>
            {
                Invitation i = s.Invitations.FirstOrDefault(x => x.ServeyID == surveyId && x.SPersonId == personId);
                return i == null ? Results.NotFound() : Results.Ok(new SurveyInventaryIdGet { SurveyInvetoryID = i.SurveyInvetoryID, CreatedBy = i.CreatedBy, CreatedDate = i.CreatedDate });
            });
            app.MapGet("api/TalleTra/getBySurveyInvites/{inventoryId}", (int inventoryId) => s.Invitations.Where(i => i.SurveyInvetoryID == inventoryId).SelectMany(i => i.Answers));
            app.MapGet("api/TalleTra/GetAllTextdata", () => s.OpenTextOptions);
            app.MapPost("api/TalleTra/SaveSurveyAnswers", (SendAnswers o) =>
            {
                Invitation i = s.Invitations.FirstOrDefault(x => x.SurveyInvetoryID == o.R_SurveyInventories.SurveyInvetoryID);
                if (i == null) return new APIStaus { Message = "No such survey invitation." };
                i.SurveyInventoriesStatus = o.R_SurveyInventories.SurveyInventoriesStatus;
                i.SurveyUpdatedDate = DateTime.Now;
                foreach (R_Surveyanswerinventories a in o.R_SurveyAnswerInventories ?? new R_Surveyanswerinventories[0])
                {
                    i.Answers.RemoveAll(x => x.QuestionCode == a.QuestionCode);
                    i.Answers.Add(a);
                }
                return Success;
            });

            app.MapGet("api/TalleTra/GetAllAnnouncement/{userId}", (int userId) => s.Announcements.Where(a => a.UserId == userId));
            app.MapPost("api/TalleTra/UpdateAnnouncementStatus", (Announcemants o) => Mark(s.Announcements.Where(a => a.AID == o.AID && a.UserId == o.UserId), a => a.UserMobileStatus = o.UserMobileStatus));
            app.MapGet("api/Buget/GetAllFilesDetails/{userId}/Policies", (int userId) => s.Files.Where(f => f.UserId == userId));
            app.MapPost("api/Buget/UpdateFileStatus", (IMSFiles o) => Mark(s.Files.Where(f => f.AutoCodeGeneration == o.AutoCodeGeneration && f.UserId == o.UserId), f => f.UserMobileStatus = o.UserMobileStatus));
            app.MapGet("api/HR/GetAlljobCareersByUserId/{userId}", (int userId) => s.Jobs.Where(j => j.UserId == userId));
            app.MapPost("api/HR/UpdateJobCareerStatus", (R_JobCareers o) => Mark(s.Jobs.Where(j => j.AutoCodeGeneration == o.AutoCodeGeneration && j.UserId == o.UserId), j => j.UserMobileStatus = o.UserMobileStatus));
            app.MapPost("api/Buget/GetFileInBase64", (PDFDataInBase64 o) =>
                new APIStaus { Message = s.FileContents.TryGetValue(o.FolderPath + o.Field, out byte[] colBytes) ? Convert.ToBase64String(colBytes) : "" });

            app.MapGet("api/TalleTra/GetAllDMSGroup", () => s.Groups);
            app.MapGet("api/HR/GetAllDMSGroups", () => s.Groups.Select(g => new R_DMSGroups { DMSGroupId = g.DMSGroupId, Name = g.Name }));
            app.MapGet("api/DMS/getClassifiedsByUserId", () => s.Classifieds);
            app.MapGet("api/DMS/getClassifiedsByStatus", () => s.Classifieds.Where(c => c.Status == "Published"));
            app.MapGet("api/DMS/getSubClassifiedsByClassifiedId/{id}", (int id) => s.SubClassifieds.Where(c => c.ClassifiedsId == id));
            app.MapPost("api/DMS/UploadImage", (ImageUpload o) =>
            {
                s.FileContents["EAMDOCS/Classifieds/" + o.Field] = Convert.FromBase64String(o.Base64DataUrl);
                return new ImageUpload { Field = o.Field };
            });
            app.MapPost("api/DMS/SaveClassifieds", (RootClassifiers o) =>
            {
                Classifiers c = o.R_Classifieds;
                c.ClassifiedsId = s.Classifieds.Max(x => x.ClassifiedsId ?? 0) + 1;
                c.Code = "CLS-" + c.ClassifiedsId;
                c.Name = s.Groups.FirstOrDefault(g => g.DMSGroupId == c.DMSGroupId)?.Name;
                s.Classifieds.Add(c);
                foreach (SubClassifiers oSub in o.R_SubClassifieds ?? new SubClassifiers[0])
                {
                    oSub.ClassifiedsId = c.ClassifiedsId;
                    s.SubClassifieds.Add(oSub);
                }
                return Success;
            });

            app.MapGet("api/TalleTra/RequestSubjectMasterData", () => s.RequestSubjects);
            app.MapPost("api/HR/SaveLetters", (R_Letters o) => Keep(s.Letters, o));
            app.MapPost("api/HR/SaveSuggestions", (R_HRSuggetions o) => Keep(s.Suggestions, o));

            app.MapGet("api/DMS/getByAttendanceId/{userId}", (string userId) => s.Attendances.Where(a => a.UserId == userId).OrderByDescending(a => a.TimeIn).Take(1));
            app.MapGet("api/DMS/getAttendanceByUserId/{userId}", (string userId) => s.Attendances.Where(a => a.UserId == userId));
            app.MapPost("api/DMS/SaveAttendance", (Attendences o) =>
            {
                if (o.MobileStatus == "U")
                {
                    s.Attendances.RemoveAll(a => a.AttendanceId == o.AttendanceId);
                }
                else
                {
                    o.AttendanceId = s.Attendances.Select(a => a.AttendanceId).DefaultIfEmpty().Max() + 1;
                }
                s.Attendances.Add(o);
                return Success;
            });
            return app;
        }

        static LoginStatus Details(User oUser) => oUser == null ? null : new LoginStatus
        {
            Message = "Success", UserId = oUser.UserId, Email = oUser.Email, EmployeeName = oUser.EmployeeName, MobileNo = oUser.MobileNo,
            EmployeeCode = oUser.EmployeeCode, EmployeeID = oUser.EmployeeID, CompanyName = oUser.CompanyName, DesignationName = oUser.DesignationName, EmployeeDOB = oUser.EmployeeDOB
        };

        static APIStaus Mark<T>(IEnumerable<T> colItems, Action<T> oChange)
        {
            List<T> colFound = colItems.ToList();
            colFound.ForEach(oChange);
            return colFound.Count > 0 ? Success : new APIStaus { Message = "Record not found." };
        }

        static APIStaus Keep<T>(List<T> colItems, T oItem)
        {
            colItems.Add(oItem);
            return Success;
        }
    }
}
