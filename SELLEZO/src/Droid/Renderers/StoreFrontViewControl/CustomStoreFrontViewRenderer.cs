/*
 * Hosts a storefront built from a downloaded document inside a native outer view, and turns taps
 * on it into a Forms command. The constructor registers the Picasso-backed loader as the library's
 * image loader and creates an analytics manager with this renderer as its listener. When the
 * element raises its source-changed event with a new value, RenderSFML downloads and parses the
 * document. It then swaps the old zoom view for a newly built one wired to this renderer's click
 * and clip callbacks, and sets the outer view as the native control. Area clicks and item clicks
 * both end in showItemDetails, which passes the item id to the element's Selected command.
 */
using System;
using Android.Content;
using Android.Views;
using SELLEZO.Controls;
using SELLEZO.Droid.Renderers.StoreFrontViewControl;
using SELLEZO.Helpers;
using Com.Garroza.Sfml;
using Com.Garroza.Sfml.Components;
using Com.Garroza.Sfml.Helpers;
using Com.Garroza.Sfml.Views;
using System.Windows.Input;
using System.Net.Http;
using System.Collections.Generic;
using Com.Garroza.Sfml.Wayfinder;
using Android.Graphics.Drawables;
using Android.Graphics;
using Square.Picasso;
using Java.Lang;
using System.Net.NetworkInformation;
using Com.Garroza.Injectablehelper;
using Java.Lang.Reflect;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CustomStoreFrontView), typeof(CustomStoreFrontViewRenderer))]
namespace SELLEZO.Droid.Renderers.StoreFrontViewControl
{
    public class CustomStoreFrontViewRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<CustomStoreFrontView,
        Android.View.WayfinderView>,
        ZoomScrollView.IOnZoomListener,
        StorefrontAnalyticsManager.IAnalyticsEventsListener,
        SourceImageView.IOnAreaClickListener,
        SourceImageView.IClipStateDelegate,
        SourceImageView.IMatchupDelegate,
        StorefrontItemAtomViewHolder.IItemAtomClickListener
    {
        StoreFront storeFrontx;
        Com.Garroza.Sfml.Helpers.StorefrontAnalyticsManager mManager;
        /// <summary>
        /// The same list is handed to every builder call as item view holder storage.
        /// </summary>
        private List<StorefrontItemAtomViewHolder> mHeroItems;
        ZoomScrollView mView;
        Android.View.WayfinderView outerView;
        /// <summary>
        /// Captured when a new element is attached; later changes to the element's Selected value
        /// are not seen here.
        /// </summary>
        ICommand SelectedCommand;
        public CustomStoreFrontViewRenderer(Android.Content.Context context) : base(context)
        {
            mHeroItems = new List<StorefrontItemAtomViewHolder>();
            // Stays the native control across renders; only its child zoom view is replaced.
            outerView = new Android.View.WayfinderView(context);
            Init();
        }

      


        /// <summary>
        /// Called from the constructor, so the image loader is set before any storefront is built.
        /// </summary>
        public void Init()
        {
            ((ImageLoader)HelperManager.GetService(Class.FromType(typeof(ImageLoader)))).SetImageLoader(PicassoLoader.getPicassoLoader());
            mManager = new StorefrontAnalyticsManager();
            mManager.SetAnalyticsEventListener(this);
        }

        public void ForceRemeasure()
        {
            
        }

        public void OnPanChange(bool p0, bool p1, float p2, float p3, float p4, float p5)
        {
            
        }

        public void OnStorefrontLoaded(StoreFront p0)
        {
            
        }

        public void OnStorefrontLoadError(Java.Lang.Exception p0)
        {
            
        }

        public void OnZoomChange(float p0)
        {
            
        }

        private void showItemDetails(ItemAttributes attributes)
        {
            try
            {
                // Null attributes or a null item id do nothing.
                if (attributes == null || attributes?.ItemId == null)
                    return;

                SelectedCommand?.Execute(attributes.ItemId);//Sending the Item id as the parameter of the command.

            }
            catch(System.Exception ex) { SELLEZO.Helpers.ErrorHelper.LoggingError(ex); }
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<CustomStoreFrontView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {

                // Rendering starts only from this event, so nothing is built until the source
                // changes.
                e.NewElement.SFMLSourceChaged += RenderSFML;
                SelectedCommand = e.NewElement.Selected;
            }
            else
            {
                if (e.OldElement != null)
                {
                    e.OldElement.SFMLSourceChaged -= RenderSFML;
                }
            }
        }

        public async void RenderSFML(object sender, EventArgs eventArgs)
        {
            // The event args are expected to be text-change args with the document URL in
            // NewTextValue.
            Xamarin.Forms.TextChangedEventArgs myEventArgs = (Xamarin.Forms.TextChangedEventArgs)eventArgs;
            // A repeat of the same URL does not download again.
            if (myEventArgs.OldTextValue != myEventArgs.NewTextValue)
            {
                try //The file or the URL is not always available.
                {
                    HttpClientHandler messageHandler = new HttpClientHandler();
                    var httpClient = new HttpClient(messageHandler);
                    // The response stream is awaited without blocking the calling thread. A
                    // failed request throws there and is logged by the catch.
                    var result = await httpClient.GetStreamAsync(myEventArgs.NewTextValue.ToString());
                    SFMLHelper helper = (SFMLHelper)HelperManager.GetService(Java.Lang.Class.FromType(typeof(SFMLHelper)));
                    // The previous zoom view is removed before the new one is built and added.
                    outerView.RemoveView(mView);
                    storeFrontx = helper.ParseStorefront(result);
                    // This renderer is passed as area, clip-state, matchup and item-click handler,
                    // so the callbacks below drive item selection and clipped icons.
                    ZoomScrollView tmp = (ZoomScrollView)new StorefrontViewBuilder(Context, storeFrontx)
                         .SetAnalyticsManager(mManager)
                         .SetAreaClickListener(this)
                         .SetClipStateDelegate(this)
                         .SetMatchupDelegate(this)
                         .SetItemAtomClickListener(this)
                         .SetItemAtomViewHolderStorage(mHeroItems)
                         .Build();
                    mView = tmp;
                    mManager.SetStorefrontView(mView);
                    outerView.AddView(mView);
                    // Called on every successful render, each time with the same outer view.
                    SetNativeControl(outerView);
                    mManager.SetStorefrontVisibility(true);
                }
                catch (System.Exception ex) { SELLEZO.Helpers.ErrorHelper.LoggingError(ex); }

            }
        }

        public void OnEngagedVisit()
        {
           
        }

        public void OnItemImpression(IList<ItemAttributes> p0)
        {
           
        }

        public void OnStorefrontOpen()
        {
           
        }

        public void OnWayfinderCategoriesVisibilityChange(bool p0, WayfinderCategory p1)
        {
        }

        public void OnWayfinderCategorySelected(WayfinderCategory p0)
        {
           
        }

        /// <summary>
        /// A click on an area without source data is ignored.
        /// </summary>
        public void OnAreaClicked(View p0, SFSourceArea p1)
        {
            if (p1 == null)
            {
                return;
            }
            showItemDetails(p1.ItemAttributes);
        }

        public void OnAreaLongPressed(View p0, SFSourceArea p1)
        {
        }

        public bool IsClipped(ItemAttributes p0)
        {
            return false;
        }

        public bool HasMatchup(ItemAttributes p0)
        {
            return false;
        }

        /// <summary>
        /// Because IsClipped returns false, this returns null for every item.
        /// </summary>
        public Drawable OverrideMatchupIcon(ItemAttributes p0)
        {
            if (this.IsClipped(p0))
            {
                return Resources.GetDrawable(Resource.Drawable.ic_flyersingle_clippedstate, null);
            }
            return null;
        }

        public void OnItemAtomClick(StorefrontItemAtomViewHolder p0)
        {
            showItemDetails(p0.ItemAttributes);
        }

        /// <summary>
        /// Returning true marks long presses on item atoms as handled, with no further action.
        /// </summary>
        public bool OnItemAtomLongClick(StorefrontItemAtomViewHolder p0)
        {
            return true;
        }
    }
}
