/*
 * Picks a template per item: Temp1 when RewardsFAQs.Attributed is true, Temp2 otherwise; an item
 * that is null or not a RewardsFAQs throws.
 */
using SELLEZO.Models.Profile;
using Xamarin.Forms;

namespace SELLEZO.Views.Help.DataTemplates
{
    public class FAQTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Temp1 { get; set; }
        public DataTemplate Temp2 { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var FAQA = (RewardsFAQs)item;

            if (!FAQA.Attributed)

                return Temp2;
            else
                return Temp1;
        }
    }
}
