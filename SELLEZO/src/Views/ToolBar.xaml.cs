/*
 * Code-behind that only builds the toolbar from its XAML layout.
 */
using Xamarin.Forms;

namespace SELLEZO.Views
{
	public partial class ToolBar : ContentView
	{
		public ToolBar ()
		{
			InitializeComponent ();
		}
	}
}
