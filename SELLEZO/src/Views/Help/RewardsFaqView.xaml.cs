/*
 * Content view built on CustomContentView that only loads its compiled XAML.
 */
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
namespace SELLEZO.Views.Help;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RewardsFaqView : CustomContentView
{
    public RewardsFaqView()
    {
        InitializeComponent();
    }
}
