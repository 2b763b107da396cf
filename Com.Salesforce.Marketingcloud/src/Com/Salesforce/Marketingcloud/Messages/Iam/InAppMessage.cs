/*
 * Exposes a Java in-app message model and its nested value and enum types to .NET, so managed code
 * can read a message's fields, build one from a JSON object and hand it to Android's parcel
 * machinery. Calls run in two directions. The Invoker classes forward each abstract getter to the
 * Java object through a JniPeerMembers cache keyed by "name.signature" strings. The static n_
 * methods let Java call back into a managed subclass's overrides, reached through the connector
 * names in each Register attribute. Enum-like classes fetch their constants from Java static
 * fields on every access.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Messages.Iam {
	/// <summary>
	/// Abstract wrapper over the Java InAppMessage class. DoNotGenerateAcw means no Java wrapper
	/// class is emitted for this type, because the Java class already exists. A managed subclass
	/// that overrides the getters does get its own Java peer, and Java reaches those overrides
	/// through the connector methods named in each Register attribute. Objects that come back from
	/// Java are wrapped around the existing Java instance rather than rebuilt.
	/// </summary>
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage", DoNotGenerateAcw=true)]
	public abstract class InAppMessage : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// Binds Java method a with signature ()Ljava/lang/String;. When Java calls it on a managed
		/// subclass, GetAHandler supplies the delegate and n_A turns the returned .NET string into
		/// a new Java string.
		/// </summary>
		[Register ("a", "()Ljava/lang/String;", "GetAHandler")]
		public abstract string A ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Type
		[Register ("b", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;", "GetBHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type B ();
		/// <summary>
		/// String result. n_BackgroundColor builds a fresh java.lang.String from whatever the
		/// override returns each time Java calls backgroundColor().
		/// </summary>
		[Register ("backgroundColor", "()Ljava/lang/String;", "GetBackgroundColorHandler")]
		public abstract string BackgroundColor ();
		/// <summary>
		/// Returns a TextField, which is itself a Java-backed object. n_Body hands Java a new local
		/// reference to the Java object behind the returned wrapper, so Java sees that same
		/// instance and not a copy.
		/// </summary>
		[Register ("body", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$TextField;", "GetBodyHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField Body ();
		/// <summary>
		/// Marshaled like BackgroundColor: each Java call to borderColor() receives a newly created
		/// Java string.
		/// </summary>
		[Register ("borderColor", "()Ljava/lang/String;", "GetBorderColorHandler")]
		public abstract string BorderColor ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
		[Register ("borderWidth", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetBorderWidthHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size BorderWidth ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.ButtonConfig
		[Register ("buttonConfiguration", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;", "GetButtonConfigurationHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig ButtonConfiguration ();
		// JavaType: java.util.List<com.salesforce.marketingcloud.messages.iam.InAppMessage.Button>
		[Register ("buttons", "()Ljava/util/List;", "GetButtonsHandler")]
		public abstract global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> Buttons ();
		/// <summary>
		/// Returns an org.json.JSONObject wrapper. Through n_C, Java receives the underlying JSON
		/// object itself, because ToLocalJniHandle only adds a new local reference to it.
		/// </summary>
		[Register ("c", "()Lorg/json/JSONObject;", "GetCHandler")]
		public abstract global::Org.Json.JSONObject C ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.CloseButton
		[Register ("closeButton", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$CloseButton;", "GetInvokeCloseButtonHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton InvokeCloseButton ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
		[Register ("cornerRadius", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetCornerRadiusHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size CornerRadius ();
		/// <summary>
		/// Static factory bound to Java's static create(JSONObject). How the JSON is read, and what
		/// happens for null or malformed input, is decided by the Java method; any Java exception
		/// it throws surfaces in managed code as an exception.
		/// </summary>
		[Register ("create", "(Lorg/json/JSONObject;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;", "")]
		public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage Create (global::Org.Json.JSONObject p0)
		{
			// The finally block runs whether or not the Java call throws, so p0 stays reachable
			// for the whole call in both outcomes.
			try {
				// One JNI argument slot on the stack. It is valid only until this method returns,
				// which is long enough for the synchronous call below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null JSONObject is sent as IntPtr.Zero, which JNI treats as a Java null.
				// Otherwise the wrapper's existing handle is passed, and no new reference is
				// created for it.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The key is the Java method name and JNI signature joined by a dot. _members
				// resolves and caches the static method ID on first use, so a mismatch here shows
				// up only when the call runs.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("create.(Lorg/json/JSONObject;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;", __args);
				// TransferLocalRef gives the returned local reference to the wrapper, which then
				// releases it, so repeated calls do not fill the local reference table. A Java
				// null result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed JSONObject reachable until the JNI call has finished. Without
				// it the GC could finalize the wrapper and release its Java reference while Java
				// is still using the raw handle taken from it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// JNI signature ()J: a 64-bit Java long, which n_DisplayDuration returns to Java with no
		/// conversion.
		/// </summary>
		[Register ("displayDuration", "()J", "GetDisplayDurationHandler")]
		public abstract long DisplayDuration ();
		/// <summary>
		/// ()I: a 32-bit Java int, which n_DisplayLimit passes back as is.
		/// </summary>
		[Register ("displayLimit", "()I", "GetDisplayLimitHandler")]
		public abstract int DisplayLimit ();
		// JavaType: java.util.Date
		[Register ("endDateUtc", "()Ljava/util/Date;", "GetEndDateUtcHandler")]
		public abstract global::Java.Util.Date EndDateUtc ();
		/// <summary>
		/// Java String id(). n_Id converts the override's result into a new Java string on every
		/// call.
		/// </summary>
		[Register ("id", "()Ljava/lang/String;", "GetIdHandler")]
		public abstract string Id ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.LayoutOrder
		[Register ("layoutOrder", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;", "GetInvokeLayoutOrderHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder InvokeLayoutOrder ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Media
		[Register ("media", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media;", "GetInvokeMediaHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media InvokeMedia ();
		// JavaType: java.util.Date
		[Register ("modifiedDateUtc", "()Ljava/util/Date;", "GetModifiedDateUtcHandler")]
		public abstract global::Java.Util.Date ModifiedDateUtc ();
		[Register ("priority", "()I", "GetPriorityHandler")]
		public abstract int Priority ();
		// JavaType: java.util.Date
		[Register ("startDateUtc", "()Ljava/util/Date;", "GetStartDateUtcHandler")]
		public abstract global::Java.Util.Date StartDateUtc ();
		// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.TextField
		[Register ("title", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$TextField;", "GetTitleHandler")]
		public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField Title ();
		/// <summary>
		/// String result, converted by n_WindowColor with JNIEnv.NewString like the other colour
		/// getters.
		/// </summary>
		[Register ("windowColor", "()Ljava/lang/String;", "GetWindowColorHandler")]
		public abstract string WindowColor ();
		// from: Android.OS.IParcelable
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public abstract int DescribeContents ();
		// from: Android.OS.IParcelable
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public abstract void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags);
		/// <summary>
		/// Caches the JNI class reference and the method and field IDs for the Java InAppMessage
		/// class, keyed by "name.signature" strings such as the one used in Create. Every member of
		/// this class that talks to Java resolves through this single static instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage", typeof (InAppMessage));
		/// <summary>
		/// Returning this class's own cache makes the inherited Java.Lang.Object machinery look up
		/// members on the Java InAppMessage class rather than on java.lang.Object. The attributes
		/// only hide the property from the debugger and the editor.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		/// <summary>
		/// The JNI class handle paired with ThresholdType. Java.Lang.Object uses the pair to tell
		/// whether an instance's runtime type is this bound type or a managed subclass of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		/// <summary>
		/// The managed type registered with _members, which is InAppMessage itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		/// <summary>
		/// Raw JNI class handle, internal so other bindings in the assembly can pass it to JNI
		/// calls. _members owns it, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		/// <summary>
		/// Wraps an existing Java object. The transfer argument sets the ownership of
		/// javaReference: for example, TransferLocalRef makes the wrapper take over and release the
		/// caller's local reference, while DoNotTransfer leaves that reference with the caller.
		/// </summary>
		protected InAppMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Creates a new Java object for a managed subclass. The base call starts with no handle,
		/// and the body then builds the Java peer.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe InAppMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java side built the object first and is activating this
			// managed peer, so creating a second Java instance here would split the object in two.
			if (Handle != IntPtr.Zero)
				return;
			try {
				// Passing GetType() lets a managed subclass instantiate its own generated Java
				// peer class. The abstract Java InAppMessage class cannot be instantiated
				// directly.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is set before FinishCreateInstance so the peer is already registered
				// if the Java constructor calls back into a managed override.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the ()V Java constructor on the instance allocated above, which completes
				// the two-step construction.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate for n_A, built on first request and then kept in this static field.
		/// </summary>
		static Delegate? cb_a;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in A's Register attribute. The runtime looks it up by that name when it
		/// registers native methods for a managed subclass that overrides A.
		/// </summary>
		static Delegate GetAHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_A so that a managed exception thrown by the
			// override is caught at the boundary and raised in Java, instead of unwinding through
			// native frames.
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			// Returning the stored delegate keeps it rooted. Native code holds a pointer to it,
			// and if the delegate were collected, Java would call into freed code.
			return cb_a;
		}

		/// <summary>
		/// Entry point Java calls for a(). jnienv is the calling thread's JNI environment, and
		/// native__this is the Java object the call was made on.
		/// </summary>
		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this is a local reference owned by the JVM call frame;
			// GetObject only looks up the managed peer and must not free that reference. The !
			// tells the compiler a peer is found.
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a new local jstring that becomes the return value. The JVM frees
			// it when this native call returns, so no DeleteLocalRef is needed here.
			return JNIEnv.NewString (__this.A ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_B, filled lazily in the same way as cb_a.
		/// </summary>
		static Delegate? cb_b;
#pragma warning disable 0169
		/// <summary>
		/// Connector for B, looked up by name only when a managed subclass overrides it.
		/// </summary>
		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_B);
			return cb_b;
		}

		/// <summary>
		/// Unlike n_A, the result is a Java object. Java gets a new local reference to the Java
		/// Type constant behind the returned wrapper, and no new object is created.
		/// </summary>
		static IntPtr n_B (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle produces the reference the JVM takes as the return value; it is
			// released when this frame ends.
			return JNIEnv.ToLocalJniHandle (__this.B ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_BackgroundColor.
		/// </summary>
		static Delegate? cb_backgroundColor;
#pragma warning disable 0169
		/// <summary>
		/// Connector that GetBackgroundColorHandler names in BackgroundColor's Register attribute.
		/// </summary>
		static Delegate GetBackgroundColorHandler ()
		{
			if (cb_backgroundColor == null)
				cb_backgroundColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BackgroundColor);
			return cb_backgroundColor;
		}

		/// <summary>
		/// Callback for backgroundColor() on a managed subclass instance.
		/// </summary>
		static IntPtr n_BackgroundColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's .NET string is copied into a new Java string for the return value.
			return JNIEnv.NewString (__this.BackgroundColor ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_Body.
		/// </summary>
		static Delegate? cb_body;
#pragma warning disable 0169
		/// <summary>
		/// Builds the _JniMarshal_PP_L delegate, which takes the environment and the this pointer
		/// and returns a reference, matching the ()L...TextField; signature.
		/// </summary>
		static Delegate GetBodyHandler ()
		{
			if (cb_body == null)
				cb_body = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Body);
			return cb_body;
		}

		/// <summary>
		/// Callback for body(), which returns a Java object rather than a string.
		/// </summary>
		static IntPtr n_Body (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a fresh local reference to the TextField's Java peer.
			return JNIEnv.ToLocalJniHandle (__this.Body ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_BorderColor.
		/// </summary>
		static Delegate? cb_borderColor;
#pragma warning disable 0169
		static Delegate GetBorderColorHandler ()
		{
			if (cb_borderColor == null)
				cb_borderColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BorderColor);
			return cb_borderColor;
		}

		/// <summary>
		/// Callback for borderColor(), converting the result with NewString exactly as
		/// n_BackgroundColor does.
		/// </summary>
		static IntPtr n_BorderColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.BorderColor ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_BorderWidth.
		/// </summary>
		static Delegate? cb_borderWidth;
#pragma warning disable 0169
		static Delegate GetBorderWidthHandler ()
		{
			if (cb_borderWidth == null)
				cb_borderWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BorderWidth);
			return cb_borderWidth;
		}

		/// <summary>
		/// Callback for borderWidth(). The result is a Size enum wrapper, so Java receives a
		/// reference to the matching Java enum constant.
		/// </summary>
		static IntPtr n_BorderWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.BorderWidth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_ButtonConfiguration.
		/// </summary>
		static Delegate? cb_buttonConfiguration;
#pragma warning disable 0169
		static Delegate GetButtonConfigurationHandler ()
		{
			if (cb_buttonConfiguration == null)
				cb_buttonConfiguration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ButtonConfiguration);
			return cb_buttonConfiguration;
		}

		/// <summary>
		/// Callback for buttonConfiguration(), passing back the Java ButtonConfig constant behind
		/// the managed wrapper.
		/// </summary>
		static IntPtr n_ButtonConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ButtonConfiguration ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_Buttons.
		/// </summary>
		static Delegate? cb_buttons;
#pragma warning disable 0169
		static Delegate GetButtonsHandler ()
		{
			if (cb_buttons == null)
				cb_buttons = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Buttons);
			return cb_buttons;
		}

		/// <summary>
		/// Callback for buttons(), whose JNI return type is the raw java.util.List.
		/// </summary>
		static IntPtr n_Buttons (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// JavaList<Button>.ToLocalJniHandle turns the managed IList into a java.util.List
			// reference Java can read. Each element is a Java-backed Button, so Java sees the
			// Button objects themselves.
			return JavaList<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button>.ToLocalJniHandle (__this.Buttons ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_C.
		/// </summary>
		static Delegate? cb_c;
#pragma warning disable 0169
		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_C);
			return cb_c;
		}

		/// <summary>
		/// Callback for c(), returning a reference to the JSON object behind the managed JSONObject
		/// wrapper.
		/// </summary>
		static IntPtr n_C (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.C ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_InvokeCloseButton. The field keeps the Java name closeButton.
		/// </summary>
		static Delegate? cb_closeButton;
#pragma warning disable 0169
		static Delegate GetInvokeCloseButtonHandler ()
		{
			if (cb_closeButton == null)
				cb_closeButton = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InvokeCloseButton);
			return cb_closeButton;
		}

		/// <summary>
		/// The Invoke prefix keeps the managed method apart from the nested CloseButton type,
		/// because C# forbids a member and a nested type with the same name in one class. Java
		/// still calls it as closeButton().
		/// </summary>
		static IntPtr n_InvokeCloseButton (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InvokeCloseButton ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_CornerRadius.
		/// </summary>
		static Delegate? cb_cornerRadius;
#pragma warning disable 0169
		static Delegate GetCornerRadiusHandler ()
		{
			if (cb_cornerRadius == null)
				cb_cornerRadius = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CornerRadius);
			return cb_cornerRadius;
		}

		/// <summary>
		/// Callback for cornerRadius(). It returns a Size constant the same way n_BorderWidth does.
		/// </summary>
		static IntPtr n_CornerRadius (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.CornerRadius ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_DisplayDuration.
		/// </summary>
		static Delegate? cb_displayDuration;
#pragma warning disable 0169
		static Delegate GetDisplayDurationHandler ()
		{
			if (cb_displayDuration == null)
				cb_displayDuration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_DisplayDuration);
			return cb_displayDuration;
		}

		/// <summary>
		/// Callback for displayDuration(). The return type is a primitive, so no JNI reference is
		/// made.
		/// </summary>
		static long n_DisplayDuration (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The long goes back to Java unchanged. For example, an override returning 5000 makes
			// Java's displayDuration() return 5000.
			return __this.DisplayDuration ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_DisplayLimit.
		/// </summary>
		static Delegate? cb_displayLimit;
#pragma warning disable 0169
		static Delegate GetDisplayLimitHandler ()
		{
			if (cb_displayLimit == null)
				cb_displayLimit = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DisplayLimit);
			return cb_displayLimit;
		}

		/// <summary>
		/// Callback for displayLimit(). The override's int passes straight through with no
		/// reference handling.
		/// </summary>
		static int n_DisplayLimit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DisplayLimit ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_EndDateUtc.
		/// </summary>
		static Delegate? cb_endDateUtc;
#pragma warning disable 0169
		static Delegate GetEndDateUtcHandler ()
		{
			if (cb_endDateUtc == null)
				cb_endDateUtc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EndDateUtc);
			return cb_endDateUtc;
		}

		/// <summary>
		/// Callback for endDateUtc(). Java receives the same java.util.Date object the wrapper
		/// holds, so a change Java makes to it is also visible through the managed wrapper.
		/// </summary>
		static IntPtr n_EndDateUtc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.EndDateUtc ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_Id.
		/// </summary>
		static Delegate? cb_id;
#pragma warning disable 0169
		static Delegate GetIdHandler ()
		{
			if (cb_id == null)
				cb_id = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Id);
			return cb_id;
		}

		/// <summary>
		/// Callback for id(). Each call creates a new Java string from the override's result.
		/// </summary>
		static IntPtr n_Id (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Id ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_InvokeLayoutOrder. The Java name is layoutOrder.
		/// </summary>
		static Delegate? cb_layoutOrder;
#pragma warning disable 0169
		static Delegate GetInvokeLayoutOrderHandler ()
		{
			if (cb_layoutOrder == null)
				cb_layoutOrder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InvokeLayoutOrder);
			return cb_layoutOrder;
		}

		/// <summary>
		/// The Invoke prefix avoids a clash with the nested LayoutOrder type. Java receives the
		/// LayoutOrder enum constant behind the returned wrapper.
		/// </summary>
		static IntPtr n_InvokeLayoutOrder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InvokeLayoutOrder ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_InvokeMedia. The Java name is media.
		/// </summary>
		static Delegate? cb_media;
#pragma warning disable 0169
		static Delegate GetInvokeMediaHandler ()
		{
			if (cb_media == null)
				cb_media = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InvokeMedia);
			return cb_media;
		}

		/// <summary>
		/// Callback for media(). The Invoke prefix avoids a clash with the nested Media class, and
		/// the result returns as a reference to its Java peer.
		/// </summary>
		static IntPtr n_InvokeMedia (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.InvokeMedia ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_ModifiedDateUtc.
		/// </summary>
		static Delegate? cb_modifiedDateUtc;
#pragma warning disable 0169
		static Delegate GetModifiedDateUtcHandler ()
		{
			if (cb_modifiedDateUtc == null)
				cb_modifiedDateUtc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ModifiedDateUtc);
			return cb_modifiedDateUtc;
		}

		/// <summary>
		/// Callback for modifiedDateUtc(), marshaled like n_EndDateUtc.
		/// </summary>
		static IntPtr n_ModifiedDateUtc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ModifiedDateUtc ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_Priority.
		/// </summary>
		static Delegate? cb_priority;
#pragma warning disable 0169
		static Delegate GetPriorityHandler ()
		{
			if (cb_priority == null)
				cb_priority = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Priority);
			return cb_priority;
		}

		/// <summary>
		/// Callback for priority(), an int returned without conversion.
		/// </summary>
		static int n_Priority (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Priority ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_StartDateUtc.
		/// </summary>
		static Delegate? cb_startDateUtc;
#pragma warning disable 0169
		static Delegate GetStartDateUtcHandler ()
		{
			if (cb_startDateUtc == null)
				cb_startDateUtc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_StartDateUtc);
			return cb_startDateUtc;
		}

		/// <summary>
		/// Callback for startDateUtc(), which returns a reference to the Java Date behind the
		/// wrapper.
		/// </summary>
		static IntPtr n_StartDateUtc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.StartDateUtc ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_Title.
		/// </summary>
		static Delegate? cb_title;
#pragma warning disable 0169
		static Delegate GetTitleHandler ()
		{
			if (cb_title == null)
				cb_title = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Title);
			return cb_title;
		}

		/// <summary>
		/// Callback for title(), which returns the Java peer of the TextField the override
		/// produces, as n_Body does.
		/// </summary>
		static IntPtr n_Title (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Title ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_WindowColor.
		/// </summary>
		static Delegate? cb_windowColor;
#pragma warning disable 0169
		static Delegate GetWindowColorHandler ()
		{
			if (cb_windowColor == null)
				cb_windowColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_WindowColor);
			return cb_windowColor;
		}

		/// <summary>
		/// Callback for windowColor(), converted with NewString.
		/// </summary>
		static IntPtr n_WindowColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.WindowColor ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for n_DescribeContents, the first of the two IParcelable callbacks.
		/// </summary>
		static Delegate? cb_describeContents;
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// Android calls describeContents() to ask what special objects the parcel holds. The
		/// override's bitmask is returned unchanged; for example, 1 is
		/// Parcelable.CONTENTS_FILE_DESCRIPTOR.
		/// </summary>
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the writeToParcel callback. The field name encodes the parameter
		/// types so that overloads would stay distinct.
		/// </summary>
		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Called by Android while it flattens this object into a Parcel. Both arguments are
		/// unwrapped before the managed override runs.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
		{
			// Finds the managed peer for the receiving Java object without taking ownership of the
			// JVM's reference.
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// native_dest is also owned by the JVM frame, hence DoNotTransfer. A Java null would
			// give a null p0, and the ! below only silences the compiler.
			global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
			// The raw int is cast to the enum without checks, and any bits it holds are kept. For
			// example, 1 becomes ParcelableWriteFlags.ReturnValue.
			global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
			// The override is expected to write its fields into p0. Nothing is returned to Java.
			__this.WriteToParcel (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound to a Java enum. Instances are wrappers around the Java constants, and the
		/// constructor is internal, so managed code cannot create new values.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment", DoNotGenerateAcw=true)]
		public sealed class Alignment : global::Java.Lang.Enum {
			/// <summary>
			/// Per-enum cache for the Java Alignment class's static field and method IDs.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment", typeof (Alignment));
			/// <summary>
			/// Each read fetches the Java static field through JNI and wraps it, so callers who use
			/// a value in a loop should hold it in a local.
			/// </summary>
			[Register ("beginning")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment Beginning {
				get {
					// GetObjectValue returns a new local reference to the constant. The key is the
					// field name and type signature joined by a dot.
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("beginning.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;");
					// TransferLocalRef lets the wrapper release that local reference, so repeated
					// reads do not pile up references.
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read the same way as Beginning, from the Java static field center.
			/// </summary>
			[Register ("center")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment Center {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("center.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read from the Java static field end, with the same per-access JNI cost.
			/// </summary>
			[Register ("end")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment End {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("end.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// JNI class handle for the Java Alignment enum, owned by _members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			/// <summary>
			/// Points the inherited machinery at the Alignment class cache.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Class handle used with ThresholdType for type checks on instances.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			/// <summary>
			/// Reports Alignment as the managed type bound to this cache.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			/// <summary>
			/// Wraps an existing Java constant. Only the runtime calls it, with references returned
			/// by JNI.
			/// </summary>
			internal Alignment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Calls Java's static valueOf, which matches constant names exactly, case included.
			/// ValueOf("center") gives the same constant as Center, while ValueOf("Center") makes
			/// Java throw IllegalArgumentException, which reaches managed code as an exception.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment ValueOf (string? p0)
			{
				// The name is marshaled into a new local jstring that this method owns, which is
				// why the finally block deletes it.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// The static method ID is resolved from the "valueOf.(...)" key and cached by
					// _members on first use.
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Runs even when valueOf throws, so a failed lookup does not leak the local
					// string reference.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			/// <summary>
			/// Calls Java's static values(), which returns every constant in Java declaration
			/// order.
			/// </summary>
			[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment[] Values ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", __args);
					// JNIEnv.GetArray builds a managed array of Alignment wrappers from the Java
					// array. With TransferLocalRef it also releases the local array reference.
					return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment));
				} finally {
				}
			}
		}

		/// <summary>
		/// Abstract Java-backed button description, parcelable like the message itself. It pairs
		/// abstract getters with n_ callbacks for managed subclasses, and ButtonInvoker serves Java
		/// objects that have no managed subclass.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Button", DoNotGenerateAcw=true)]
		public abstract class Button : global::Java.Lang.Object, global::Android.OS.IParcelable {
			/// <summary>
			/// Binds Java method a with signature ()Lorg/json/JSONObject;. Note that it returns a
			/// JSONObject here, unlike InAppMessage.A, which returns a String.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public abstract global::Org.Json.JSONObject A ();
			/// <summary>
			/// Java String action(). It is read alongside InvokeActionType.
			/// </summary>
			[Register ("action", "()Ljava/lang/String;", "GetActionHandler")]
			public abstract string Action ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Button.ActionType
			[Register ("actionType", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", "GetInvokeActionTypeHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType InvokeActionType ();
			/// <summary>
			/// String result, marshaled with NewString in n_BackgroundColor.
			/// </summary>
			[Register ("backgroundColor", "()Ljava/lang/String;", "GetBackgroundColorHandler")]
			public abstract string BackgroundColor ();
			/// <summary>
			/// String result, marshaled with NewString in n_BorderColor.
			/// </summary>
			[Register ("borderColor", "()Ljava/lang/String;", "GetBorderColorHandler")]
			public abstract string BorderColor ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
			[Register ("borderWidth", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetBorderWidthHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size BorderWidth ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
			[Register ("cornerRadius", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetCornerRadiusHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size CornerRadius ();
			/// <summary>
			/// String result, marshaled with NewString in n_FontColor.
			/// </summary>
			[Register ("fontColor", "()Ljava/lang/String;", "GetFontColorHandler")]
			public abstract string FontColor ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
			[Register ("fontSize", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetFontSizeHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size FontSize ();
			/// <summary>
			/// Java String id(), returned as a new Java string by n_Id.
			/// </summary>
			[Register ("id", "()Ljava/lang/String;", "GetIdHandler")]
			public abstract string Id ();
			/// <summary>
			/// ()I: a 32-bit int, passed through n_Index without conversion.
			/// </summary>
			[Register ("index", "()I", "GetIndexHandler")]
			public abstract int Index ();
			/// <summary>
			/// Java String text(), returned as a new Java string by n_Text.
			/// </summary>
			[Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
			public abstract string Text ();
			// from: Android.OS.IParcelable
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public abstract int DescribeContents ();
			// from: Android.OS.IParcelable
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public abstract void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags);
			/// <summary>
			/// Cache for the Java Button class. It is separate from the outer class's cache because
			/// the JNI class differs.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Button", typeof (Button));
			/// <summary>
			/// Directs inherited member lookups to the Button class cache.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			/// <summary>
			/// JNI class handle for the Java Button class, owned by _members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			/// <summary>
			/// Wraps an existing Java Button, with transfer setting who owns javaReference.
			/// </summary>
			protected Button (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Creates the Java peer for a managed Button subclass, using the same two-step pattern
			/// as the InAppMessage constructor.
			/// </summary>
			[Register (".ctor", "()V", "")]
			public unsafe Button () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle is already present when Java created the object and is activating this
				// peer, so no second Java object is made.
				if (Handle != IntPtr.Zero)
					return;
				try {
					// GetType() selects the subclass's Java peer class, since the abstract Java
					// Button class cannot be instantiated.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java ()V constructor after the handle is registered, so callbacks
					// from that constructor find this peer.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for Button's n_A. It is separate from InAppMessage.cb_a because each
			/// nested class has its own statics.
			/// </summary>
			static Delegate? cb_a;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in Button.A's Register attribute.
			/// </summary>
			static Delegate GetAHandler ()
			{
				if (cb_a == null)
					cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
				return cb_a;
			}

			/// <summary>
			/// Callback for a() on a managed Button subclass.
			/// </summary>
			static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns a reference to the JSON object behind the wrapper rather than a string,
				// unlike the outer n_A.
				return JNIEnv.ToLocalJniHandle (__this.A ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_Action.
			/// </summary>
			static Delegate? cb_action;
#pragma warning disable 0169
			static Delegate GetActionHandler ()
			{
				if (cb_action == null)
					cb_action = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Action);
				return cb_action;
			}

			/// <summary>
			/// Callback for action() on a managed Button subclass.
			/// </summary>
			static IntPtr n_Action (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the override's string into a new Java string, which the JVM frees when
				// the call returns.
				return JNIEnv.NewString (__this.Action ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_InvokeActionType. The Java name is actionType.
			/// </summary>
			static Delegate? cb_actionType;
#pragma warning disable 0169
			static Delegate GetInvokeActionTypeHandler ()
			{
				if (cb_actionType == null)
					cb_actionType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InvokeActionType);
				return cb_actionType;
			}

			/// <summary>
			/// The Invoke prefix separates this method from the nested ActionType enum, which C#
			/// does not allow to share a name with a member.
			/// </summary>
			static IntPtr n_InvokeActionType (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns a reference to the Java ActionType constant behind the managed wrapper.
				return JNIEnv.ToLocalJniHandle (__this.InvokeActionType ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Static Java method b(JSONObject) returning a Button. What it does with the JSON is
			/// decided on the Java side.
			/// </summary>
			[Register ("b", "(Lorg/json/JSONObject;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button B (global::Org.Json.JSONObject? p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null argument is sent as a Java null. Otherwise the wrapper's existing
					// handle is passed without a new reference.
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// The static method ID comes from the Button class cache, not from the outer
					// class's cache.
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("b.(Lorg/json/JSONObject;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button;", __args);
					// Takes ownership of the returned local reference. A Java null result yields
					// null.
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the JSONObject wrapper alive until Java has finished with its handle,
					// even if the call throws.
					GC.KeepAlive (p0);
				}
			}

			/// <summary>
			/// Delegate cache for Button's n_BackgroundColor.
			/// </summary>
			static Delegate? cb_backgroundColor;
#pragma warning disable 0169
			static Delegate GetBackgroundColorHandler ()
			{
				if (cb_backgroundColor == null)
					cb_backgroundColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BackgroundColor);
				return cb_backgroundColor;
			}

			/// <summary>
			/// Callback for backgroundColor() on a managed Button subclass. It returns a new Java
			/// string.
			/// </summary>
			static IntPtr n_BackgroundColor (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.BackgroundColor ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Button's n_BorderColor.
			/// </summary>
			static Delegate? cb_borderColor;
#pragma warning disable 0169
			static Delegate GetBorderColorHandler ()
			{
				if (cb_borderColor == null)
					cb_borderColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BorderColor);
				return cb_borderColor;
			}

			/// <summary>
			/// Callback for borderColor(), marshaled through NewString.
			/// </summary>
			static IntPtr n_BorderColor (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.BorderColor ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Button's n_BorderWidth.
			/// </summary>
			static Delegate? cb_borderWidth;
#pragma warning disable 0169
			static Delegate GetBorderWidthHandler ()
			{
				if (cb_borderWidth == null)
					cb_borderWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BorderWidth);
				return cb_borderWidth;
			}

			/// <summary>
			/// Callback for borderWidth(), returning a reference to the Java Size constant.
			/// </summary>
			static IntPtr n_BorderWidth (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.BorderWidth ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Button's n_CornerRadius.
			/// </summary>
			static Delegate? cb_cornerRadius;
#pragma warning disable 0169
			static Delegate GetCornerRadiusHandler ()
			{
				if (cb_cornerRadius == null)
					cb_cornerRadius = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CornerRadius);
				return cb_cornerRadius;
			}

			/// <summary>
			/// Callback for cornerRadius(), returning a reference to the Java Size constant.
			/// </summary>
			static IntPtr n_CornerRadius (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.CornerRadius ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_FontColor.
			/// </summary>
			static Delegate? cb_fontColor;
#pragma warning disable 0169
			static Delegate GetFontColorHandler ()
			{
				if (cb_fontColor == null)
					cb_fontColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FontColor);
				return cb_fontColor;
			}

			/// <summary>
			/// Callback for fontColor(), returning a new Java string.
			/// </summary>
			static IntPtr n_FontColor (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.FontColor ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_FontSize.
			/// </summary>
			static Delegate? cb_fontSize;
#pragma warning disable 0169
			static Delegate GetFontSizeHandler ()
			{
				if (cb_fontSize == null)
					cb_fontSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FontSize);
				return cb_fontSize;
			}

			/// <summary>
			/// Callback for fontSize(). The Size wrapper becomes a local reference to its Java
			/// constant.
			/// </summary>
			static IntPtr n_FontSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.FontSize ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Button's n_Id.
			/// </summary>
			static Delegate? cb_id;
#pragma warning disable 0169
			static Delegate GetIdHandler ()
			{
				if (cb_id == null)
					cb_id = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Id);
				return cb_id;
			}

			/// <summary>
			/// Callback for id(), returning a new Java string.
			/// </summary>
			static IntPtr n_Id (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.Id ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_Index.
			/// </summary>
			static Delegate? cb_index;
#pragma warning disable 0169
			static Delegate GetIndexHandler ()
			{
				if (cb_index == null)
					cb_index = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Index);
				return cb_index;
			}

			/// <summary>
			/// Callback for index(), a primitive with no reference handling.
			/// </summary>
			static int n_Index (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The int goes back unchanged. For example, an override returning 2 makes Java's
				// index() return 2.
				return __this.Index ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_Text.
			/// </summary>
			static Delegate? cb_text;
#pragma warning disable 0169
			static Delegate GetTextHandler ()
			{
				if (cb_text == null)
					cb_text = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Text);
				return cb_text;
			}

			/// <summary>
			/// Callback for text(), returning a new Java string.
			/// </summary>
			static IntPtr n_Text (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.Text ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Button's describeContents callback.
			/// </summary>
			static Delegate? cb_describeContents;
#pragma warning disable 0169
			static Delegate GetDescribeContentsHandler ()
			{
				if (cb_describeContents == null)
					cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
				return cb_describeContents;
			}

			/// <summary>
			/// Returns the override's parcel-content bitmask to Android unchanged.
			/// </summary>
			static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.DescribeContents ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Button's writeToParcel callback.
			/// </summary>
			static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_writeToParcel_Landroid_os_Parcel_I == null)
					cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
				return cb_writeToParcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Android calls this while flattening a managed Button subclass into a Parcel.
			/// </summary>
			static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The Parcel reference belongs to the JVM frame, so it is wrapped with
				// DoNotTransfer.
				global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
				// The flags are cast without validation. For example, 0 passes through as a value
				// with no flags set.
				global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
				__this.WriteToParcel (p0!, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Java enum for a button's action, with constants Close, LocationSettings,
			/// PushSettings and Url.
			/// </summary>
			[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType", DoNotGenerateAcw=true)]
			public sealed class ActionType : global::Java.Lang.Enum {
				/// <summary>
				/// Cache for the Java ActionType class, nested two levels deep, which is why the
				/// name has two $ separators.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType", typeof (ActionType));
				/// <summary>
				/// Each read goes through JNI to the Java static field close and wraps the result.
				/// </summary>
				[Register ("close")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType Close {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("close.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				/// <summary>
				/// Read from the Java static field locationSettings on every access.
				/// </summary>
				[Register ("locationSettings")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType LocationSettings {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("locationSettings.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				/// <summary>
				/// Read from the Java static field pushSettings on every access.
				/// </summary>
				[Register ("pushSettings")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType PushSettings {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("pushSettings.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				/// <summary>
				/// Read from the Java static field url on every access.
				/// </summary>
				[Register ("url")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType Url {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("url.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				/// <summary>
				/// JNI class handle for the Java ActionType enum.
				/// </summary>
				internal static IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}
				/// <summary>
				/// Wraps an existing ActionType constant. It is internal, so only the runtime
				/// creates instances.
				/// </summary>
				internal ActionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
				/// <summary>
				/// Matches the Java constant name exactly. ValueOf("pushSettings") gives
				/// PushSettings, but ValueOf("PushSettings") does not match, because the Java name
				/// starts with a lowercase letter, and Java throws IllegalArgumentException.
				/// </summary>
				[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", "")]
				public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType ValueOf (string? p0)
				{
					// Local jstring owned by this method, released in the finally block.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_p0);
						// Resolved through ActionType's own cache under the valueOf key with its
						// full signature.
						global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", __args);
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType> (__result.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						// Released even when valueOf throws, so no local reference leaks.
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
				/// <summary>
				/// Returns every ActionType constant in Java declaration order.
				/// </summary>
				[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", "")]
				public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType[] Values ()
				{
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", __args);
						// Builds a managed ActionType array from the Java array and releases the
						// local array reference.
						return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType));
					} finally {
					}
				}
			}
		}
		/// <summary>
		/// Concrete wrapper the runtime uses for a Java Button whose class has no managed subclass.
		/// Each override makes a virtual JNI call, so the Java object's own implementation runs. It
		/// is registered under the same Java class name as Button.
		/// </summary>
		[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Button", DoNotGenerateAcw=true)]
		internal class ButtonInvoker : Button {
			/// <summary>
			/// Cache for the same Java Button class but registered against ButtonInvoker, so
			/// ManagedPeerType reports the invoker type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Button", typeof (ButtonInvoker));

			/// <summary>
			/// Directs inherited lookups to the invoker's cache.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Reports ButtonInvoker as the managed type. ThresholdClass is inherited from Button,
			/// which names the same Java class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Public so the runtime can create the wrapper from a handle and an ownership mode
			/// when Java hands back a Button.
			/// </summary>
			public ButtonInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Calls the Java a() on the wrapped object and wraps the returned JSON object.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public override unsafe global::Org.Json.JSONObject A ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// InvokeAbstractObjectMethod makes a virtual JNI call, so dispatch goes to the
					// runtime Java class of the object.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/json/JSONObject;", this, __args);
					// The returned local reference is handed to the new wrapper, which releases
					// it.
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java action() string.
			/// </summary>
			[Register ("action", "()Ljava/lang/String;", "GetActionHandler")]
			public override unsafe string Action ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("action.()Ljava/lang/String;", this, __args);
					// GetString converts the jstring to a .NET string and frees the local
					// reference. A Java null comes back as null despite the non-nullable return
					// type; the ! only silences the compiler.
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java actionType() result.
			/// </summary>
			[Register ("actionType", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", "GetInvokeActionTypeHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType InvokeActionType ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("actionType.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Button$ActionType;", this, __args);
					// Wraps the returned Java enum constant as an ActionType, taking over the
					// local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Button.ActionType> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java backgroundColor() string.
			/// </summary>
			[Register ("backgroundColor", "()Ljava/lang/String;", "GetBackgroundColorHandler")]
			public override unsafe string BackgroundColor ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("backgroundColor.()Ljava/lang/String;", this, __args);
					// Converts the jstring and frees the local reference.
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java borderColor() string, converted as in BackgroundColor.
			/// </summary>
			[Register ("borderColor", "()Ljava/lang/String;", "GetBorderColorHandler")]
			public override unsafe string BorderColor ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("borderColor.()Ljava/lang/String;", this, __args);
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java borderWidth() result.
			/// </summary>
			[Register ("borderWidth", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetBorderWidthHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size BorderWidth ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("borderWidth.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", this, __args);
					// Wraps the returned Size constant and takes over its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java cornerRadius() result and wraps it as a Size, as in BorderWidth.
			/// </summary>
			[Register ("cornerRadius", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetCornerRadiusHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size CornerRadius ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("cornerRadius.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java fontColor() string.
			/// </summary>
			[Register ("fontColor", "()Ljava/lang/String;", "GetFontColorHandler")]
			public override unsafe string FontColor ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("fontColor.()Ljava/lang/String;", this, __args);
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java fontSize() result and wraps it as a Size.
			/// </summary>
			[Register ("fontSize", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetFontSizeHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size FontSize ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("fontSize.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java id() string.
			/// </summary>
			[Register ("id", "()Ljava/lang/String;", "GetIdHandler")]
			public override unsafe string Id ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("id.()Ljava/lang/String;", this, __args);
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java index() int.
			/// </summary>
			[Register ("index", "()I", "GetIndexHandler")]
			public override unsafe int Index ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// InvokeAbstractInt32Method returns the primitive directly, so there is no
					// reference to release.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("index.()I", this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Reads the Java text() string.
			/// </summary>
			[Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
			public override unsafe string Text ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("text.()Ljava/lang/String;", this, __args);
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Forwards describeContents() to the Java object.
			/// </summary>
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public override unsafe int DescribeContents ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The Java int bitmask is returned as is.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Forwards writeToParcel to the Java object, whose own implementation writes into
			/// dest.
			/// </summary>
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public override unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null dest is sent as a Java null. Otherwise the Parcel's existing handle
					// is passed.
					__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
					// Sends the enum's raw value. For example, ParcelableWriteFlags.ReturnValue
					// reaches Java as 1.
					__args [1] = new JniArgumentValue ((int) flags);
					// Virtual void call, so the Java object's own writeToParcel runs.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
				} finally {
					// Keeps the Parcel wrapper alive until Java has finished writing through its
					// handle.
					GC.KeepAlive (dest);
				}
			}

		}

		/// <summary>
		/// Java enum with the constants Stacked and TwoUp, returned by
		/// InAppMessage.ButtonConfiguration.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig", DoNotGenerateAcw=true)]
		public sealed class ButtonConfig : global::Java.Lang.Enum {
			/// <summary>
			/// Cache for the Java ButtonConfig class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig", typeof (ButtonConfig));
			/// <summary>
			/// Each access reads the Java static field stacked through JNI and wraps it.
			/// </summary>
			[Register ("stacked")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig Stacked {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("stacked.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Each access reads the Java static field twoUp.
			/// </summary>
			[Register ("twoUp")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig TwoUp {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("twoUp.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			/// <summary>
			/// Wraps an existing ButtonConfig constant. Only the runtime calls it.
			/// </summary>
			internal ButtonConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Exact, case-sensitive match on the Java name. ValueOf("twoUp") gives TwoUp, while
			/// ValueOf("TwoUp") makes Java throw IllegalArgumentException.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig ValueOf (string? p0)
			{
				// Local jstring owned by this method, deleted in finally.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Frees the name string even when the lookup throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			/// <summary>
			/// Returns every ButtonConfig constant in Java declaration order.
			/// </summary>
			[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig[] Values ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$ButtonConfig;", __args);
					// Builds a managed ButtonConfig array and releases the local array reference.
					return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.ButtonConfig));
				} finally {
				}
			}
		}

		/// <summary>
		/// Abstract Java-backed close button with a JSON accessor, an alignment and parcel support.
		/// CloseButtonInvoker serves Java instances that have no managed subclass.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$CloseButton", DoNotGenerateAcw=true)]
		public abstract class CloseButton : global::Java.Lang.Object, global::Android.OS.IParcelable {
			/// <summary>
			/// Binds Java a() returning org.json.JSONObject, marshaled like Button.A.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public abstract global::Org.Json.JSONObject A ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Alignment
			[Register ("alignment", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", "GetAlignmentHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment Alignment ();
			// from: Android.OS.IParcelable
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public abstract int DescribeContents ();
			// from: Android.OS.IParcelable
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public abstract void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags);
			/// <summary>
			/// Cache for the Java CloseButton class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$CloseButton", typeof (CloseButton));
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			/// <summary>
			/// Wraps an existing Java CloseButton, with transfer setting ownership of
			/// javaReference.
			/// </summary>
			protected CloseButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Creates a Java peer for a managed CloseButton subclass, using the two-step pattern.
			/// </summary>
			[Register (".ctor", "()V", "")]
			public unsafe CloseButton () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when Java has already built the object and is activating this
				// peer.
				if (Handle != IntPtr.Zero)
					return;
				try {
					// GetType() selects the subclass's Java peer class, because the abstract Java
					// class cannot be instantiated.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for CloseButton's n_A.
			/// </summary>
			static Delegate? cb_a;
#pragma warning disable 0169
			static Delegate GetAHandler ()
			{
				if (cb_a == null)
					cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
				return cb_a;
			}

			/// <summary>
			/// Callback for a() on a managed CloseButton subclass.
			/// </summary>
			static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns a local reference to the JSON object behind the wrapper.
				return JNIEnv.ToLocalJniHandle (__this.A ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_Alignment.
			/// </summary>
			static Delegate? cb_alignment;
#pragma warning disable 0169
			static Delegate GetAlignmentHandler ()
			{
				if (cb_alignment == null)
					cb_alignment = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Alignment);
				return cb_alignment;
			}

			/// <summary>
			/// Callback for alignment() on a managed CloseButton subclass.
			/// </summary>
			static IntPtr n_Alignment (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns a reference to the Java Alignment constant behind the wrapper.
				return JNIEnv.ToLocalJniHandle (__this.Alignment ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for CloseButton's describeContents callback.
			/// </summary>
			static Delegate? cb_describeContents;
#pragma warning disable 0169
			static Delegate GetDescribeContentsHandler ()
			{
				if (cb_describeContents == null)
					cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
				return cb_describeContents;
			}

			/// <summary>
			/// Returns the override's bitmask to Android unchanged.
			/// </summary>
			static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.DescribeContents ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for CloseButton's writeToParcel callback.
			/// </summary>
			static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_writeToParcel_Landroid_os_Parcel_I == null)
					cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
				return cb_writeToParcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Android calls this while flattening a managed CloseButton subclass into a Parcel.
			/// </summary>
			static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.CloseButton> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the JVM-owned Parcel reference without taking ownership.
				global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
				// The raw flags int is cast to the enum, with any unknown bits kept.
				global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
				__this.WriteToParcel (p0!, p1);
			}
#pragma warning restore 0169

		}
		/// <summary>
		/// Concrete wrapper for Java CloseButton objects that have no managed subclass. Each call
		/// is forwarded virtually to the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$CloseButton", DoNotGenerateAcw=true)]
		internal class CloseButtonInvoker : CloseButton {
			/// <summary>
			/// Cache for the Java CloseButton class, registered against the invoker type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$CloseButton", typeof (CloseButtonInvoker));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Reports CloseButtonInvoker as the managed type for this cache.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Public so the runtime can wrap a Java CloseButton handle with the given ownership
			/// mode.
			/// </summary>
			public CloseButtonInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Calls the Java a() and wraps the JSON object, taking over the local reference.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public override unsafe global::Org.Json.JSONObject A ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/json/JSONObject;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java alignment() and wraps the result as an Alignment.
			/// </summary>
			[Register ("alignment", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", "GetAlignmentHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment Alignment ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("alignment.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", this, __args);
					// TransferLocalRef passes the returned reference to the wrapper, which
					// releases it.
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Forwards describeContents() and returns the Java int unchanged.
			/// </summary>
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public override unsafe int DescribeContents ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Forwards writeToParcel to the Java object.
			/// </summary>
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public override unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null Parcel is sent as a Java null. Otherwise its existing handle is
					// passed.
					__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
					__args [1] = new JniArgumentValue ((int) flags);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
				} finally {
					// Keeps dest alive until the Java call has returned.
					GC.KeepAlive (dest);
				}
			}

		}

		/// <summary>
		/// Java enum with the constants ImageTitleBody and TitleImageBody, returned by
		/// InAppMessage's layoutOrder().
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder", DoNotGenerateAcw=true)]
		public sealed class LayoutOrder : global::Java.Lang.Enum {
			/// <summary>
			/// Cache for the Java LayoutOrder class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder", typeof (LayoutOrder));
			/// <summary>
			/// Each access reads the Java static field ImageTitleBody through JNI. Unlike most
			/// constants here, the Java name starts with a capital letter.
			/// </summary>
			[Register ("ImageTitleBody")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder ImageTitleBody {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("ImageTitleBody.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Each access reads the Java static field TitleImageBody.
			/// </summary>
			[Register ("TitleImageBody")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder TitleImageBody {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("TitleImageBody.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			/// <summary>
			/// Wraps an existing LayoutOrder constant. Only the runtime calls it.
			/// </summary>
			internal LayoutOrder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// The names must match the capitalised Java names. ValueOf("TitleImageBody") gives
			/// TitleImageBody, while ValueOf("titleImageBody") makes Java throw
			/// IllegalArgumentException.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder ValueOf (string? p0)
			{
				// Local jstring owned by this method and freed in finally.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			/// <summary>
			/// Returns both LayoutOrder constants in Java declaration order.
			/// </summary>
			[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder[] Values ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$LayoutOrder;", __args);
					// Builds the managed array and releases the local array reference.
					return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.LayoutOrder));
				} finally {
				}
			}
		}

		/// <summary>
		/// Abstract Java-backed media description with an alt text, border and corner settings, an
		/// image size and a URL string, and parcel support. MediaInvoker serves Java instances that
		/// have no managed subclass.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Media", DoNotGenerateAcw=true)]
		public abstract class Media : global::Java.Lang.Object, global::Android.OS.IParcelable {
			/// <summary>
			/// Binds Java a() returning org.json.JSONObject, marshaled like the other A methods.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public abstract global::Org.Json.JSONObject A ();
			/// <summary>
			/// Java String altText(), returned as a new Java string by n_AltText.
			/// </summary>
			[Register ("altText", "()Ljava/lang/String;", "GetAltTextHandler")]
			public abstract string AltText ();
			/// <summary>
			/// String result, marshaled with NewString in n_BorderColor.
			/// </summary>
			[Register ("borderColor", "()Ljava/lang/String;", "GetBorderColorHandler")]
			public abstract string BorderColor ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
			[Register ("borderWidth", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetBorderWidthHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size BorderWidth ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
			[Register ("cornerRadius", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetCornerRadiusHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size CornerRadius ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Media.ImageSize
			[Register ("size", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", "GetSizeHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize Size ();
			/// <summary>
			/// Java String url(). The value passes through as text and is never parsed here.
			/// </summary>
			[Register ("url", "()Ljava/lang/String;", "GetUrlHandler")]
			public abstract string Url ();
			// from: Android.OS.IParcelable
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public abstract int DescribeContents ();
			// from: Android.OS.IParcelable
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public abstract void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags);
			/// <summary>
			/// Cache for the Java Media class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Media", typeof (Media));
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			/// <summary>
			/// Wraps an existing Java Media object, with transfer setting ownership of
			/// javaReference.
			/// </summary>
			protected Media (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Creates a Java peer for a managed Media subclass, using the same two-step
			/// construction as the other abstract types.
			/// </summary>
			[Register (".ctor", "()V", "")]
			public unsafe Media () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when Java already built the object and is activating this peer.
				if (Handle != IntPtr.Zero)
					return;
				try {
					// GetType() picks the subclass's Java peer class instead of the abstract Media
					// class.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for Media's n_A.
			/// </summary>
			static Delegate? cb_a;
#pragma warning disable 0169
			static Delegate GetAHandler ()
			{
				if (cb_a == null)
					cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
				return cb_a;
			}

			/// <summary>
			/// Callback for a() on a managed Media subclass, returning a reference to the JSON
			/// object.
			/// </summary>
			static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.A ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_AltText.
			/// </summary>
			static Delegate? cb_altText;
#pragma warning disable 0169
			static Delegate GetAltTextHandler ()
			{
				if (cb_altText == null)
					cb_altText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AltText);
				return cb_altText;
			}

			/// <summary>
			/// Callback for altText() on a managed Media subclass.
			/// </summary>
			static IntPtr n_AltText (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Builds a new Java string from the override's text for the return value.
				return JNIEnv.NewString (__this.AltText ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Media's n_BorderColor.
			/// </summary>
			static Delegate? cb_borderColor;
#pragma warning disable 0169
			static Delegate GetBorderColorHandler ()
			{
				if (cb_borderColor == null)
					cb_borderColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BorderColor);
				return cb_borderColor;
			}

			/// <summary>
			/// Callback for borderColor(), returning a new Java string.
			/// </summary>
			static IntPtr n_BorderColor (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.BorderColor ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Media's n_BorderWidth.
			/// </summary>
			static Delegate? cb_borderWidth;
#pragma warning disable 0169
			static Delegate GetBorderWidthHandler ()
			{
				if (cb_borderWidth == null)
					cb_borderWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BorderWidth);
				return cb_borderWidth;
			}

			/// <summary>
			/// Callback for borderWidth(), returning a reference to the Java Size constant.
			/// </summary>
			static IntPtr n_BorderWidth (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.BorderWidth ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Media's n_CornerRadius.
			/// </summary>
			static Delegate? cb_cornerRadius;
#pragma warning disable 0169
			static Delegate GetCornerRadiusHandler ()
			{
				if (cb_cornerRadius == null)
					cb_cornerRadius = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CornerRadius);
				return cb_cornerRadius;
			}

			/// <summary>
			/// Callback for cornerRadius(), returning a reference to the Java Size constant.
			/// </summary>
			static IntPtr n_CornerRadius (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.CornerRadius ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_Size.
			/// </summary>
			static Delegate? cb_size;
#pragma warning disable 0169
			static Delegate GetSizeHandler ()
			{
				if (cb_size == null)
					cb_size = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Size);
				return cb_size;
			}

			/// <summary>
			/// Callback for size(). It returns a Media.ImageSize, not the outer Size enum.
			/// </summary>
			static IntPtr n_Size (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Java receives a local reference to the ImageSize constant behind the wrapper.
				return JNIEnv.ToLocalJniHandle (__this.Size ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for n_Url.
			/// </summary>
			static Delegate? cb_url;
#pragma warning disable 0169
			static Delegate GetUrlHandler ()
			{
				if (cb_url == null)
					cb_url = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Url);
				return cb_url;
			}

			/// <summary>
			/// Callback for url() on a managed Media subclass.
			/// </summary>
			static IntPtr n_Url (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the override's URL string into a new Java string.
				return JNIEnv.NewString (__this.Url ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Media's describeContents callback.
			/// </summary>
			static Delegate? cb_describeContents;
#pragma warning disable 0169
			static Delegate GetDescribeContentsHandler ()
			{
				if (cb_describeContents == null)
					cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
				return cb_describeContents;
			}

			/// <summary>
			/// Returns the override's bitmask to Android unchanged.
			/// </summary>
			static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.DescribeContents ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for Media's writeToParcel callback.
			/// </summary>
			static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_writeToParcel_Landroid_os_Parcel_I == null)
					cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
				return cb_writeToParcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Android calls this while flattening a managed Media subclass into a Parcel.
			/// </summary>
			static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the JVM-owned Parcel reference without taking ownership of it.
				global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
				// Casts the flags without validation. For example, 1 becomes ReturnValue.
				global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
				__this.WriteToParcel (p0!, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Java enum nested in Media, with the constants E2e, Full and Inset, returned by
			/// Media.Size. It is a different Java class from the outer Size enum.
			/// </summary>
			[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize", DoNotGenerateAcw=true)]
			public sealed class ImageSize : global::Java.Lang.Enum {
				/// <summary>
				/// Cache for the Java ImageSize class, whose name has two $ separators.
				/// </summary>
				static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize", typeof (ImageSize));
				/// <summary>
				/// Each access reads the Java static field e2e through JNI and wraps it.
				/// </summary>
				[Register ("e2e")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize E2e {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("e2e.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				/// <summary>
				/// Read from the Java static field full. It is not the same constant as Type.Full,
				/// which belongs to a different Java enum.
				/// </summary>
				[Register ("full")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize Full {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("full.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				/// <summary>
				/// Read from the Java static field inset on every access.
				/// </summary>
				[Register ("inset")]
				public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize Inset {
					get {
						global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("inset.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;");
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize> (__v.Handle, JniHandleOwnership.TransferLocalRef);
					}
				}
				internal static IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				public override global::Java.Interop.JniPeerMembers JniPeerMembers {
					get { return _members; }
				}
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				protected override IntPtr ThresholdClass {
					get { return _members.JniPeerType.PeerReference.Handle; }
				}
				[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
				[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
				protected override global::System.Type ThresholdType {
					get { return _members.ManagedPeerType; }
				}
				/// <summary>
				/// Wraps an existing ImageSize constant. Only the runtime calls it.
				/// </summary>
				internal ImageSize (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
				/// <summary>
				/// Exact match on the Java name. ValueOf("inset") gives Inset, while
				/// ValueOf("Inset") makes Java throw IllegalArgumentException.
				/// </summary>
				[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", "")]
				public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize ValueOf (string? p0)
				{
					// Local jstring owned by this method and deleted in finally.
					IntPtr native_p0 = JNIEnv.NewString (p0);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_p0);
						global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", __args);
						return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize> (__result.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
				/// <summary>
				/// Returns every ImageSize constant in Java declaration order.
				/// </summary>
				[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", "")]
				public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize[] Values ()
				{
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", __args);
						// Builds a managed ImageSize array and releases the local array reference.
						return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize));
					} finally {
					}
				}
			}
		}
		/// <summary>
		/// Concrete wrapper for Java Media objects that have no managed subclass. Every getter is
		/// forwarded virtually to the Java object.
		/// </summary>
		[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Media", DoNotGenerateAcw=true)]
		internal class MediaInvoker : Media {
			/// <summary>
			/// Cache for the Java Media class, registered against MediaInvoker.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Media", typeof (MediaInvoker));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Public so the runtime can wrap a Java Media handle with the given ownership mode.
			/// </summary>
			public MediaInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Calls the Java a() and wraps the returned JSON object.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public override unsafe global::Org.Json.JSONObject A ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/json/JSONObject;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java altText().
			/// </summary>
			[Register ("altText", "()Ljava/lang/String;", "GetAltTextHandler")]
			public override unsafe string AltText ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("altText.()Ljava/lang/String;", this, __args);
					// Converts the jstring and frees it. A Java null gives null despite the
					// non-nullable signature.
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java borderColor(), converted as in AltText.
			/// </summary>
			[Register ("borderColor", "()Ljava/lang/String;", "GetBorderColorHandler")]
			public override unsafe string BorderColor ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("borderColor.()Ljava/lang/String;", this, __args);
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java borderWidth() and wraps the returned Size constant.
			/// </summary>
			[Register ("borderWidth", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetBorderWidthHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size BorderWidth ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("borderWidth.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java cornerRadius() and wraps the returned Size constant.
			/// </summary>
			[Register ("cornerRadius", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetCornerRadiusHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size CornerRadius ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("cornerRadius.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java size() and wraps the result as a Media.ImageSize.
			/// </summary>
			[Register ("size", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", "GetSizeHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize Size ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("size.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Media$ImageSize;", this, __args);
					// The new wrapper takes over the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Media.ImageSize> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java url().
			/// </summary>
			[Register ("url", "()Ljava/lang/String;", "GetUrlHandler")]
			public override unsafe string Url ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("url.()Ljava/lang/String;", this, __args);
					// Converts the returned jstring to a .NET string and releases the local
					// reference.
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Forwards describeContents() and returns the Java int as is.
			/// </summary>
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public override unsafe int DescribeContents ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Forwards writeToParcel so the Java object writes itself into dest.
			/// </summary>
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public override unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
					// Sends the raw flag value. For example, ReturnValue is sent as 1.
					__args [1] = new JniArgumentValue ((int) flags);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
				} finally {
					// Keeps the Parcel wrapper reachable until Java has finished with it.
					GC.KeepAlive (dest);
				}
			}

		}

		/// <summary>
		/// Java enum with the constants L, M and S, used by the border width, corner radius and
		/// font size getters across these types.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Size", DoNotGenerateAcw=true)]
		public sealed class Size : global::Java.Lang.Enum {
			/// <summary>
			/// Cache for the outer Java Size class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Size", typeof (Size));
			/// <summary>
			/// Each access reads the Java static field l through JNI and wraps it.
			/// </summary>
			[Register ("l")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size L {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("l.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read from the Java static field m on every access.
			/// </summary>
			[Register ("m")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size M {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("m.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read from the Java static field s on every access.
			/// </summary>
			[Register ("s")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size S {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("s.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// JNI class handle for the Java Size enum, owned by _members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			/// <summary>
			/// Wraps an existing Size constant. Only the runtime calls it.
			/// </summary>
			internal Size (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Matches the lowercase Java names. ValueOf("m") gives M, while ValueOf("M") makes
			/// Java throw IllegalArgumentException.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size ValueOf (string? p0)
			{
				// Local jstring owned by this method and deleted in finally.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			/// <summary>
			/// Returns every Size constant in Java declaration order.
			/// </summary>
			[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size[] Values ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", __args);
					// Builds a managed Size array from the Java array and releases the local array
					// reference.
					return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size));
				} finally {
				}
			}
		}

		/// <summary>
		/// Abstract Java-backed text element with alignment, font colour, font size and text, used
		/// for the message title and body. TextFieldInvoker serves Java instances that have no
		/// managed subclass.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$TextField", DoNotGenerateAcw=true)]
		public abstract class TextField : global::Java.Lang.Object, global::Android.OS.IParcelable {
			/// <summary>
			/// Binds Java a() returning org.json.JSONObject, marshaled like the other A methods.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public abstract global::Org.Json.JSONObject A ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Alignment
			[Register ("alignment", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", "GetAlignmentHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment Alignment ();
			/// <summary>
			/// String result, marshaled with NewString in n_FontColor.
			/// </summary>
			[Register ("fontColor", "()Ljava/lang/String;", "GetFontColorHandler")]
			public abstract string FontColor ();
			// JavaType: com.salesforce.marketingcloud.messages.iam.InAppMessage.Size
			[Register ("fontSize", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetFontSizeHandler")]
			public abstract global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size FontSize ();
			/// <summary>
			/// Java String text(), returned as a new Java string by n_Text.
			/// </summary>
			[Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
			public abstract string Text ();
			// from: Android.OS.IParcelable
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public abstract int DescribeContents ();
			// from: Android.OS.IParcelable
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public abstract void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags);
			/// <summary>
			/// Cache for the Java TextField class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$TextField", typeof (TextField));
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			/// <summary>
			/// Wraps an existing Java TextField, with transfer setting ownership of javaReference.
			/// </summary>
			protected TextField (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Creates a Java peer for a managed TextField subclass.
			/// </summary>
			[Register (".ctor", "()V", "")]
			public unsafe TextField () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when Java already built the object and is activating this peer.
				if (Handle != IntPtr.Zero)
					return;
				try {
					// GetType() picks the subclass's Java peer class rather than the abstract
					// TextField class.
					JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					// The handle is registered before the Java constructor runs, so early
					// callbacks find this peer.
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes construction by running the Java ()V constructor.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for TextField's n_A.
			/// </summary>
			static Delegate? cb_a;
#pragma warning disable 0169
			static Delegate GetAHandler ()
			{
				if (cb_a == null)
					cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
				return cb_a;
			}

			/// <summary>
			/// Callback for a() on a managed TextField subclass, returning a reference to the JSON
			/// object.
			/// </summary>
			static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.A ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TextField's n_Alignment.
			/// </summary>
			static Delegate? cb_alignment;
#pragma warning disable 0169
			static Delegate GetAlignmentHandler ()
			{
				if (cb_alignment == null)
					cb_alignment = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Alignment);
				return cb_alignment;
			}

			/// <summary>
			/// Callback for alignment(), returning a reference to the Java Alignment constant.
			/// </summary>
			static IntPtr n_Alignment (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Alignment ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TextField's n_FontColor.
			/// </summary>
			static Delegate? cb_fontColor;
#pragma warning disable 0169
			static Delegate GetFontColorHandler ()
			{
				if (cb_fontColor == null)
					cb_fontColor = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FontColor);
				return cb_fontColor;
			}

			/// <summary>
			/// Callback for fontColor(), returning a new Java string.
			/// </summary>
			static IntPtr n_FontColor (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.FontColor ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TextField's n_FontSize.
			/// </summary>
			static Delegate? cb_fontSize;
#pragma warning disable 0169
			static Delegate GetFontSizeHandler ()
			{
				if (cb_fontSize == null)
					cb_fontSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FontSize);
				return cb_fontSize;
			}

			/// <summary>
			/// Callback for fontSize(), returning a reference to the Java Size constant.
			/// </summary>
			static IntPtr n_FontSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.FontSize ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TextField's n_Text.
			/// </summary>
			static Delegate? cb_text;
#pragma warning disable 0169
			static Delegate GetTextHandler ()
			{
				if (cb_text == null)
					cb_text = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Text);
				return cb_text;
			}

			/// <summary>
			/// Callback for text(), returning a new Java string.
			/// </summary>
			static IntPtr n_Text (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewString (__this.Text ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TextField's describeContents callback.
			/// </summary>
			static Delegate? cb_describeContents;
#pragma warning disable 0169
			static Delegate GetDescribeContentsHandler ()
			{
				if (cb_describeContents == null)
					cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
				return cb_describeContents;
			}

			/// <summary>
			/// Returns the override's bitmask to Android unchanged.
			/// </summary>
			static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.DescribeContents ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Delegate cache for TextField's writeToParcel callback.
			/// </summary>
			static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_writeToParcel_Landroid_os_Parcel_I == null)
					cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
				return cb_writeToParcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Android calls this while flattening a managed TextField subclass into a Parcel.
			/// </summary>
			static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
			{
				global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.TextField> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.OS.Parcel? p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
				global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_flags;
				// The override receives the unwrapped Parcel and flags and writes its own fields.
				__this.WriteToParcel (p0!, p1);
			}
#pragma warning restore 0169

		}
		/// <summary>
		/// Concrete wrapper for Java TextField objects that have no managed subclass, such as the
		/// ones returned by InAppMessage's title() and body() when Java supplies them.
		/// </summary>
		[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$TextField", DoNotGenerateAcw=true)]
		internal class TextFieldInvoker : TextField {
			/// <summary>
			/// Cache for the Java TextField class, registered against TextFieldInvoker.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$TextField", typeof (TextFieldInvoker));

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Public so the runtime can wrap a Java TextField handle with the given ownership
			/// mode.
			/// </summary>
			public TextFieldInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			/// <summary>
			/// Calls the Java a() and wraps the returned JSON object.
			/// </summary>
			[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
			public override unsafe global::Org.Json.JSONObject A ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/json/JSONObject;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java alignment() and wraps the returned constant as an Alignment.
			/// </summary>
			[Register ("alignment", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", "GetAlignmentHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment Alignment ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("alignment.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Alignment;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Alignment> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java fontColor().
			/// </summary>
			[Register ("fontColor", "()Ljava/lang/String;", "GetFontColorHandler")]
			public override unsafe string FontColor ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("fontColor.()Ljava/lang/String;", this, __args);
					// Converts the returned jstring and releases the local reference.
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java fontSize() and wraps the returned Size constant.
			/// </summary>
			[Register ("fontSize", "()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", "GetFontSizeHandler")]
			public override unsafe global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size FontSize ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("fontSize.()Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Size;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Size> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Calls the Java text(), converted as in FontColor.
			/// </summary>
			[Register ("text", "()Ljava/lang/String;", "GetTextHandler")]
			public override unsafe string Text ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("text.()Ljava/lang/String;", this, __args);
					return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}

			/// <summary>
			/// Forwards describeContents() and returns the Java int unchanged.
			/// </summary>
			[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public override unsafe int DescribeContents ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, __args);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Forwards writeToParcel to the Java object.
			/// </summary>
			[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public override unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnumAttribute] global::Android.OS.ParcelableWriteFlags flags)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null dest is sent as a Java null. Otherwise its existing handle is passed.
					__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
					__args [1] = new JniArgumentValue ((int) flags);
					// Virtual void call, so the Java object's own writeToParcel implementation
					// runs.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
				} finally {
					// Keeps the Parcel wrapper alive for the duration of the Java call.
					GC.KeepAlive (dest);
				}
			}

		}

		/// <summary>
		/// Java enum with the constants BannerBottom, BannerTop, Full and Modal, returned by
		/// InAppMessage.B.
		/// </summary>
		[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Type", DoNotGenerateAcw=true)]
		public sealed class Type : global::Java.Lang.Enum {
			/// <summary>
			/// Cache for the Java Type class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessage$Type", typeof (Type));
			/// <summary>
			/// Each access reads the Java static field bannerBottom through JNI and wraps it.
			/// </summary>
			[Register ("bannerBottom")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type BannerBottom {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("bannerBottom.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read from the Java static field bannerTop on every access.
			/// </summary>
			[Register ("bannerTop")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type BannerTop {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("bannerTop.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read from the Java static field full. It is unrelated to Media.ImageSize.Full, which
			/// comes from another Java enum.
			/// </summary>
			[Register ("full")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type Full {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("full.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Read from the Java static field modal on every access.
			/// </summary>
			[Register ("modal")]
			public static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type Modal {
				get {
					global::Java.Interop.JniObjectReference __v = _members.StaticFields.GetObjectValue ("modal.Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;");
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// JNI class handle for the Java Type enum, owned by _members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			/// <summary>
			/// Wraps an existing Type constant. Only the runtime calls it.
			/// </summary>
			internal Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Exact match on the camel-case Java names. ValueOf("bannerTop") gives BannerTop,
			/// while ValueOf("BannerTop") makes Java throw IllegalArgumentException.
			/// </summary>
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type ValueOf (string? p0)
			{
				// Local jstring owned by this method and deleted in finally.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Released even when valueOf throws, so a failed lookup leaks no local
					// reference.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
			/// <summary>
			/// Returns all four Type constants in Java declaration order.
			/// </summary>
			[Register ("values", "()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;", "")]
			public unsafe static global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type[] Values ()
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/salesforce/marketingcloud/messages/iam/InAppMessage$Type;", __args);
					// Builds a managed Type array from the Java array and releases the local array
					// reference.
					return (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage.Type));
				} finally {
				}
			}
		}

	}
}
