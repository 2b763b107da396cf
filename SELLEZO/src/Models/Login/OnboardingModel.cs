/*
 * Holds one onboarding page's image, headline and subheadline. It raises no change notifications,
 * so changes made after binding don't reach views.
 */
using Xamarin.Forms;

namespace SELLEZO.Models.Login
{
    public class OnboardingModel
    {
        public string Image
        {
            get;
            set;
        }
        public string Headline
        {
            get;
            set;
        }   
        public string subheadline
        {
            get;
            set;
        }
    }
}
