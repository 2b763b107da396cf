// Stands in for Mono.Android's Android.Widget (TextView family, compound buttons, layouts, list views and adapters,
// Toast) plus Android.Database.DataSetObserver. Widgets hold state; Toast.Show prints "[toast] text".
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextVariationEmailAddress = 32, TextVariationPassword = 128, TextFlagNoSuggestions = 524288, NumberFlagDecimal = 8192,
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public virtual string Text
        {
            get => text;
            set => text = value ?? "";
        }

        public ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);
        public float TextSize { get; set; } = 14;
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public float LetterSpacing { get; set; }
        public Typeface Typeface { get; set; } = Typeface.Default;
        public ImeAction ImeOptions { get; set; }
        public Android.Text.InputTypes InputType { get; set; } = Android.Text.InputTypes.ClassText;
        public int MaxLines { get; private set; } = int.MaxValue;
        public int Lines { get; private set; } = -1;
        public bool SingleLine { get; private set; }
        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1;
        public string ImeActionLabel { get; private set; }
        public int TextCursorDrawable { get; private set; }

        /// <summary>Raised by OnEditorAction (the keyboard's action key).</summary>
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);
        public void SetTextColor(ColorStateList colors) => TextColors = colors;
        /// <summary>
        /// SetHeight and SetWidth set the view's Height and Width at once here; Android fixes the
        /// minimum and maximum size, and the real size waits for layout.
        /// </summary>
        public void SetHeight(int pixels) => Height = pixels;
        public int MinHeight { get; private set; }
        public void SetMinHeight(int pixels) => MinHeight = pixels;
        public void SetWidth(int pixels) => Width = pixels;
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetLines(int lines) => Lines = lines;
        public void SetSingleLine(bool singleLine) => SingleLine = singleLine;
        public void SetLineSpacing(float add, float mult) { LineSpacingExtra = add; LineSpacingMultiplier = mult; }
        /// <summary>
        /// Ignored here; Android draws the shadow under the text.
        /// </summary>
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public void SetImeActionLabel(string label, ImeAction actionId) { ImeActionLabel = label; ImeOptions = actionId; }
        public void SetRawInputType(Android.Text.InputTypes type) => InputType = type;
        public void SetTextCursorDrawable(int drawable) => TextCursorDrawable = drawable;

        /// <summary>The keyboard's action key was pressed.</summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(false, this, actionCode, null);
            EditorAction?.Invoke(this, args);
            return args.Handled;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, TextView v, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public sealed class KeyEvent : Java.Lang.Object { }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public int SelectionStart { get; private set; }
        /// <summary>
        /// An index outside the text is clamped here, e.g. 9 on a 5-character text gives 5; Android
        /// throws IndexOutOfBoundsException.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = Math.Max(0, Math.Min(index, Text.Length));
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public Drawable ButtonDrawable { get; private set; }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Toggle() => Checked = !Checked;
        public void SetButtonDrawable(int resId) => ButtonDrawable = new ResourceDrawable(resId);
        public void SetButtonDrawable(Drawable drawable) => ButtonDrawable = drawable;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public int MaxWidth { get; private set; }
        public int MaxHeight { get; private set; }
        public void SetImageResource(int resId) => ImageResource = resId;
        /// <summary>
        /// Drawables and bitmaps are dropped here, and ImageResource keeps its last value; Android
        /// shows the image given.
        /// </summary>
        public void SetImageDrawable(Drawable drawable) { }
        public void SetImageBitmap(Bitmap bm) { }
        public void SetMaxHeight(int maxHeight) => MaxHeight = maxHeight;
        public void SetMaxWidth(int maxWidth) => MaxWidth = maxWidth;
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        /// <summary>
        /// Children are never placed here, as OnLayout does nothing; Android's FrameLayout
        /// positions each child.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public GravityFlags Gravity { get; set; }
        public Orientation Orientation { get; set; }

        public void SetVerticalGravity(GravityFlags verticalGravity) => Gravity = (Gravity & ~GravityFlags.FillVertical) | verticalGravity;

        /// <summary>
        /// Empty as in FrameLayout here; Android's LinearLayout lines the children up by
        /// Orientation and Weight.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
        }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    /// <summary>A short message at the bottom of the screen: Show prints "[toast] text".</summary>
    public class Toast : Java.Lang.Object
    {
        string text;

        public Toast(Context context) { Context = context; }

        public Context Context { get; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public GravityFlags Gravity { get; private set; } = GravityFlags.Bottom | GravityFlags.CenterHorizontal;

        public static Toast MakeText(Context context, string text, ToastLength duration) =>
            new Toast(context) { text = text, Duration = duration };

        public void SetText(string s) => text = s;
        /// <summary>
        /// The offsets are dropped here; Android keeps them with the gravity.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;

        /// <summary>Prints the toast's text: the text given, or the texts shown by its view.</summary>
        public void Show()
        {
            // Nothing appears on screen: the text from MakeText or SetText wins, else the
            // non-empty texts of the view tree, depth first, are joined by spaces; a toast with
            // neither prints only the prefix.
            var shown = text ?? string.Join(" ", TextsOf(View).Where(s => !string.IsNullOrEmpty(s)));
            Console.Out.WriteLine("[toast] " + shown);
        }

        /// <summary>
        /// Does nothing here, since Show prints at once; Android hides the toast.
        /// </summary>
        public void Cancel() { }

        static IEnumerable<string> TextsOf(View view)
        {
            if (view is TextView tv) yield return tv.Text;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var s in TextsOf(group.GetChildAt(i)))
                        yield return s;
        }
    }

    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface IWrapperListAdapter : IListAdapter
    {
        IListAdapter WrappedAdapter { get; }
    }

    /// <summary>Base of list adapters: keeps the registered observers and tells them of changes.</summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual void RegisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Remove(observer);
        public void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public IOnItemLongClickListener OnItemLongClickListener { get; set; }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public interface IOnItemLongClickListener : Android.Runtime.IJavaObject
        {
            bool OnItemLongClick(AdapterView parent, View view, int position, long id);
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }

        public event EventHandler<ScrollEventArgs> Scroll;

        /// <summary>Reports a scroll position, as the list does while it scrolls.</summary>
        public void OnScroll(int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            FirstVisiblePosition = firstVisibleItem;
            // Android sets these from layout and calls its scroll listener itself; here they
            // change only through this call, e.g. (3, 4, 20) gives first 3 and last 6.
            LastVisiblePosition = firstVisibleItem + visibleItemCount - 1;
            Scroll?.Invoke(this, new ScrollEventArgs(this, firstVisibleItem, visibleItemCount, totalItemCount));
        }

        public int FirstVisiblePosition { get; protected set; }
        public int LastVisiblePosition { get; protected set; } = -1;

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount;
            }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        public IListAdapter Adapter { get; set; }
        public int HeaderViewsCount { get; set; }

        public int GetPositionForView(View view)
        {
            for (var v = view; v != null; v = v.Parent)
                if (v.Parent == this)
                {
                    for (int i = 0; i < ChildCount; i++)
                        if (GetChildAt(i) == v) return FirstVisiblePosition + i;
                }
            return -1;
        }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
