using SELLEZO.Models.ListStarters;

namespace SELLEZO.Views.ListStarters
{
    /// <summary>
    /// The list starter details as Android opens them: the same page as ListStarterDetailView.
    /// </summary>
    public class ListStarterDetailViewAndroid : ListStarterDetailView
    {
        public ListStarterDetailViewAndroid(ListStarterDisplay listStarter) : base(listStarter)
        {
        }
    }
}
