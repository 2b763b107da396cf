/*
 * Picks a template for each item of a grouped product list. Non-groups and groups keyed "False"
 * get Empty, a group marked IsFirst gets FirstGroupHeader, and any other group gets Default.
 */
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    public class ProductGroupTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Default { get; set; }
        public DataTemplate FirstGroupHeader { get; set; }
        public DataTemplate Empty { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ObservableGroupCollection<string, ProductDisplay> group)
            {
                // This test comes before IsFirst, so a first group keyed "False" still gets Empty.
                if (group.Key == "False") return Empty;
                if (group.IsFirst) return FirstGroupHeader;
                return Default;
            }

            return Empty;
        }
    }
}
