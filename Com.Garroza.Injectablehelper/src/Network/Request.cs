/*
 * Exposes a Java request object, made of a URI, a method, headers and a body, to C# through JNI.
 * Calls go both ways. Each managed member looks up its Java method by name and JNI signature in
 * the shared static _members table, passes raw handles, and wraps the returned local reference as
 * a managed peer. The Get…Handler methods build delegates on first use; the n_… methods let Java
 * calls of getBody, addHeader and the others reach the managed virtual members, including
 * overrides in subclasses. The nested Method class wraps a Java enum whose constants DELETE, GET,
 * POST and PUT are read from static fields on every access.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper.Network {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']"
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/network/Request", DoNotGenerateAcw=true)]
	public class Request : global::Java.Lang.Object {

		/// <summary>
		/// Wraps a Java object that already exists. transfer tells whether this peer takes
		/// ownership of javaReference or only borrows it.
		/// </summary>
		protected Request (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/constructor[@name='Request' and count(parameter)=2 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='com.garroza.injectablehelper.network.Request.Method']]"
		[Register (".ctor", "(Landroid/net/Uri;Lcom/garroza/injectablehelper/network/Request$Method;)V", "")]
		public unsafe Request (global::Android.Net.Uri uri, global::Com.Garroza.Injectablehelper.Network.Request.Method method)  : base (

				global::System.IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
            // The base constructor is given IntPtr.Zero, so Handle is normally still zero here. A
            // non-zero handle means a Java object is already bound to this peer, and creating a
            // second one would orphan it.
            if (Handle != IntPtr.Zero) return;

                try {
                    // The two constructor arguments are passed as raw JNI handles, and a null uri
                    // or method becomes IntPtr.Zero, which Java sees as null.
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
                    __args [0] = new global::Java.Interop.JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
                    __args [1] = new global::Java.Interop.JniArgumentValue ((method == null) ? IntPtr.Zero : ((global::Java.Lang.Object) method).Handle);
                    // Passing this.GetType() lets a managed subclass be created as its own Java
                    // type rather than as the plain Java Request class.
                    var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/net/Uri;Lcom/garroza/injectablehelper/network/Request$Method;)V", this.GetType (), __args);
                    // The handle is bound to this peer before FinishCreateInstance runs the Java
                    // constructor, so callbacks made during construction can find the managed
                    // instance. TransferLocalRef hands the local reference over to the peer.
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/net/Uri;Lcom/garroza/injectablehelper/network/Request$Method;)V", this, __args);
                } finally {
            		// Only the raw handles of uri and method went into the JNI call, so these keep
            		// the managed wrappers, and therefore the Java objects behind them, alive
            		// until the call has returned.
            		global::System.GC.KeepAlive (uri);
            		global::System.GC.KeepAlive (method);
                }
		}

		/// <summary>
		/// Cached delegate for the getBody callback. It stays null until GetGetBodyHandler first
		/// builds it, and is reused after that.
		/// </summary>
		static Delegate cb_getBody;
		/// <summary>
		/// Reads the body from the Java object on every access. Nothing is cached on the managed
		/// side.
		/// </summary>
		public unsafe virtual global::Com.Garroza.Injectablehelper.Network.Body Body {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='getBody' and count(parameter)=0]"
			[Register ("getBody", "()Lcom/garroza/injectablehelper/network/Body;", "GetGetBodyHandler")]
			get {
				try {
					// The key combines the Java method name with its JNI signature. The null
					// argument pointer matches the signature's empty parameter list.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getBody.()Lcom/garroza/injectablehelper/network/Body;", this, null);
					// Takes ownership of the returned local reference. A Java null comes back as a
					// managed null.
					return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getHeaders callback, built lazily by GetGetHeadersHandler.
		/// </summary>
		static Delegate cb_getHeaders;
		public unsafe virtual global::System.Collections.Generic.IList<global::Android.Util.Pair> Headers {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='getHeaders' and count(parameter)=0]"
			[Register ("getHeaders", "()Ljava/util/List;", "GetGetHeadersHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getHeaders.()Ljava/util/List;", this, null);
					// Wraps the returned java.util.List as an IList of Android Pair objects,
					// taking ownership of the local reference.
					return global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getUri callback, built lazily by GetGetUriHandler.
		/// </summary>
		static Delegate cb_getUri;
		public unsafe virtual global::Android.Net.Uri Uri {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='getUri' and count(parameter)=0]"
			[Register ("getUri", "()Landroid/net/Uri;", "GetGetUriHandler")]
			get {
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getUri.()Landroid/net/Uri;", this, null);
					// Returns the Java-side android.net.Uri as its managed peer, or null if Java
					// returned null.
					return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the addBody callback.
		/// </summary>
		static Delegate cb_addBody_Lcom_garroza_injectablehelper_network_Body_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='addBody' and count(parameter)=1 and parameter[1][@type='com.garroza.injectablehelper.network.Body']]"
		[Register ("addBody", "(Lcom/garroza/injectablehelper/network/Body;)Lcom/garroza/injectablehelper/network/Request;", "GetAddBody_Lcom_garroza_injectablehelper_network_Body_Handler")]
		public unsafe virtual global::Com.Garroza.Injectablehelper.Network.Request AddBody (global::Com.Garroza.Injectablehelper.Network.Body body)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null body is passed to Java as a null reference. What the Java side does with
				// it is decided there.
				__args [0] = new global::Java.Interop.JniArgumentValue ((body == null) ? IntPtr.Zero : ((global::Java.Lang.Object) body).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("addBody.(Lcom/garroza/injectablehelper/network/Body;)Lcom/garroza/injectablehelper/network/Request;", this, __args);
				// The Java method returns a Request, which lets calls be chained. It is wrapped as
				// a peer of whatever Java object comes back, so it may or may not be this
				// instance.
				return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps body reachable until Java has finished using its handle.
				global::System.GC.KeepAlive (body);
			}
		}

		/// <summary>
		/// Cached delegate for the addHeader callback.
		/// </summary>
		static Delegate cb_addHeader_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='addHeader' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("addHeader", "(Ljava/lang/String;Ljava/lang/String;)Lcom/garroza/injectablehelper/network/Request;", "GetAddHeader_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual global::Com.Garroza.Injectablehelper.Network.Request AddHeader (string key, string value)
		{
			// Both strings are copied into new Java strings as local references. They must be
			// released in the finally block, or local references would build up when this is
			// called often from one native frame.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// Argument order follows the JNI signature: the key comes first, then the value.
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("addHeader.(Ljava/lang/String;Ljava/lang/String;)Lcom/garroza/injectablehelper/network/Request;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so both string references are always
				// released.
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached delegate for the addHeaders callback.
		/// </summary>
		static Delegate cb_addHeaders_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='addHeaders' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;android.util.Pair&gt;']]"
		[Register ("addHeaders", "(Ljava/util/List;)Lcom/garroza/injectablehelper/network/Request;", "GetAddHeaders_Ljava_util_List_Handler")]
		public unsafe virtual global::Com.Garroza.Injectablehelper.Network.Request AddHeaders (global::System.Collections.Generic.IList<global::Android.Util.Pair>? headers)
		{
			// Converts the managed list into a local Java list reference, which is released after
			// the call.
			IntPtr native_headers = global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (headers);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_headers);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("addHeaders.(Ljava/util/List;)Lcom/garroza/injectablehelper/network/Request;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The list reference is released first, and then the managed list is kept alive
				// until this point.
				JNIEnv.DeleteLocalRef (native_headers);
				global::System.GC.KeepAlive (headers);
			}
		}

		/// <summary>
		/// Cached delegate for the getMethod callback.
		/// </summary>
		static Delegate cb_getMethod;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/method[@name='getMethod' and count(parameter)=0]"
		[Register ("getMethod", "()Lcom/garroza/injectablehelper/network/Request$Method;", "GetGetMethodHandler")]
		public unsafe virtual global::Com.Garroza.Injectablehelper.Network.Request.Method GetMethod ()
		{
			try {
				// Returns the Java enum constant held by this request, wrapped as a Request.Method
				// peer.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMethod.()Lcom/garroza/injectablehelper/network/Request$Method;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']"
		[global::Android.Runtime.Register ("com/garroza/injectablehelper/network/Request$Method", DoNotGenerateAcw=true)]
		public sealed class Method : global::Java.Lang.Enum {
			/// <summary>
			/// A separate member table for the enum class. Its lookups are independent of the
			/// Request table declared below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/Request$Method", typeof (Request.Method));
			internal Method (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			// Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']/field[@name='DELETE']"
			[Register ("DELETE")]
			public static global::Com.Garroza.Injectablehelper.Network.Request.Method Delete {
				// Each read fetches the static DELETE field through JNI again and wraps the
				// result. The three other constants below work the same way.
				get { return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (_members.StaticFields.GetObjectValue ("DELETE.Lcom/garroza/injectablehelper/network/Request$Method;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garroza/injectablehelper/network/Request$Method;", "")]
			public static unsafe new global::Com.Garroza.Injectablehelper.Network.Request.Method ValueOf (string? name)
			{
				// The name is converted to a Java string that is freed in finally. For a name that
				// matches no constant, Java's Enum.valueOf throws IllegalArgumentException, and
				// that surfaces here as an exception.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// This is a static call, so there is no instance argument, only the name.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garroza/injectablehelper/network/Request$Method;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garroza/injectablehelper/network/Request$Method;", "")]
			public static unsafe new global::Com.Garroza.Injectablehelper.Network.Request.Method[] Values ()
			{
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garroza/injectablehelper/network/Request$Method;", null);
					// Converts the returned Java array into a managed array of Method peers,
					// taking ownership of the array reference.
					return (Com.Garroza.Injectablehelper.Network.Request.Method[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Garroza.Injectablehelper.Network.Request.Method));
				} finally {
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']/field[@name='GET']"
			[Register ("GET")]
			public static global::Com.Garroza.Injectablehelper.Network.Request.Method Get {
				get { return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (_members.StaticFields.GetObjectValue ("GET.Lcom/garroza/injectablehelper/network/Request$Method;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']/field[@name='POST']"
			[Register ("POST")]
			public static global::Com.Garroza.Injectablehelper.Network.Request.Method Post {
				get { return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (_members.StaticFields.GetObjectValue ("POST.Lcom/garroza/injectablehelper/network/Request$Method;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Request']/class[@name='Request.Method']/field[@name='PUT']"
			[Register ("PUT")]
			public static global::Com.Garroza.Injectablehelper.Network.Request.Method Put {
				get { return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (_members.StaticFields.GetObjectValue ("PUT.Lcom/garroza/injectablehelper/network/Request$Method;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// The Java class reference for Request$Method. It hides the base Enum's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points the base-class machinery at this enum's member table instead of the one
				// for java.lang.Enum.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Reports the Java class that this binding covers, taken from the same member
				// table.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				// Reports the managed type that this binding covers, which is Request.Method.
				get { return _members.ManagedPeerType; }
			}

		}

		/// <summary>
		/// The Java class reference for Request, taken from _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The member table for every Request call in this class: the constructor, the properties,
		/// the add methods, and class_ref.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/Request", typeof (Request));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Lets base-class code dispatch through Request's member table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the Java class for Request to the runtime.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type for Request to the runtime.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Builds the delegate for getBody on its first request and hands back the cached one after
		/// that. The Register attribute on Body names this method.
		/// </summary>
		static Delegate? GetGetBodyHandler ()
		{
			if (cb_getBody is null)
				cb_getBody = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBody);
			return cb_getBody;
		}

		/// <summary>
		/// Entry point for Java calls of getBody. The Java caller still owns native__this, hence
		/// DoNotTransfer. Reading the virtual Body property runs any managed override.
		/// </summary>
		static IntPtr n_GetBody (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference to the body, or IntPtr.Zero if it is null, for the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Body);
		}

		/// <summary>
		/// Builds and caches the getHeaders delegate, the same way as for getBody.
		/// </summary>
		static Delegate? GetGetHeadersHandler ()
		{
			if (cb_getHeaders is null)
				cb_getHeaders = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetHeaders);
			return cb_getHeaders;
		}

		static IntPtr n_GetHeaders (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed header list back into a local Java list reference for the
			// caller.
			return global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (__this.Headers);
		}

		/// <summary>
		/// Builds and caches the getUri delegate.
		/// </summary>
		static Delegate? GetGetUriHandler ()
		{
			if (cb_getUri is null)
				cb_getUri = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUri);
			return cb_getUri;
		}

		static IntPtr n_GetUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the Uri to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Uri);
		}

		/// <summary>
		/// Builds and caches the addBody delegate. Its marshal type takes one object argument and
		/// returns an object.
		/// </summary>
		static Delegate? GetAddBody_Lcom_garroza_injectablehelper_network_Body_Handler ()
		{
			if (cb_addBody_Lcom_garroza_injectablehelper_network_Body_ is null)
				cb_addBody_Lcom_garroza_injectablehelper_network_Body_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddBody_Lcom_garroza_injectablehelper_network_Body_);
			return cb_addBody_Lcom_garroza_injectablehelper_network_Body_;
		}

		static IntPtr n_AddBody_Lcom_garroza_injectablehelper_network_Body_ (IntPtr jnienv, IntPtr native__this, IntPtr native_body)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Borrows the body reference without taking ownership. A Java null arrives here as a
			// null body.
			global::Com.Garroza.Injectablehelper.Network.Body? body = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (native_body, JniHandleOwnership.DoNotTransfer);
			// Runs the managed, possibly overridden, AddBody and turns its result into a local
			// reference for Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddBody (body));
			return __ret;
		}

		/// <summary>
		/// Builds and caches the addHeader delegate, which takes two object arguments.
		/// </summary>
		static Delegate? GetAddHeader_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_addHeader_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_addHeader_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_AddHeader_Ljava_lang_String_Ljava_lang_String_);
			return cb_addHeader_Ljava_lang_String_Ljava_lang_String_;
		}

		static IntPtr n_AddHeader_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_value)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java strings are copied into managed strings. Neither reference is owned here, and a
			// Java null becomes null.
			string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			string? value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			// Forwards the key and value in the same order that Java passed them.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddHeader (key, value));
			return __ret;
		}

		/// <summary>
		/// Builds and caches the addHeaders delegate.
		/// </summary>
		static Delegate? GetAddHeaders_Ljava_util_List_Handler ()
		{
			if (cb_addHeaders_Ljava_util_List_ is null)
				cb_addHeaders_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddHeaders_Ljava_util_List_);
			return cb_addHeaders_Ljava_util_List_;
		}

		static IntPtr n_AddHeaders_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_headers)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Java list as an IList without taking ownership of native_headers.
			global::System.Collections.Generic.IList<global::Android.Util.Pair>? headers = global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (native_headers, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddHeaders (headers));
			return __ret;
		}

		/// <summary>
		/// Builds and caches the getMethod delegate.
		/// </summary>
		static Delegate? GetGetMethodHandler ()
		{
			if (cb_getMethod is null)
				cb_getMethod = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMethod);
			return cb_getMethod;
		}

		static IntPtr n_GetMethod (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garroza.Injectablehelper.Network.Request __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual GetMethod and returns the enum constant to Java as a local
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.GetMethod ());
		}

	}
}
