/*
 * Plain data holders for a question: its text, answer type, answer and an array of options, each
 * with text, integer status and a RatioImga string.
 */
namespace TalleTra
{
    public class AcceptedQuestions
    {
        public string Question { get; set; }
        public string AnswerType { get; set; }
        public string Answer { get; set; }
        public AnswerOptions[] answerOptions { get; set; }
    }

    public class AnswerOptions
    {
        public string option { get; set; }
        public int status { get; set; }
        public string RatioImga { get; set; }
    }
}
