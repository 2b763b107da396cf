/*
 * Binds three methods of a Java helper that act on Android views. One looks up a view by tag
 * starting from a given view; the other two each take a single view and return nothing. Each
 * outward call passes JNI handles for the views and the tag, zero for null, and keeps their
 * managed wrappers alive until Java returns. FindViewWithTag also turns the returned Java
 * reference into a managed View. Every method has a cached delegate and a static n_ entry point,
 * so Java can call managed overrides; construction and the member table follow the same pattern as
 * the other helpers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ViewHelper']"
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/ViewHelper", DoNotGenerateAcw=true)]
	public partial class ViewHelper : global::Com.Garroza.Injectablehelper.InjectableHelper {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ViewHelper']/method[@name='findViewWithTag' and count(parameter)=3 and parameter[1][@type='android.view.View'] and parameter[2][@type='java.lang.Object'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("findViewWithTag", "(Landroid/view/View;Ljava/lang/Object;I)Landroid/view/View;", "GetFindViewWithTag_Landroid_view_View_Ljava_lang_Object_IHandler")]
		public virtual unsafe global::Android.Views.View? FindViewWithTag (global::Android.Views.View? currentView, global::Java.Lang.Object? tag, int tagKey)
		{
			// The JNI signature names a View, an Object and an int in, and a View out.
			const string __id = "findViewWithTag.(Landroid/view/View;Ljava/lang/Object;I)Landroid/view/View;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// currentView is cast to Java.Lang.Object to read its JNI handle; tag already has
				// that type.
				__args [0] = new JniArgumentValue ((currentView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currentView).Handle);
				__args [1] = new JniArgumentValue ((tag == null) ? IntPtr.Zero : tag.Handle);
				// tagKey goes across as a plain JNI int.
				__args [2] = new JniArgumentValue (tagKey);
				// Object-returning call: the result arrives as a Java local reference, or a zero
				// handle.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets GetObject reuse or create the managed View for that
				// reference and release the local reference. A zero handle yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both wrappers must stay reachable until Java is done with their handles, so each
				// one is kept alive separately.
				GC.KeepAlive (currentView);
				GC.KeepAlive (tag);
			}
		}

		/// <summary>
		/// Bridge cache for Java-to-managed findViewWithTag calls.
		/// </summary>
		static Delegate cb_findViewWithTag_Landroid_view_View_Ljava_lang_Object_I;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on FindViewWithTag and built once on demand.
		/// </summary>
		static Delegate GetFindViewWithTag_Landroid_view_View_Ljava_lang_Object_IHandler ()
		{
			if (cb_findViewWithTag_Landroid_view_View_Ljava_lang_Object_I == null)
				cb_findViewWithTag_Landroid_view_View_Ljava_lang_Object_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLI_L) n_FindViewWithTag_Landroid_view_View_Ljava_lang_Object_I);
			return cb_findViewWithTag_Landroid_view_View_Ljava_lang_Object_I;
		}

		/// <summary>
		/// Inward entry point. The tag arrives as a plain Java.Lang.Object, and the managed result
		/// is turned into a fresh local reference for the Java caller, zero when it is null.
		/// </summary>
		static IntPtr n_FindViewWithTag_Landroid_view_View_Ljava_lang_Object_I (IntPtr jnienv, IntPtr native__this, IntPtr native_currentView, IntPtr native_tag, int tagKey)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.ViewHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The `!` adds no check, so a null Java view would reach FindViewWithTag as null.
			var currentView = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_currentView, JniHandleOwnership.DoNotTransfer)!;
			var tag = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_tag, JniHandleOwnership.DoNotTransfer);
			// Java receives a new local reference to the managed result, independent of the
			// wrapper's own handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.FindViewWithTag (currentView, tag, tagKey));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ViewHelper']/method[@name='setSelectableItemBackground' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("setSelectableItemBackground", "(Landroid/view/View;)V", "GetSetSelectableItemBackground_Landroid_view_View_Handler")]
		public virtual unsafe void SetSelectableItemBackground (global::Android.Views.View? view)
		{
			// Same call shape as FindViewWithTag, with a single argument and no result.
			const string __id = "setSelectableItemBackground.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null view is passed as a zero handle.
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the view wrapper alive for the duration of the Java call.
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Bridge cache for setSelectableItemBackground, filled on first request.
		/// </summary>
		static Delegate cb_setSelectableItemBackground_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetSetSelectableItemBackground_Landroid_view_View_Handler ()
		{
			if (cb_setSelectableItemBackground_Landroid_view_View_ == null)
				cb_setSelectableItemBackground_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSelectableItemBackground_Landroid_view_View_);
			return cb_setSelectableItemBackground_Landroid_view_View_;
		}

		/// <summary>
		/// Resolves the receiver and view without taking ownership of the caller's references, then
		/// calls the virtual managed method.
		/// </summary>
		static void n_SetSelectableItemBackground_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.ViewHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectableItemBackground (view);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ViewHelper']/method[@name='setSelectableItemBackgroundBorderless' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("setSelectableItemBackgroundBorderless", "(Landroid/view/View;)V", "GetSetSelectableItemBackgroundBorderless_Landroid_view_View_Handler")]
		public virtual unsafe void SetSelectableItemBackgroundBorderless (global::Android.Views.View? view)
		{
			// Key for the borderless variant. Apart from this key, the method matches
			// SetSelectableItemBackground.
			const string __id = "setSelectableItemBackgroundBorderless.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the view reachable until Java returns.
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Separate bridge cache, so each Java method has its own delegate.
		/// </summary>
		static Delegate cb_setSelectableItemBackgroundBorderless_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetSetSelectableItemBackgroundBorderless_Landroid_view_View_Handler ()
		{
			if (cb_setSelectableItemBackgroundBorderless_Landroid_view_View_ == null)
				cb_setSelectableItemBackgroundBorderless_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSelectableItemBackgroundBorderless_Landroid_view_View_);
			return cb_setSelectableItemBackgroundBorderless_Landroid_view_View_;
		}

		/// <summary>
		/// Java calls to the borderless variant are routed here, then to the virtual managed
		/// method.
		/// </summary>
		static void n_SetSelectableItemBackgroundBorderless_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.ViewHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectableItemBackgroundBorderless (view);
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ViewHelper']/constructor[@name='ViewHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ViewHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already bound to this peer, no new one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Instantiates the Java class for the runtime type, so managed subclasses get
				// their own Java counterpart.
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be set before FinishCreateInstance runs the Java constructor on
				// it.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Table for the ViewHelper Java class; all three outward calls look up their methods here
		/// by key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/ViewHelper", typeof (ViewHelper));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java ViewHelper reference with the stated ownership.
		/// </summary>
		protected ViewHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
