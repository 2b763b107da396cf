// Stands in for the Garroza SFML binding's item types (Com.Garroza.Sfml.Components): ItemAttributes, SFSourceArea and
// StorefrontItemAtomViewHolder with its click listener. Nothing makes them here, since no storefront is drawn.
using System;
using Android.Runtime;

namespace Com.Garroza.Sfml.Components
{
    /// <summary>The attributes of a storefront item.</summary>
    [Register("com/garroza/sfml/components/ItemAttributes", DoNotGenerateAcw = true)]
    public class ItemAttributes : Java.Lang.Object
    {
        protected ItemAttributes(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string ItemId { get; protected set; }
    }

    /// <summary>A tappable area of the storefront image.</summary>
    [Register("com/garroza/sfml/components/SFSourceArea", DoNotGenerateAcw = true)]
    public class SFSourceArea : Java.Lang.Object
    {
        protected SFSourceArea(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ItemAttributes ItemAttributes { get; protected set; }
    }

    /// <summary>The view holder of one item atom (hero item).</summary>
    [Register("com/garroza/sfml/components/StorefrontItemAtomViewHolder", DoNotGenerateAcw = true)]
    public class StorefrontItemAtomViewHolder : Java.Lang.Object
    {
        protected StorefrontItemAtomViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ItemAttributes ItemAttributes { get; protected set; }

        public interface IItemAtomClickListener : IJavaObject
        {
            void OnItemAtomClick(StorefrontItemAtomViewHolder holder);
            bool OnItemAtomLongClick(StorefrontItemAtomViewHolder holder);
        }
    }
}
