/*
 * List of congratulation records together with a success flag and error message.
 */
using System.Collections.Generic;

namespace SELLEZO.Models.Rewards
{
    public class RewardsCongratsResponse
    {
        public List<RewardsCongratsData> mboCongratsDatas { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
