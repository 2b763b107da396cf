// Stands in for the Garroza SFML binding's storefront types (Com.Garroza.Sfml): StoreFront, SFMLHelper and
// StorefrontViewBuilder. No native view is drawn here: parsing keeps nothing to draw and the builder builds an empty view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Com.Garroza.Sfml.Components;
using Com.Garroza.Sfml.Helpers;
using Com.Garroza.Sfml.Views;

namespace Com.Garroza.Sfml
{
    /// <summary>A parsed storefront (flyer).</summary>
    [Register("com/garroza/sfml/StoreFront", DoNotGenerateAcw = true)]
    public class StoreFront : Java.Lang.Object
    {
        public StoreFront() { }
        protected StoreFront(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>The SFML parser, an injectable helper the app gets through HelperManager.GetService.</summary>
    [Register("com/garroza/sfml/SFMLHelper", DoNotGenerateAcw = true)]
    public class SFMLHelper : Com.Garroza.Injectablehelper.InjectableHelper
    {
        protected SFMLHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Reads the storefront source; with nothing to draw, the storefront keeps none of it.</summary>
        public virtual StoreFront ParseStorefront(System.IO.Stream source)
        {
            source?.CopyTo(System.IO.Stream.Null);
            return new StoreFront();
        }
    }

    /// <summary>Builds the storefront's view; the listeners and delegates are never called, since nothing is drawn.</summary>
    [Register("com/garroza/sfml/StorefrontViewBuilder", DoNotGenerateAcw = true)]
    public class StorefrontViewBuilder : Java.Lang.Object
    {
        readonly Context context;

        public StorefrontViewBuilder(Context context, StoreFront storeFront) { this.context = context; }

        public StorefrontViewBuilder SetAnalyticsManager(StorefrontAnalyticsManager manager) => this;
        public StorefrontViewBuilder SetAreaClickListener(SourceImageView.IOnAreaClickListener listener) => this;
        public StorefrontViewBuilder SetClipStateDelegate(SourceImageView.IClipStateDelegate clipStateDelegate) => this;
        public StorefrontViewBuilder SetMatchupDelegate(SourceImageView.IMatchupDelegate matchupDelegate) => this;
        public StorefrontViewBuilder SetItemAtomClickListener(StorefrontItemAtomViewHolder.IItemAtomClickListener listener) => this;
        public StorefrontViewBuilder SetItemAtomViewHolderStorage(IList<StorefrontItemAtomViewHolder> storage) => this;

        /// <summary>An empty zoomable view.</summary>
        public Android.Views.View Build() => new ZoomScrollView(context);
    }
}
