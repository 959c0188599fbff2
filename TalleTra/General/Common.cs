using System;

namespace TalleTra.General
{
    /// <summary>
    /// App-wide settings and the signed-in employee, set at sign-in and read by every page.
    /// </summary>
    public static class Common
    {
        // The backend's address, ending in '/'; the TALLETRA_URL setting or the host overrides it.
        public static string gApplicationURL = Environment.GetEnvironmentVariable("TALLETRA_URL") ?? "http://localhost:5080/";
        public static string gApplicationName = "TalleTra";
        public static string gApplicationColorCode = "#F0B61A";

        public static int gUserId;
        public static string gEmail;
        public static string gEmployeeName;
        public static string gMobileNo;
        public static string gEmpCode;
        public static string gEmpID;
        public static string gCompanyName;
        public static string gDesignation;
        public static DateTime? gDOB;
        public static string gFilePath;

        public const string StatusNew = "New";
        public const string StatusAccepted = "Accepted";
        public const string StatusPartialCompleted = "Partially completed";
        public const string StatusCompleted = "Completed";
        public const string StatusReject = "Rejected";

        public const string SingleOptionName = "Single Option";
        public const string RangeOptionName = "Range";
        public const string OpenTextName = "Open Text";
    }
}
