/*
 * Chooses the row template from the main page width, not from the item, and reads the width each
 * time a template is picked: a width of 320 gets Default320, while 321 gets Default.
 */
using Xamarin.Forms;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    public class SSLListDetailTemplateSelector : DataTemplateSelector
    {
        public DataTemplate Default { get; set; }
        public DataTemplate Default320 { get; set; }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (Application.Current.MainPage.Width <= 320)
            {
                return Default320;
            }

            return Default;
        }
    }
}
