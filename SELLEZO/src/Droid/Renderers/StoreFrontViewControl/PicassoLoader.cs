/*
 * Adapts Picasso to the storefront library's image loader interface. PicassoLoader is a singleton
 * created on first request. It wraps each library target in an ImgTarget, records it in a map
 * keyed by the library target, and starts the Picasso request into it. The map keeps the ImgTarget
 * referenced while its request runs and lets CancelTarget find it. When a load ends, ImgTarget
 * forwards the result and removes its own entry.
 */
using Com.Garroza.Sfml.Helpers;
using static Com.Garroza.Sfml.Helpers.ImageLoader;
using Java.Interop;
using Square.Picasso;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace SELLEZO.Droid.Renderers.StoreFrontViewControl
{
    public class ImgTarget : Java.Lang.Object, ITarget
    {
        private Dictionary<ImageLoader.IImageTarget, ITarget> mTargetMap;
        private ImageLoader.IImageTarget target;

        public ImgTarget(System.Collections.Generic.Dictionary<IImageTarget, Square.Picasso.ITarget> mTargetMap, IImageTarget target)
        {
            this.mTargetMap = mTargetMap;
            this.target = target;
        }

        public void OnBitmapFailed(Drawable errorDrawable)
        {
            this.target.OnBitmapFailed();
            // Removes the entry only if it still points to this instance; if the same library
            // target was requested again, the newer ImgTarget stays mapped and its request can
            // still be cancelled.
            if (this.mTargetMap.TryGetValue(this.target, out ITarget current) && object.ReferenceEquals(current, this))
                this.mTargetMap.Remove(this.target);
        }

        public void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom loadedFrom)
        {
            this.target.OnBitmapLoaded(bitmap);
            if (this.mTargetMap.TryGetValue(this.target, out ITarget current) && object.ReferenceEquals(current, this))
                this.mTargetMap.Remove(this.target);
        }

        /// <summary>
        /// Placeholders are not forwarded to the library target.
        /// </summary>
        public void OnPrepareLoad(Drawable placeHolderDrawable)
        {
        }
    }



    public class PicassoLoader
        : Java.Lang.Object,ImageLoader.ILoader

    {
        private System.Collections.Generic.Dictionary<ImageLoader.IImageTarget, Square.Picasso.ITarget> mTargetMap;

        private PicassoLoader()
        {
            mTargetMap = new System.Collections.Generic.Dictionary<ImageLoader.IImageTarget, Square.Picasso.ITarget>();
        }

        private static PicassoLoader mPicassoLoader;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILoader getPicassoLoader()
        {
            if (mPicassoLoader == null)
            {
                mPicassoLoader = new PicassoLoader();
            }
            return mPicassoLoader;
        }
        public void LoadInto(string url, ImageLoader.IImageTarget target)
        {
            // A new wrapper is made on every call, even for a target already in the map.
            ITarget imageTarget = new ImgTarget(mTargetMap, target);
            if (mTargetMap.ContainsKey(target))
            {
                // After the entry is replaced, completion of an earlier request for this target no
                // longer removes it, because of the identity check in ImgTarget.
                mTargetMap[target] = imageTarget;
            }
            else
            {
                mTargetMap.Add(target, imageTarget);
            }
            // The entry is recorded before the request starts, so any completion, however soon it
            // arrives, finds the entry to remove.
            Picasso.With(global::Android.App.Application.Context)
                   .Load(url)
                   .Into(imageTarget);
        }

        public void CancelTarget(ImageLoader.IImageTarget target)
        {
            // Only targets with an entry are cancelled, and unknown targets are ignored. The entry
            // is removed once cancelled.
            if (mTargetMap.ContainsKey(target))
            {
                ITarget iTarget = mTargetMap[target];
                // A null entry returns early and stays in the map.
                if (iTarget == null)
                {
                    return;
                }
                Picasso.With(global::Android.App.Application.Context)
                     .CancelRequest(iTarget);
                mTargetMap.Remove(target);
            }
        }
    }
}
