/*
 * Data shapes for sign-in, password reset and registration, which PushService sends as JSON and
 * fills from the backend's JSON replies. None of them holds logic, and the property names are the
 * JSON keys.
 */
using System;

namespace TalleTra.Model
{
    public class LoginDetails
    {
        public string LoginName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// The reply to api/TalleTra/Login, carrying the employee details that Common keeps; UserId
    /// arrives here as a string, although Common.gUserId is an int.
    /// </summary>
    public class LoginStatus
    {
        public string Message { get; set; }
        public string UserId { get; set; }
        public string Email { get; set; }
        public string EmployeeName { get; set; }
        public string MobileNo { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeID { get; set; }
        public string CompanyName { get; set; }
        public string DesignationName { get; set; }
        public DateTime? EmployeeDOB { get; set; }
    }

    /// <summary>
    /// Posted to api/TalleTra/ForgotPassword, and the reply is read as a RegistrationSaveStatus.
    /// </summary>
    public class ForgotDetails
    {
        public string ForgetPassWordEmail { get; set; }
    }

    /// <summary>
    /// Posted to api/TalleTra/SaveRegistration; CustRegId and both Modified fields are nullable, so
    /// they go out as JSON null while unset.
    /// </summary>
    public class RegistrationSave
    {
        public int? CustRegId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string MobileNumber { get; set; }
        public string EMailAddress { get; set; }
        public bool CRStatus { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public string MobileStatus { get; set; }
    }

    public class RegistrationSaveStatus
    {
        public string Message { get; set; }
    }

    public class UserCompanyDetails
    {
    }
}
