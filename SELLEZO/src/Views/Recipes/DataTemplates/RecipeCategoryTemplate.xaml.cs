/*
 * Grid template that rebuilds a row of 24x24 icons in wrapLayout whenever its binding context
 * becomes a RecipeDisplay. It adds one icon per dietary category thumbnail, skipping any that
 * equal the backup URL. It then appends a final icon taken from wrapLayout's
 * MoreOptionImageSource.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.Recipes.DomainModels;

namespace SELLEZO.Views.Recipes.DataTemplates
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeCategoryTemplate : Grid
    {
        public RecipeCategoryTemplate()
        {            
            InitializeComponent();            
        }
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var context = this.BindingContext as RecipeDisplay;
            // A null or other-typed context leaves the existing icons untouched.
            if (context != null)
            {
                // Clearing first stops icons from an earlier context accumulating when the context
                // changes again.
                if(wrapLayout.Children?.Count > 0)
                {
                    wrapLayout.Children.Clear();
                }

                // A null or empty category list adds nothing, not even the trailing more-options
                // icon.
                if (context.RecipeDietaryCategoriesWithImage?.Count > 0)
                {
                    foreach (var category in context.RecipeDietaryCategoriesWithImage)
                    {
                        var imgSource = category.CategoryImageThumbnail;
                        // Any non-backup value must be an absolute URI string, or new Uri throws.
                        if (imgSource != Models.Recipes.RecipeCategory.CategoryImgBackupURL)
                        {
                            var img = new Image
                            {
                                Source = ImageSource.FromUri(new Uri(imgSource)),
                                HeightRequest = 24,
                                WidthRequest = 24,
                                Aspect = Aspect.AspectFit,
                                BackgroundColor = Color.Transparent
                            };

                            wrapLayout.Children.Add(img);
                        }                        
                    }

                    // Added after the loop, so it sits last even when every category was skipped.
                    Image imgew = new Image
                    {
                        Source = wrapLayout.MoreOptionImageSource,
                        HeightRequest = 24,
                        WidthRequest = 24,
                        Aspect = Aspect.AspectFit,
                        BackgroundColor = Color.Transparent
                    };

                    wrapLayout.Children.Add(imgew);
                }
            }
        }
    }   
}
