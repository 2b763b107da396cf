/*
 * Content view code-behind; the constructor loads the XAML-declared layout and adds no logic.
 */
using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.ViewModels;
using Xamarin.Forms;

namespace SELLEZO.Views.Savings
{
    public partial class WeeklyAdView : ContentView
    {
        public WeeklyAdView()
        {
            InitializeComponent();
        }
    }
}
