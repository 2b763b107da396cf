/*
 * Backs the loading page: it copies the image URL from saved preferences and starts a background
 * task that loads cached promotion banners and, when any exist, fetches personalized tiles. The
 * task is not awaited, so the constructor returns before any of that work finishes.
 */
using System;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Models;
using System.Threading.Tasks;
using SELLEZO.Views.Tutorials;
using SELLEZO.Settings;
using SELLEZO.Views.Help;
using SELLEZO.Data;
using SELLEZO.Localization;
using SELLEZO.Services;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.ViewModels.ATTPrompt;

namespace SELLEZO.ViewModels
{
    class LoadingPageViewModel : BaseViewModel
    {
        public LoadingPageViewModel()
        {
            loadingImageUrl = PreferencesSettings.ImageUrl;
            Task.Run(async () =>
            {
                // The flag is checked again after the await because it may change while the cached
                // collection loads; both checks must pass and the list must be non-empty before
                // the tiles request runs.
                if (HTTPStrings.MyPromoBanners)
                {
                    var list = await DependencyService.Get<ISSLCachingService>()
                        .GetCollectionAsync<PromoBannerModel>("GetRewardsPromotions", null, 7);
                    if (list.Count > 0 && HTTPStrings.MyPromoBanners)
                    {
                       
                             RestServices _RestServices = new RestServices();
                                     await _RestServices.GetPersonalizedTiles();
                    }
                }
            });

        }
        private string loadingImageUrl;
        /// <summary>
        /// Both setters raise a change notice on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public string LoadingImageUrl
        {
            get
            {
                return loadingImageUrl;
            }
            set
            {
                loadingImageUrl = value;
                NotifyPropertyChanged(nameof(LoadingImageUrl));
            }
        }
        private string loadingLabel = string.Empty;
        public string LoadingLabel
        {
            get
            {
                return loadingLabel;
            }
            set
            {
                loadingLabel = value;
                NotifyPropertyChanged(nameof(LoadingLabel));
            }
        }
    }
}
