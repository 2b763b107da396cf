// Stands in for Mono.Android's Android.Views (View, ViewGroup, Window, layout params, drag, flags and enums).
// Views keep their state as plain properties; nothing is measured or drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context baseContext) : base(baseContext) { }
    }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
        FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613,
    }

    [Flags]
    public enum SystemUiFlags { Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LightStatusBar = 8192 }

    [Flags]
    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    [Flags]
    public enum WindowManagerFlags { TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = -2147483648, Fullscreen = 1024, KeepScreenOn = 128 }

    public enum LayoutInDisplayCutoutMode { Default = 0, ShortEdges = 1, Never = 2, Always = 3 }

    public enum DragAction { Started = 1, Location = 2, Drop = 3, Ended = 4, Entered = 5, Exited = 6 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        public float GetX() => X;
        public float GetY() => Y;
        public float X { get; set; }
        public float Y { get; set; }
    }

    public sealed class DragEvent : Java.Lang.Object
    {
        public DragEvent(DragAction action, Java.Lang.Object localState) { Action = action; LocalState = localState; }
        public DragAction Action { get; }
        public Java.Lang.Object LocalState { get; }
    }

    /// <summary>A view: its state only.</summary>
    public class View : Java.Lang.Object
    {
        IOnDragListener dragListener;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.App.Application.Context.Resources;
        public ViewGroup Parent { get; internal set; }
        public int Id { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewStates Visibility { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Alpha { get; set; } = 1;
        public float Elevation { get; set; }
        public bool Enabled { get; set; } = true;
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Drawable Background { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public int Width { get; protected set; }
        public int Height { get; protected set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Android.Graphics.Color OutlineSpotShadowColor { get; private set; }

        public void SetBackground(Drawable background) => Background = background;
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new ResourceDrawable(resid);
        public void SetElevation(float elevation) => Elevation = elevation;
        public void SetOutlineSpotShadowColor(Android.Graphics.Color color) => OutlineSpotShadowColor = color;

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        public void SetOnDragListener(IOnDragListener listener) => dragListener = listener;

        /// <summary>Hands a drag event to the listener, as the system does while something is dragged over the view.</summary>
        public bool DispatchDragEvent(DragEvent e) => dragListener?.OnDrag(this, e) ?? false;

        /// <summary>
        /// Only this view's own listener gets the Started event, and the result is true whatever
        /// that listener returns; Android sends DRAG_STARTED to every view in the window and
        /// returns false when the drag cannot start.
        /// </summary>
        public bool StartDragAndDrop(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
            => DispatchDragEvent(new DragEvent(DragAction.Started, myLocalState)) || true;

        [Obsolete]
        public bool StartDrag(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
            => StartDragAndDrop(data, shadowBuilder, myLocalState, flags);

        public virtual bool OnTouchEvent(MotionEvent e) => false;
        /// <summary>
        /// Both do nothing here, since nothing is drawn or measured; on Android they schedule a
        /// redraw and a layout pass.
        /// </summary>
        public void Invalidate() { }
        public void RequestLayout() { }
        /// <summary>
        /// Only Width and Height are set from the edges, e.g. Layout(10, 0, 110, 50) gives 100 by
        /// 50; Android also stores the position and calls OnLayout.
        /// </summary>
        public void Layout(int l, int t, int r, int b) { Width = r - l; Height = b - t; }

        public bool Post(Action action) { Xamarin.Forms.Platform.Android.MainLooper.Post(action); return true; }

        public interface IOnDragListener : Android.Runtime.IJavaObject
        {
            bool OnDrag(View v, DragEvent e);
        }

        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder(View view) { View = view; }
            public View View { get; }
        }
    }

    /// <summary>A view holding child views.</summary>
    public abstract class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            child.Parent = this;
            if (index < 0) children.Add(child); else children.Insert(index, child);
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public virtual void RemoveView(View view)
        {
            if (view != null && children.Remove(view)) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        protected abstract void OnLayout(bool changed, int l, int t, int r, int b);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            /// <summary>
            /// A null source gives WrapContent for both sizes here, where Android throws on a null
            /// source.
            /// </summary>
            public LayoutParams(LayoutParams source) : this(source?.Width ?? WrapContent, source?.Height ?? WrapContent) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) { }
        public LayoutInDisplayCutoutMode LayoutInDisplayCutoutMode { get; set; }
        public WindowManagerFlags Flags { get; set; }
    }

    /// <summary>The activity's window: flags, status bar color and the decor view.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context) { DecorView = new Android.Widget.FrameLayout(context); }

        public WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        public View DecorView { get; }
        public Android.Graphics.Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetStatusBarColor(Android.Graphics.Color color) => StatusBarColor = color;
        /// <summary>
        /// The mode is ignored here; Android stores it in the window's attributes.
        /// </summary>
        public void SetSoftInputMode(int mode) { }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }
}
