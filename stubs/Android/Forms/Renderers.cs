// Stands in for Xamarin.Forms.Platform.Android's renderer and effect bases (VisualElementRenderer, ViewRenderer,
// EntryRenderer, EditorRenderer, LabelRenderer, ListViewRenderer, BoxRenderer, ScrollViewRenderer, the AppCompat and
// fast FrameRenderer, TabbedPageRenderer, PlatformEffect) and their native controls. No native view is drawn:
// SetElement raises OnElementChanged and forwards the element's property changes, and the controls keep state.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }
        public TElement OldElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public interface IVisualElementRenderer : IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    /// <summary>Connects a Forms element to a renderer: raises OnElementChanged and forwards PropertyChanged.</summary>
    internal sealed class ElementBinding<TElement> where TElement : VisualElement
    {
        readonly Action<ElementChangedEventArgs<TElement>> changed;
        readonly PropertyChangedEventHandler propertyChanged;

        public ElementBinding(Action<ElementChangedEventArgs<TElement>> changed, PropertyChangedEventHandler propertyChanged)
        {
            this.changed = changed;
            this.propertyChanged = propertyChanged;
        }

        public TElement Element { get; private set; }

        public void Set(TElement element)
        {
            var old = Element;
            if (old == element) return;
            if (old != null) old.PropertyChanged -= propertyChanged;
            Element = element;
            changed(new ElementChangedEventArgs<TElement>(old, element));
            if (element != null) element.PropertyChanged += propertyChanged;
        }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        readonly ElementBinding<TElement> binding;

        protected VisualElementRenderer(Context context) : base(context)
        {
            binding = new ElementBinding<TElement>(e => { OnElementChanged(e); ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(e.OldElement, e.NewElement)); },
                (s, e) => OnElementPropertyChanged(s, e));
        }

        public TElement Element => binding.Element;
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;
        public ViewGroup ViewGroup => this;

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        public void SetElement(TElement element) => binding.Set(element);
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        public void UpdateLayout() { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) binding.Set(null);
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            if (Control == control) return;
            if (Control != null) RemoveView(Control);
            Control = control;
            if (control != null) AddView(control);
        }

        /// <summary>
        /// Builds a TNativeView from the renderer's Context here, unlike Xamarin.Forms, whose base
        /// returns default and leaves creation to subclasses; a TNativeView without a (Context)
        /// constructor makes Activator throw.
        /// </summary>
        protected virtual TNativeView CreateNativeControl() => (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);
    }

    public abstract class ViewRenderer<TView> : ViewRenderer<TView, AView> where TView : View
    {
        protected ViewRenderer(Context context) : base(context) { }
    }

    public abstract class ViewRenderer : ViewRenderer<View, AView>
    {
        protected ViewRenderer(Context context) : base(context) { }
    }

    public class FormsViewGroup : ViewGroup
    {
        public FormsViewGroup(Context context) : base(context) { }
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class FormsTextView : global::Android.Widget.TextView
    {
        public FormsTextView(Context context) : base(context) { }
    }

    /// <summary>Entry on a FormsEditText: the text goes both ways.</summary>
    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) SetNativeControl(CreateNativeControl());
            Control.Text = e.NewElement.Text;
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Entry.TextProperty.PropertyName && Control != null) Control.Text = Element.Text;
        }
    }

    /// <summary>
    /// Only Editor.Text reaches the control in this stub; edits in the FormsEditText are not
    /// written back, unlike Xamarin.Forms' EditorRenderer, which does so on each text change.
    /// </summary>
    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) SetNativeControl(CreateNativeControl());
            Control.Text = e.NewElement.Text;
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Editor.TextProperty.PropertyName && Control != null) Control.Text = Element.Text;
        }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) SetNativeControl(new FormsTextView(Context));
            Control.Text = e.NewElement.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Label.TextProperty.PropertyName && Control != null) Control.Text = Element.Text;
        }
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            // The native ListView gets no adapter in this stub, so the element's items never
            // become rows, unlike Xamarin.Forms' ListViewRenderer.
            if (e.NewElement != null && Control == null) SetNativeControl(new global::Android.Widget.ListView(Context));
        }
    }

    public class BoxRenderer : VisualElementRenderer<BoxView>
    {
        public BoxRenderer(Context context) : base(context) { }
    }

    public class ScrollViewRenderer : VisualElementRenderer<ScrollView>
    {
        public ScrollViewRenderer(Context context) : base(context) { }
    }

    /// <summary>
    /// Without an OnElementChanged override, Control stays null after SetElement in this stub,
    /// unlike Xamarin.Forms' ButtonRenderer, which creates the native button.
    /// </summary>
    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }
    }

    /// <summary>An effect on Android: Container is the renderer, Control its native control.</summary>
    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>The AppCompat Frame renderer is itself the CardView; Control is the renderer.</summary>
    public class FrameRenderer : AndroidX.CardView.Widget.CardView, IVisualElementRenderer
    {
        readonly ElementBinding<Frame> binding;

        public FrameRenderer(Context context) : base(context)
        {
            binding = new ElementBinding<Frame>(OnElementChanged, (s, e) => OnElementPropertyChanged(s, e));
        }

        public Frame Element => binding.Element;
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;
        protected AndroidX.CardView.Widget.CardView Control => this;

        public void SetElement(VisualElement element) => binding.Set((Frame)element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    /// <summary>
    /// Builds no tab strip, bottom navigation or child page views in this stub, unlike the
    /// AppCompat TabbedPageRenderer.
    /// </summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context) : base(context) { }
    }

    /// <summary>
    /// Pushes and pops no native views here, unlike Xamarin.Forms, which shows each page in a
    /// fragment under a toolbar.
    /// </summary>
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context) : base(context) { }
    }
}

namespace Xamarin.Forms.Platform.Android.FastRenderers
{
    /// <summary>The fast Frame renderer: a CardView that is its own renderer.</summary>
    public class FrameRenderer : AndroidX.CardView.Widget.CardView, IVisualElementRenderer
    {
        readonly ElementBinding<Frame> binding;

        public FrameRenderer(Context context) : base(context)
        {
            binding = new ElementBinding<Frame>(OnElementChanged, (s, e) => OnElementPropertyChanged(s, e));
        }

        public Frame Element => binding.Element;
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;

        public void SetElement(VisualElement element) => binding.Set((Frame)element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }
}
