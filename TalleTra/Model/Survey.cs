/*
 * Survey data. SurveyDetails describes a survey, SurveyQuestions carries one question with up to
 * twelve options plus the answer being given, and SendAnswers wraps one R_Surveyinventories header
 * with its R_Surveyanswerinventories lines for PushService.pushFillingQuestions. Only
 * SurveyQuestions holds logic: GetOptions and GetValues lay the twelve option slots and the twelve
 * answer slots out in the same A-to-L order, and SetAnswer loads a saved answer into the answer
 * slots according to AnswerType.
 */
using System;
using TalleTra.General;

namespace TalleTra.Model
{
    public class SurveyDetails
    {
        public int ServeyID { get; set; }
        public int SPersonId { get; set; }
        public string ServeyName { get; set; }
        public string CategoryName { get; set; }
        public string RequestedBy { get; set; }
        public string SurveyInventoriesStatus { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime SurveyUpdatedDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// A question with its options A to L; the ...Value members hold the answer being given.
    /// </summary>
    public class SurveyQuestions
    {
        public int ServeyID { get; set; }
        public string QuestionCode { get; set; }
        public string Question { get; set; }
        /// <summary>
        /// SetAnswer compares this with Common.SingleOptionName; every other value,
        /// Common.RangeOptionName and Common.OpenTextName among them, takes the single-text path
        /// into AnswerAValue.
        /// </summary>
        public string AnswerType { get; set; }
        public int RangeLimit { get; set; }
        public string AnswerA { get; set; }
        public string AnswerB { get; set; }
        public string AnswerC { get; set; }
        public string AnswerD { get; set; }
        public string AnswerE { get; set; }
        public string AnswerF { get; set; }
        public string AnswerG { get; set; }
        public string AnswerH { get; set; }
        public string AnswerI { get; set; }
        public string AnswerJ { get; set; }
        public string AnswerK { get; set; }
        public string AnswerL { get; set; }
        public string AnswerAValue { get; set; }
        public string AnswerBValue { get; set; }
        public string AnswerCValue { get; set; }
        public string AnswerDValue { get; set; }
        public string AnswerEValue { get; set; }
        public string AnswerFValue { get; set; }
        public string AnswerGValue { get; set; }
        public string AnswerHValue { get; set; }
        public string AnswerIValue { get; set; }
        public string AnswerJValue { get; set; }
        public string AnswerKValue { get; set; }
        public string AnswerLValue { get; set; }
        public bool AnswerFilledOrNot { get; set; }

        /// <summary>
        /// Index i here and in GetValues refers to the same option, from 0 for A to 11 for L. Each
        /// call builds a new array, so writing into the array changes no property.
        /// </summary>
        public string[] GetOptions() => new[] { AnswerA, AnswerB, AnswerC, AnswerD, AnswerE, AnswerF, AnswerG, AnswerH, AnswerI, AnswerJ, AnswerK, AnswerL };

        public string[] GetValues() => new[] { AnswerAValue, AnswerBValue, AnswerCValue, AnswerDValue, AnswerEValue, AnswerFValue, AnswerGValue, AnswerHValue, AnswerIValue, AnswerJValue, AnswerKValue, AnswerLValue };

        /// <summary>
        /// Takes a saved AnswerOption: a letter marks that option "Yes" and the others "No"; a
        /// text or scale answer goes to AnswerAValue. Null leaves the question unanswered.
        /// </summary>
        public void SetAnswer(string sAnswerOption)
        {
            // The comparison is an exact, ordinal string match, so a type written "single option"
            // in lower case counts as not single-option.
            if (AnswerType != Common.SingleOptionName)
            {
                // For example, a Range answer "7" lands in AnswerAValue, and the other eleven
                // value slots keep what they held.
                AnswerAValue = sAnswerOption;
                return;
            }
            // At most one slot becomes "Yes": "C" sets only AnswerCValue to "Yes", while null, a
            // lower-case "c" or any text other than A to L sets all twelve to "No".
            AnswerAValue = sAnswerOption == "A" ? "Yes" : "No";
            AnswerBValue = sAnswerOption == "B" ? "Yes" : "No";
            AnswerCValue = sAnswerOption == "C" ? "Yes" : "No";
            AnswerDValue = sAnswerOption == "D" ? "Yes" : "No";
            AnswerEValue = sAnswerOption == "E" ? "Yes" : "No";
            AnswerFValue = sAnswerOption == "F" ? "Yes" : "No";
            AnswerGValue = sAnswerOption == "G" ? "Yes" : "No";
            AnswerHValue = sAnswerOption == "H" ? "Yes" : "No";
            AnswerIValue = sAnswerOption == "I" ? "Yes" : "No";
            AnswerJValue = sAnswerOption == "J" ? "Yes" : "No";
            AnswerKValue = sAnswerOption == "K" ? "Yes" : "No";
            AnswerLValue = sAnswerOption == "L" ? "Yes" : "No";
        }
    }

    public class SurveyInventaryIdGet
    {
        public int SurveyInvetoryID { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    /// <summary>
    /// The header of a filled survey inside SendAnswers; its answer lines carry the same
    /// SurveyInvetoryID field.
    /// </summary>
    public class R_Surveyinventories
    {
        public int SurveyInvetoryID { get; set; }
        public int ServeyID { get; set; }
        public int SPersonID { get; set; }
        public string FilledStatus { get; set; }
        public string SurveyInventoriesStatus { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string MobileStatus { get; set; }
    }

    public class R_Surveyanswerinventories
    {
        public int SurveyInvetoryID { get; set; }
        public string QuestionCode { get; set; }
        /// <summary>
        /// The value SetAnswer takes back: a letter from A to L for a single-option question,
        /// otherwise the answer text itself.
        /// </summary>
        public string AnswerOption { get; set; }
        public bool Status { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class SendAnswers
    {
        /// <summary>
        /// These property names become the JSON keys R_SurveyInventories and
        /// R_SurveyAnswerInventories.
        /// </summary>
        public R_Surveyinventories R_SurveyInventories { get; set; }
        public R_Surveyanswerinventories[] R_SurveyAnswerInventories { get; set; }
    }

    public class OpenTextOptions
    {
        public int MaxCharacters { get; set; }
    }

    /// <summary>
    /// The reply shape most PushService calls share; a failed call gives a null APIStaus, not an
    /// empty Message.
    /// </summary>
    public class APIStaus
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// What frmHistoryPage shows for the range picked in its picker.
    /// </summary>
    public class PieChatData
    {
        public PieChatData(string sRange)
        {
            Range = sRange;
        }

        public string Range { get; set; }
    }
}
