/*
 * Rewards FAQ entry whose answer may carry a link, with text before, within and after it, plus an
 * Attributed flag.
 */
namespace SELLEZO.Models.Profile
{
    public class RewardsFAQs
    {
        public string QuestionText { get; set; }

        public string Answer { get; set; }

        public string LinkText { get; set; }

        public string AfterLinkText { get; set; }

        public string Link { get; set; }

        public bool Attributed { get; set; }
    }
}
