/*
 * Exposes a Java interface to .NET as an interface of six read-only float properties and one
 * intersection test. Each member is tied by a Register attribute to a Java method name, a JNI
 * signature and a handler in IBoundsInvoker. Warning 1591, which flags public members without XML
 * documentation, is turned off here and restored after the namespace.
 */
#pragma warning disable 1591

namespace Com.Garroza.Sfml.Helpers {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']"
	[global::Android.Runtime.Register ("com/garroza/sfml/helpers/Bounds", "", "Com.Garroza.Sfml.Helpers.IBoundsInvoker")]
	public partial interface IBounds : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		/// <summary>
		/// The "()F" signature means the Java getter takes no arguments and returns a float; the
		/// other five getters use the same signature.
		/// </summary>
		float Bottom {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='getBottom' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getBottom", "()F", "GetGetBottomHandler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
			get;
		}

		/// <summary>
		/// The third Register argument names a handler method, then, after the colon, the type and
		/// assembly that hold it.
		/// </summary>
		float Height {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='getHeight' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getHeight", "()F", "GetGetHeightHandler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
			get;
		}

		/// <summary>
		/// The Java method getLeft appears as the property Left; no setter is registered, so
		/// implementers supply only a getter.
		/// </summary>
		float Left {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='getLeft' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getLeft", "()F", "GetGetLeftHandler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
			get;
		}

		float Right {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='getRight' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getRight", "()F", "GetGetRightHandler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
			get;
		}

		float Top {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='getTop' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getTop", "()F", "GetGetTopHandler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
			get;
		}

		/// <summary>
		/// Intersects, after this property, is registered as "(Landroid/graphics/RectF;)Z": it
		/// takes one RectF, declared nullable on the .NET side, and returns a boolean.
		/// </summary>
		float Width {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='getWidth' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getWidth", "()F", "GetGetWidthHandler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.sfml.helpers']/interface[@name='Bounds']/method[@name='intersects' and count(parameter)=1 and parameter[1][@type='android.graphics.RectF']]"
		[global::Android.Runtime.Register ("intersects", "(Landroid/graphics/RectF;)Z", "GetIntersects_Landroid_graphics_RectF_Handler:Com.Garroza.Sfml.Helpers.IBoundsInvoker, SELLEZO.Android.Binding.Garroza.StoreFront")]
		bool Intersects (global::Android.Graphics.RectF? p0);

	}
}
#pragma warning restore 1591
