/*
 * Chooses the same template for every item from the main page width alone: a width of 320 or less
 * gives Default320, and 321 or more gives Default.
 */
using Xamarin.Forms;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.QualifyingProducts
{
    public class QualifyingProductDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Default { get; set; }
        public DataTemplate Default320 { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var width = Application.Current.MainPage.Width;
            return width <= 320 ? Default320 : Default;
        }
    }
}
