/*
 * Content view whose layout and bindings are defined in its XAML; the code only loads that markup.
 */
using SELLEZO.Models.Profile;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Constants;

namespace SELLEZO.Views.Help.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FAQAttributedTemplate : ContentView
	{
		public FAQAttributedTemplate()
		{
			InitializeComponent();
		}
	}
}
