/*
 * A question's text paired with its answer text.
 */
namespace SELLEZO.Models.Profile
{
    public class Question
    {
        public string QuestionText { get; set; }
        public string Answer { get; set; }
    }
}
