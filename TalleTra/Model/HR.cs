/*
 * Data shapes for the HR and document screens: files, announcements, job openings, groups,
 * attendance, letters and suggestions. PushService posts them as JSON to paths under api/Buget,
 * api/TalleTra, api/HR and api/DMS, and most replies are read as an APIStaus. None of them holds
 * logic, and each property name, spelling included, is the JSON key the backend sees.
 */
using System;

namespace TalleTra.Model
{
    public class IMSFolders
    {
    }

    /// <summary>
    /// Posted by PushService.UpdateStatus to api/Buget/UpdateFileStatus.
    /// </summary>
    public class IMSFiles
    {
        public string AutoCodeGeneration { get; set; }
        public int UserId { get; set; }
        public string UserMobileStatus { get; set; }
        public string HRFileType { get; set; }
        public string FileName { get; set; }
        public string FileDescription { get; set; }
        public string FileType { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ImageSource { get; set; }
    }

    /// <summary>
    /// Posted by UpdateStatusforAnnouncement. ADate is nullable but CreatedDate is not, so an unset
    /// CreatedDate goes out as DateTime.MinValue rather than null.
    /// </summary>
    public class Announcemants
    {
        public int AID { get; set; }
        public int UserId { get; set; }
        public string AutoCodeGeneration { get; set; }
        public string ATitle { get; set; }
        public string ADetails { get; set; }
        public DateTime? ADate { get; set; }
        public string Image1 { get; set; }
        public string FileType { get; set; }
        public string UserMobileStatus { get; set; }
        public string HRFileType { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ImageSource { get; set; }
    }

    /// <summary>
    /// Posted by UpdateStatusforJob to api/HR/UpdateJobCareerStatus; unlike IMSFiles and
    /// Announcemants, UserId and CreatedDate are nullable here.
    /// </summary>
    public class R_JobCareers
    {
        public int JobId { get; set; }
        public int? UserId { get; set; }
        public string AutoCodeGeneration { get; set; }
        public string JobTitle { get; set; }
        public string JobDescription { get; set; }
        public string MinRequire { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string UserMobileStatus { get; set; }
        public string HRFileType { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string ImageSource { get; set; }
    }

    public class AllGroup
    {
        public int DMSGroupId { get; set; }
        public string Name { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    /// <summary>
    /// Holds the same id and name as AllGroup, without CreatedDate.
    /// </summary>
    public class R_DMSGroups
    {
        public int DMSGroupId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Posted by SaveAndUpdateAttendence to api/DMS/SaveAttendance. UserId is a string here, and
    /// TimeIn and TimeOut cannot be null, so a TimeOut that was never set goes out as
    /// DateTime.MinValue.
    /// </summary>
    public class Attendences
    {
        public int AttendanceId { get; set; }
        public string UserId { get; set; }
        public string EmployeeID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string PDADevice { get; set; }
        public DateTime TimeIn { get; set; }
        public DateTime TimeOut { get; set; }
        public string TimeDiff { get; set; }
        public double StartLatitude { get; set; }
        public double StartLongitude { get; set; }
        public double EndLatitude { get; set; }
        public double EndLongitude { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string MobileStatus { get; set; }
    }

    public class RequestSubjectMaster
    {
        public string RequestSubjectName { get; set; }
    }

    /// <summary>
    /// Posted by pushLetters to api/HR/SaveLetters; CreatedBy is a string here, while ModifiedBy is
    /// an int.
    /// </summary>
    public class R_Letters
    {
        public int Folder_Id { get; set; }
        public string FileName { get; set; }
        public string FileDescription { get; set; }
        public string FileRefNo { get; set; }
        public int Filesize { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public int ModifiedVersion { get; set; }
        public string HRFileType { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string AutoCodeGeneration { get; set; }
        public string Bank { get; set; }
        public string Label1 { get; set; }
        public string Label2 { get; set; }
    }

    /// <summary>
    /// Posted by pushSuggestionss. SDate and CreatedDate are plain strings, so their format is
    /// whatever the caller writes, unlike the DateTime fields in the other classes.
    /// </summary>
    public class R_HRSuggetions
    {
        public string AutoCodeGeneration { get; set; }
        public string SuggestionsgivenBy { get; set; }
        public string STitle { get; set; }
        public string SDetails { get; set; }
        public string MobileStatus { get; set; }
        public string SDate { get; set; }
        public string CreatedDate { get; set; }
        public int CreatedBy { get; set; }
    }

    /// <summary>
    /// Asks for a stored file by name and folder; the reply's Message carries it as Base64.
    /// </summary>
    public class PDFDataInBase64
    {
        /// <summary>
        /// Posted by PushService.GetPDFInbase64Formate; if the request or the parse fails, the
        /// caller gets a null APIStaus instead of a Message.
        /// </summary>
        public string Field { get; set; }
        public string ApplicationType { get; set; }
        public string FolderPath { get; set; }
    }

    public class PdfDocEntity
    {
        public string FileName { get; set; }
        public string Url { get; set; }
    }
}
