/*
 * Implements a two-state quantity picker. Collapsed, it shows a button with the current count;
 * tapping it opens a frame holding minus, plus and a label. Bindable properties hold the count,
 * its bounds, colors, images and commands, and OnPropertyChanged copies each change onto the
 * matching child view. A two-second System.Timers timer collapses the frame again, and each plus
 * or minus tap restarts it. At or below Minimum the minus button shows ActionImage and runs
 * DeleteCommand instead of decrementing.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.Timers;
namespace SELLEZO.Controls
{
	public partial class CounterControl : ContentView
	{
		/// <summary>
		/// Counts down two seconds of inactivity while the frame is open; created in the
		/// constructor and shared by the click handlers and ResetTimer_Elapsed.
		/// </summary>
		private readonly Timer resetTimer;
		#region Properties

		/// <summary>
		/// The current count as an int, registered as "Text"; two-way, so plus and minus taps write
		/// the new value back to a bound source.
		/// </summary>
		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(int), typeof(CounterControl),0,BindingMode.TwoWay);

		public static readonly BindableProperty CounterTextColorProperty = BindableProperty.Create("CounterTextColor",typeof(Color),typeof(CounterControl),Color.White,BindingMode.TwoWay);

		public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor",typeof(Color),typeof(CounterControl),Color.White,BindingMode.TwoWay);

		public static readonly BindableProperty CounterBackgroundColorProperty = BindableProperty.Create("CounterBackgroundColor",typeof(Color),typeof(CounterControl),Color.Transparent,BindingMode.TwoWay);

		public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create("BorderWidth",typeof(int),typeof(CounterControl),1,BindingMode.TwoWay);

		public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor",typeof(Color),typeof(CounterControl),Color.Gray,BindingMode.TwoWay);

		public static readonly BindableProperty BackgroundProperty = BindableProperty.Create("Background",typeof(Color),typeof(CounterControl),Color.White,BindingMode.TwoWay);

		public static readonly BindableProperty IsCounterEnabledProperty = BindableProperty.Create("IsCounterEnabled",typeof(bool),typeof(CounterControl),true,BindingMode.TwoWay);

		/// <summary>
		/// Upper bound for plus: increments happen only while Text is below it, so Text never
		/// passes it by tapping.
		/// </summary>
		public static readonly BindableProperty MaxmumProperty = BindableProperty.Create("Maxmum",typeof(int),typeof(CounterControl),9999,BindingMode.TwoWay);

		/// <summary>
		/// Lower bound for minus: at or below this value the minus button stops decrementing and
		/// becomes a delete action.
		/// </summary>
		public static readonly BindableProperty MinimumProperty = BindableProperty.Create("Minimum",typeof(int),typeof(CounterControl),1,BindingMode.TwoWay);

		/// <summary>
		/// True expands the counter frame and hides the collapsed button; the switch happens in
		/// OnPropertyChanged through HideCounterControl.
		/// </summary>
		public static readonly BindableProperty ShowCounterProperty = BindableProperty.Create("ShowCounter",typeof(bool),typeof(CounterControl),false,BindingMode.TwoWay);

		public static readonly BindableProperty FontNameProperty = BindableProperty.Create("FontName",typeof(string),typeof(CounterControl),string.Empty,BindingMode.TwoWay);

		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize",typeof(int),typeof(CounterControl),14,BindingMode.TwoWay);

		public static readonly BindableProperty ClickedCommandProperty = BindableProperty.Create("ClickedCommand",typeof(ICommand),typeof(CounterControl),null,BindingMode.OneWay);

		/// <summary>
		/// Passed as the parameter to every command this control executes: clicked, count-changed
		/// and delete.
		/// </summary>
		public static readonly BindableProperty ContextObjectProperty = BindableProperty.Create("ContextObject",typeof(object),typeof(CounterControl),null,BindingMode.OneWay);

		public static readonly BindableProperty InCrementImageProperty = BindableProperty.Create("InCrementImage",typeof(string),typeof(CounterControl),"plus",BindingMode.OneWay);

		public static readonly BindableProperty DeCrementImageProperty = BindableProperty.Create("DeCrementImage",typeof(string),typeof(CounterControl),"minus",BindingMode.OneWay);

		/// <summary>
		/// Image shown on the minus button in place of DeCrementImage whenever Text &lt;= Minimum.
		/// </summary>
		public static readonly BindableProperty ActionImageProperty = BindableProperty.Create("ActionImage",typeof(string),typeof(CounterControl),"counterdelete",BindingMode.OneWay);

		public static readonly BindableProperty CounterBorderColorProperty = BindableProperty.Create("CounterBorderColor",typeof(Color),typeof(CounterControl),Color.Transparent,BindingMode.OneWay);

		/// <summary>
		/// Registered as "CounterCornerRadius", not the field's spelling; the string comparisons in
		/// OnPropertyChanged use the registered name, so they must stay in step.
		/// </summary>
		public static readonly BindableProperty ConuterCornerRadiusProperty = BindableProperty.Create("CounterCornerRadius",typeof(int),typeof(CounterControl),default(int),BindingMode.OneWay);

		public static readonly BindableProperty ConuterHeightProperty = BindableProperty.Create("CounterHeight",typeof(int),typeof(CounterControl),40,BindingMode.OneWay);

		public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create("DeleteCommand",typeof(ICommand),typeof(CounterControl),null,BindingMode.OneWay);

		public static readonly BindableProperty CountChangedCommandProperty = BindableProperty.Create("CountChangedCommand",typeof(ICommand),typeof(CounterControl),null,BindingMode.OneWay);

		public Color TextColor {
			get { return (Color)GetValue (TextColorProperty); }
			set { SetValue (TextColorProperty, value); }
		}

		public int Text {
			get { return (int)GetValue (TextProperty); }
			set { SetValue (TextProperty, value); }
		}

		public Color CounterTextColor {
			get {return (Color)GetValue (CounterTextColorProperty);}
			set {SetValue (CounterTextColorProperty,value);}
		}

		public Color CounterBackgroundColor {
			get {return (Color)GetValue (CounterBackgroundColorProperty);}
			set {SetValue (CounterBackgroundColorProperty, value);}
		}

		public int BorderWidth {
			get {return (int)GetValue (BorderWidthProperty);}
			set {SetValue (BorderWidthProperty, value);}
		}

		public Color BorderColor {
			get {return (Color)GetValue (BorderColorProperty);}
			set {SetValue (BorderColorProperty, value);}
		}

		public Color Background {
			get {return (Color)GetValue (BackgroundProperty);}
			set {SetValue (BackgroundProperty, value);}
		}

		public int Minimum{
			get { return (int)GetValue (MinimumProperty); }
			set { SetValue (MinimumProperty, value); }
		}

		public int Maxmum{
			get {return (int)GetValue (MaxmumProperty);}
			set {SetValue (MaxmumProperty, value);}
		}

		public bool ShowCounter {
			get {return (bool)GetValue (ShowCounterProperty);}
			set {SetValue (ShowCounterProperty, value);}
		}

		public string FontName {
			get{ return (string)GetValue (FontNameProperty); }
			set{ SetValue (FontNameProperty, value); }
		}

		public int FontSize {
			get {return (int)GetValue (FontSizeProperty);}
			set {SetValue (FontSizeProperty, value);}
		}

		public ICommand ClickedCommand {
			get { return (ICommand)GetValue (ClickedCommandProperty); }
			set { SetValue (ClickedCommandProperty, value); }
		}

		public object ContextObject {
			get { return (object)GetValue (ContextObjectProperty); }
			set { SetValue (ContextObjectProperty, value); }
		}

		public string InCrementImage {
			get {return (string)GetValue (InCrementImageProperty);}
			set {SetValue (InCrementImageProperty, value);}
		}

		public string DeCrementImage {
			get {return (string)GetValue (DeCrementImageProperty);}
			set {SetValue (DeCrementImageProperty, value);}
		}

		public string ActionImage {
			get {return (string)GetValue (ActionImageProperty);}
			set {SetValue (ActionImageProperty, value);}
		}

		public Color CounterBorderColor {
			get {return (Color)GetValue (CounterBorderColorProperty);}
			set {SetValue (CounterBorderColorProperty, value);}
		}

		public int CounterCornerRadius {
			get {return (int)GetValue (ConuterCornerRadiusProperty);}
			set {SetValue (ConuterCornerRadiusProperty, value);}
		}

		public int CounterHeight {
			get {return (int)GetValue (ConuterHeightProperty);}
			set {SetValue (ConuterHeightProperty, value);}
		}

		public ICommand DeleteCommand {
			get { return (ICommand)GetValue (DeleteCommandProperty); }
			set { SetValue (DeleteCommandProperty, value); }
		}

		public ICommand CountChangedCommand {
			get { return (ICommand)GetValue (CountChangedCommandProperty); }
			set { SetValue (CountChangedCommandProperty, value); }
		}

		public bool IsCounterEnabled {
			get { return (bool)GetValue (IsCounterEnabledProperty); }
			set { SetValue (IsCounterEnabledProperty, value); }
		}
		#endregion

		/// <summary>
		/// Bindable defaults raise no property-changed call, so the constructor copies each default
		/// onto the child views itself; later changes arrive through OnPropertyChanged.
		/// </summary>
		public CounterControl ()
		{
			InitializeComponent ();
			btnCounter.Text = Text.ToString ();
			lblCounterValue.Text = Text.ToString ();
			btnCounter.TextColor = TextColor;
			btnCounter.BorderColor = BorderColor;
			btnCounter.BorderWidth = BorderWidth;
			this.frmCounter.BackgroundColor = CounterBackgroundColor;
			this.lblCounterValue.TextColor = CounterTextColor;
			btnCounter.FontSize = FontSize;
			lblCounterValue.FontSize = FontSize;
			this.frmCounter.CornerRadius = CounterCornerRadius;
			this.frmCounter.BorderColor = CounterBorderColor;
			this.btnPlus.Source = InCrementImage;
			this.btnMinus.Source = DeCrementImage;
			this.frmCounter.HeightRequest = CounterHeight;
			// Applies the initial ShowCounter value (false by default), which starts the control
			// collapsed at height 28.
			HideCounterControl(ShowCounter);
			// Interval is 2000 ms; the timer is not started until the collapsed button is tapped.
			resetTimer = new Timer (2000);
		}

		/// <summary>
		/// Example with Minimum 1: Text 2 becomes 1, CountChangedCommand runs, and the icon turns
		/// into ActionImage; a second tap finds 1 not above 1 and runs DeleteCommand.
		/// </summary>
		void MinusButtonClicked (object sender, EventArgs e)
		{
			if (Text > Minimum) {
				// The setter goes through TextProperty, so OnPropertyChanged refreshes both labels
				// and the minus icon before the command below runs.
				Text = Text - 1;
				if (CountChangedCommand != null)
					CountChangedCommand.Execute (ContextObject);
			} else {
				if (DeleteCommand != null)
					DeleteCommand.Execute (ContextObject);
			}
			// Any tap, even one that changes nothing, pushes the auto-collapse back by a full
			// interval.
			RestartTimer ();
		}

		void PlusButtonClicked (object sender, EventArgs e)
		{
			// At Maxmum (9999 by default) a tap changes nothing and runs no command, but still
			// restarts the timer.
			if (Text < Maxmum) {
				Text = Text + 1;
				if (CountChangedCommand != null)
					CountChangedCommand.Execute (ContextObject);
			}
			RestartTimer ();
		}

		/// <summary>
		/// Only acts when IsCounterEnabled is true; otherwise the collapsed button ignores taps.
		/// </summary>
		void CounterButtonClicked (object sender, EventArgs e)
		{
			if (IsCounterEnabled) {
				if (ClickedCommand != null)
					ClickedCommand.Execute (ContextObject);
				// Setting ShowCounter triggers OnPropertyChanged, which expands the frame only if
				// IsEnabled is true.
				this.ShowCounter = true;
				this.HeightRequest = CounterHeight;
				// Starts the inactivity countdown that ResetTimer_Elapsed acts on.
				resetTimer.Enabled = true;
				resetTimer.Start ();
				resetTimer.Elapsed += ResetTimer_Elapsed;
			}
		}

		/// <summary>
		/// Stop then Start restarts the countdown from zero, so the frame closes two seconds after
		/// the last tap.
		/// </summary>
		void RestartTimer()
		{
			this.resetTimer.Stop ();	
			this.resetTimer.Start ();
		}

		/// <summary>
		/// Runs on a thread-pool thread, as System.Timers raises Elapsed there; UI work is
		/// marshalled to the main thread.
		/// </summary>
		void ResetTimer_Elapsed (object sender, ElapsedEventArgs e)
		{
			if (ShowCounter) {
				// Changing ShowCounter or child views off the main thread is not allowed, hence
				// BeginInvokeOnMainThread.
				Device.BeginInvokeOnMainThread (delegate {
					ShowCounter = false;
					// Called directly as well, because the ShowCounter branch in OnPropertyChanged
					// skips layout when IsEnabled is false.
					HideCounterControl(false);
				});
			}
			// Stopping here keeps the timer from firing again every interval until the next button
			// tap starts it.
			resetTimer.Stop ();
			resetTimer.Enabled = false;

		}

		/// <summary>
		/// True shows the expanded frame and hides the collapsed button; false does the reverse.
		/// </summary>
		void HideCounterControl(bool show)
		{
			this.btnCounter.IsVisible = !show;
			this.frmCounter.IsVisible = show;
			// Collapsed height is fixed at 28; expanded height follows CounterHeight, which is
			// also re-applied to the frame on every call.
			this.HeightRequest = show ? CounterHeight : 28;
			this.frmCounter.HeightRequest = CounterHeight;
		}
		/// <summary>
		/// Maps each changed bindable property to the child views it affects; any property not
		/// listed here changes no child view.
		/// </summary>
		protected override void OnPropertyChanged (string propertyName = null)
		{
			base.OnPropertyChanged (propertyName);
			if (propertyName == TextProperty.PropertyName) {
				btnCounter.Text = Text.ToString ();
				lblCounterValue.Text = Text.ToString ();
				// Keeps the minus icon in step with the bound: at or below Minimum it becomes
				// ActionImage, matching the delete branch in MinusButtonClicked.
				if (Text <= Minimum) {
					btnMinus.Source = this.ActionImage;
				} else {
					this.btnMinus.Source = this.DeCrementImage;
				}
			} else if (propertyName == MinimumProperty.PropertyName) {
				// A new Minimum can move the current count into or out of the delete range, so the
				// icon is recomputed.
				if (Text <= Minimum) {
					btnMinus.Source = this.ActionImage;
				} else {
					this.btnMinus.Source = this.DeCrementImage;
				}
			}
			else if (propertyName == TextColorProperty.PropertyName) {
				btnCounter.TextColor = TextColor;
			} else if (propertyName == BorderColorProperty.PropertyName) {
				btnCounter.BorderColor = BorderColor;
			} else if (propertyName == BorderWidthProperty.PropertyName) {
				btnCounter.BorderWidth = BorderWidth;
			} else if (propertyName == BackgroundProperty.PropertyName) {
				this.btnCounter.BackgroundColor = Background;
			} else if (propertyName == ShowCounterProperty.PropertyName) {
				// Layout follows ShowCounter only while the control is enabled.
				if (this.IsEnabled)
					this.HideCounterControl (ShowCounter);
			}
			else if (propertyName == CounterBackgroundColorProperty.PropertyName) {
				this.frmCounter.BackgroundColor = CounterBackgroundColor;
				// On iOS the label and minus button get the frame's background color too, not just
				// the frame.
				if (Device.RuntimePlatform == Device.iOS) {
					this.lblCounterValue.BackgroundColor = CounterBackgroundColor;
					this.btnMinus.BackgroundColor = CounterBackgroundColor;
				}
			} else if (propertyName == CounterTextColorProperty.PropertyName) {
				lblCounterValue.TextColor = CounterTextColor;
			} else if (propertyName == FontNameProperty.PropertyName) {
				btnCounter.FontFamily = FontName;
				lblCounterValue.FontFamily = FontName;
			} else if (propertyName == FontSizeProperty.PropertyName) {
				btnCounter.FontSize = FontSize;
				this.lblCounterValue.FontSize = FontSize;
			} else if (propertyName == "InCrementImage") {
				this.btnPlus.Source = InCrementImage;
			} else if (propertyName == "DeCrementImage") {
				// Sets the decrement icon even when Text <= Minimum; the ActionImage returns on
				// the next Text or Minimum change.
				this.btnMinus.Source = DeCrementImage;
			}
			else if (propertyName == "ActionImage") {
				// Applied only while in the delete range; above Minimum the minus button keeps
				// DeCrementImage.
				if (Text <= Minimum) {
					btnMinus.Source = this.ActionImage;
				}
			}
			else if (propertyName == "CounterBorderColor") {
				frmCounter.BorderColor = CounterBorderColor;
			}
			else if (propertyName == "CounterCornerRadius") {
				frmCounter.CornerRadius = CounterCornerRadius;
			}
		}
	}
}
