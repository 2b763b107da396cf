/*
 * Binds the Java class LayoutHelper, an InjectableHelper subclass whose members send ints, floats,
 * a Context or a View to Java and return an int, float or bool. Every member follows one pattern.
 * A .NET call packs its argument into a JniArgumentValue and invokes the Java method virtually
 * through _members by its "name.signature" id. A Java call into a managed override enters through
 * a static n_ callback. That callback's delegate is created on first request by the Get…Handler
 * named in the Register attribute and cached in a cb_ field. Because results are primitives
 * returned by value, only the Context and View arguments need handle passing and GC.KeepAlive.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/LayoutHelper", DoNotGenerateAcw=true)]
	public partial class LayoutHelper : global::Com.Garroza.Injectablehelper.InjectableHelper {
		/// <summary>
		/// The cache for the LayoutHelper class, which every call below uses to resolve its id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/LayoutHelper", typeof (LayoutHelper));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Required to satisfy C# generated constructor for Java constructor.")]
		protected LayoutHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Public, so LayoutHelper can be created directly from .NET, unlike its protected base
		/// constructor.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe LayoutHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached isPortrait delegate. Like the other cb_ fields, it stays null until the runtime
		/// first asks for its handler.
		/// </summary>
		static Delegate cb_isPortrait;
#pragma warning disable 0169
		static Delegate GetIsPortraitHandler ()
		{
			if (cb_isPortrait == null)
				cb_isPortrait = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPortrait);
			return cb_isPortrait;
		}

		/// <summary>
		/// Reads the property on the managed peer, so an override of the IsPortrait getter answers
		/// Java's isPortrait.
		/// </summary>
		static bool n_IsPortrait (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPortrait;
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java isPortrait takes no arguments and returns a boolean ("()Z"), so it is bound as
		/// a read-only property. The Register attribute sits on the getter because that is the
		/// method JNI dispatches to.
		/// </summary>
		public virtual unsafe bool IsPortrait {
			[Register ("isPortrait", "()Z", "GetIsPortraitHandler")]
			get {
				const string __id = "isPortrait.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached dp2px delegate, filled on the first handler request.
		/// </summary>
		static Delegate cb_dp2px_F;
#pragma warning disable 0169
		static Delegate GetDp2px_FHandler ()
		{
			if (cb_dp2px_F == null)
				cb_dp2px_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_I) n_Dp2px_F);
			return cb_dp2px_F;
		}

		/// <summary>
		/// Forwards a float from Java to the managed Dp2px override and returns its int.
		/// </summary>
		static int n_Dp2px_F (IntPtr jnienv, IntPtr native__this, float dp)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Dp2px (dp);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature "(F)I" means a float in and an int out. For example, Dp2px(1.5f) always
		/// yields a whole number, and any rounding happens in the implementation, not here.
		/// </summary>
		[Register ("dp2px", "(F)I", "GetDp2px_FHandler")]
		public virtual unsafe int Dp2px (float dp)
		{
			const string __id = "dp2px.(F)I";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (dp);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached getActionBarSize delegate.
		/// </summary>
		static Delegate cb_getActionBarSize_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetActionBarSize_Landroid_content_Context_Handler ()
		{
			if (cb_getActionBarSize_Landroid_content_Context_ == null)
				cb_getActionBarSize_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_GetActionBarSize_Landroid_content_Context_);
			return cb_getActionBarSize_Landroid_content_Context_;
		}

		static int n_GetActionBarSize_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Context arrives as a reference owned by Java. DoNotTransfer wraps it, or reuses
			// its existing peer, without taking that reference over.
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.GetActionBarSize (context);
			return __ret;
		}
#pragma warning restore 0169

		[Register ("getActionBarSize", "(Landroid/content/Context;)I", "GetGetActionBarSize_Landroid_content_Context_Handler")]
		public virtual unsafe int GetActionBarSize (global::Android.Content.Context context)
		{
			const string __id = "getActionBarSize.(Landroid/content/Context;)I";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null context is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the context wrapper and its handle alive until the Java call has returned.
				GC.KeepAlive (context);
			}
		}

		static Delegate cb_getPercentVisibility_Landroid_view_View_;
#pragma warning disable 0169
		static Delegate GetGetPercentVisibility_Landroid_view_View_Handler ()
		{
			if (cb_getPercentVisibility_Landroid_view_View_ == null)
				cb_getPercentVisibility_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_F) n_GetPercentVisibility_Landroid_view_View_);
			return cb_getPercentVisibility_Landroid_view_View_;
		}

		/// <summary>
		/// Wraps the incoming View without ownership, then returns the override's float straight to
		/// Java.
		/// </summary>
		static float n_GetPercentVisibility_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			float __ret = __this.GetPercentVisibility (view);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature "(Landroid/view/View;)F" returns a float, so the Single form of the
		/// virtual invoke is used.
		/// </summary>
		[Register ("getPercentVisibility", "(Landroid/view/View;)F", "GetGetPercentVisibility_Landroid_view_View_Handler")]
		public virtual unsafe float GetPercentVisibility (global::Android.Views.View view)
		{
			const string __id = "getPercentVisibility.(Landroid/view/View;)F";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null view is passed to Java as null, with no check here.
				__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			} finally {
				GC.KeepAlive (view);
			}
		}

		static Delegate cb_px2dp_I;
#pragma warning disable 0169
		static Delegate GetPx2dp_IHandler ()
		{
			if (cb_px2dp_I == null)
				cb_px2dp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_Px2dp_I);
			return cb_px2dp_I;
		}

		/// <summary>
		/// Java-to-.NET path for px2dp: an int comes in and the override's int goes straight back.
		/// </summary>
		static int n_Px2dp_I (IntPtr jnienv, IntPtr native__this, int px)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Px2dp (px);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature "(I)I" takes an int and returns an int, the reverse direction of Dp2px,
		/// which takes a float instead.
		/// </summary>
		[Register ("px2dp", "(I)I", "GetPx2dp_IHandler")]
		public virtual unsafe int Px2dp (int px)
		{
			const string __id = "px2dp.(I)I";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (px);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_rawDimen_I;
#pragma warning disable 0169
		static Delegate GetRawDimen_IHandler ()
		{
			if (cb_rawDimen_I == null)
				cb_rawDimen_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_F) n_RawDimen_I);
			return cb_rawDimen_I;
		}

		static float n_RawDimen_I (IntPtr jnienv, IntPtr native__this, int resId)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RawDimen (resId);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature "(I)F" means the int resId goes in and a float comes back. Unlike the px
		/// and dp methods, the signature does not force a whole-number result.
		/// </summary>
		[Register ("rawDimen", "(I)F", "GetRawDimen_IHandler")]
		public virtual unsafe float RawDimen (int resId)
		{
			const string __id = "rawDimen.(I)F";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (resId);
				var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached screenHeight delegate. Each screen member has its own cb_ field and callback, so
		/// overriding one does not change how the others are dispatched.
		/// </summary>
		static Delegate cb_screenHeight;
#pragma warning disable 0169
		static Delegate GetScreenHeightHandler ()
		{
			if (cb_screenHeight == null)
				cb_screenHeight = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ScreenHeight);
			return cb_screenHeight;
		}

		static int n_ScreenHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScreenHeight ();
		}
#pragma warning restore 0169

		/// <summary>
		/// With no parameters, null is passed in place of an argument array.
		/// </summary>
		[Register ("screenHeight", "()I", "GetScreenHeightHandler")]
		public virtual unsafe int ScreenHeight ()
		{
			const string __id = "screenHeight.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_screenHeightDp;
#pragma warning disable 0169
		static Delegate GetScreenHeightDpHandler ()
		{
			if (cb_screenHeightDp == null)
				cb_screenHeightDp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ScreenHeightDp);
			return cb_screenHeightDp;
		}

		static int n_ScreenHeightDp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScreenHeightDp ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Same shape as ScreenHeight; only the id differs, selecting the separate Java method
		/// screenHeightDp.
		/// </summary>
		[Register ("screenHeightDp", "()I", "GetScreenHeightDpHandler")]
		public virtual unsafe int ScreenHeightDp ()
		{
			const string __id = "screenHeightDp.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_screenWidth;
#pragma warning disable 0169
		static Delegate GetScreenWidthHandler ()
		{
			if (cb_screenWidth == null)
				cb_screenWidth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ScreenWidth);
			return cb_screenWidth;
		}

		static int n_ScreenWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScreenWidth ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Takes no arguments and returns the Java int unchanged.
		/// </summary>
		[Register ("screenWidth", "()I", "GetScreenWidthHandler")]
		public virtual unsafe int ScreenWidth ()
		{
			const string __id = "screenWidth.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_screenWidthDp;
#pragma warning disable 0169
		static Delegate GetScreenWidthDpHandler ()
		{
			if (cb_screenWidthDp == null)
				cb_screenWidthDp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ScreenWidthDp);
			return cb_screenWidthDp;
		}

		static int n_ScreenWidthDp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScreenWidthDp ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound to its own Java method, screenWidthDp, through its own id.
		/// </summary>
		[Register ("screenWidthDp", "()I", "GetScreenWidthDpHandler")]
		public virtual unsafe int ScreenWidthDp ()
		{
			const string __id = "screenWidthDp.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_sp2px_I;
#pragma warning disable 0169
		static Delegate GetSp2px_IHandler ()
		{
			if (cb_sp2px_I == null)
				cb_sp2px_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_Sp2px_I);
			return cb_sp2px_I;
		}

		/// <summary>
		/// Java-to-.NET path for sp2px: the override receives the int and its int result returns to
		/// Java.
		/// </summary>
		static int n_Sp2px_I (IntPtr jnienv, IntPtr native__this, int sp)
		{
			global::Com.Garroza.Injectablehelper.LayoutHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.LayoutHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Sp2px (sp);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature "(I)I" takes an int, unlike Dp2px's float, so a fractional sp value cannot
		/// be passed through this method.
		/// </summary>
		[Register ("sp2px", "(I)I", "GetSp2px_IHandler")]
		public virtual unsafe int Sp2px (int sp)
		{
			const string __id = "sp2px.(I)I";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (sp);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

	}
}
