using System;
using Android.Runtime;
using Java.Interop;

namespace Devs.SketchImageLib {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.devs.sketchimage']/class[@name='SketchImage']"
	[global::Android.Runtime.Register ("com/devs/sketchimage/SketchImage", DoNotGenerateAcw=true)]
	public partial class SketchImage : global::Java.Lang.Object {

		/// <summary>
		/// Values mirror the Java constants and are passed as the type argument of GetImageAs; they
		/// must stay equal to the Java side.
		/// </summary>
		[Register ("GRAY_TO_COLORED_SKETCH")]
		public const int GrayToColoredSketch = 6;

		[Register ("GRAY_TO_SKETCH")]
		public const int GrayToSketch = 5;

		[Register ("GRAY_TO_SOFT_COLOR_SKETCH")]
		public const int GrayToSoftColorSketch = 8;

		[Register ("GRAY_TO_SOFT_SKETCH")]
		public const int GrayToSoftSketch = 7;

		[Register ("ORIGINAL_TO_COLORED_SKETCH")]
		public const int OriginalToColoredSketch = 2;

		/// <summary>
		/// Grayscale output only; the other values select sketch variants starting from either the
		/// original or a gray image.
		/// </summary>
		[Register ("ORIGINAL_TO_GRAY")]
		public const int OriginalToGray = 0;

		[Register ("ORIGINAL_TO_SKETCH")]
		public const int OriginalToSketch = 1;

		[Register ("ORIGINAL_TO_SOFT_COLOR_SKETCH")]
		public const int OriginalToSoftColorSketch = 4;

		[Register ("ORIGINAL_TO_SOFT_SKETCH")]
		public const int OriginalToSoftSketch = 3;

		[Register ("SKETCH_TO_COLOR_SKETCH")]
		public const int SketchToColorSketch = 9;

		/// <summary>
		/// Shared JNI member lookup for com/devs/sketchimage/SketchImage; method ids resolve by
		/// name and signature strings below.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/devs/sketchimage/SketchImage", typeof (SketchImage));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java object; transfer states who owns the passed
		/// reference.
		/// </summary>
		protected SketchImage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_colorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_F;
#pragma warning disable 0169

		static Delegate GetColorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_FHandler ()
		{
			// The delegate is created once and cached so the native callback is registered only on
			// first use.
			if (cb_colorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_F == null)
				cb_colorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, float, IntPtr>) n_ColorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_F);
			return cb_colorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_F;
		}

		/// <summary>
		/// Entry point when Java calls colorDodgeBlend on a managed subclass; arguments are
		/// borrowed references, so DoNotTransfer leaves them owned by the caller.
		/// </summary>
		static IntPtr n_ColorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_F (IntPtr jnienv, IntPtr native__this, IntPtr native_source, IntPtr native_layer, float i)
		{
			global::Devs.SketchImageLib.SketchImage __this = global::Java.Lang.Object.GetObject<global::Devs.SketchImageLib.SketchImage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap source = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_source, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap layer = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_layer, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap __ret = __this.ColorDodgeBlend (source, layer, i);
			// The result goes back to Java as a new local reference the Java side then owns.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devs.sketchimage']/class[@name='SketchImage']/method[@name='colorDodgeBlend' and count(parameter)=3 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='float']]"
		[Register ("colorDodgeBlend", "(Landroid/graphics/Bitmap;Landroid/graphics/Bitmap;F)Landroid/graphics/Bitmap;", "GetColorDodgeBlend_Landroid_graphics_Bitmap_Landroid_graphics_Bitmap_FHandler")]
		public virtual unsafe global::Android.Graphics.Bitmap ColorDodgeBlend (global::Android.Graphics.Bitmap source, global::Android.Graphics.Bitmap layer, float i)
		{
			// Name plus JNI signature; must match the Java method exactly or the lookup fails at
			// runtime.
			const string __id = "colorDodgeBlend.(Landroid/graphics/Bitmap;Landroid/graphics/Bitmap;F)Landroid/graphics/Bitmap;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null bitmap is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				__args [1] = new JniArgumentValue (layer == null ? IntPtr.Zero : ((global::Java.Lang.Object) layer).Handle);
				__args [2] = new JniArgumentValue (i);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned local reference is handed over to the wrapper, which then owns and
				// releases it.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed bitmaps alive until the Java call returns, so their handles
				// cannot be collected mid-call.
				GC.KeepAlive (source);
				GC.KeepAlive (layer);
			}
		}

		static Delegate cb_getImageAs_II;
#pragma warning disable 0169

		static Delegate GetGetImageAs_IIHandler ()
		{
			if (cb_getImageAs_II == null)
				cb_getImageAs_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_GetImageAs_II);
			return cb_getImageAs_II;
		}

		/// <summary>
		/// Called from Java when the virtual method is overridden in managed code.
		/// </summary>
		static IntPtr n_GetImageAs_II (IntPtr jnienv, IntPtr native__this, int type, int value)
		{
			global::Devs.SketchImageLib.SketchImage __this = global::Java.Lang.Object.GetObject<global::Devs.SketchImageLib.SketchImage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap __ret = __this.GetImageAs (type, value);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.devs.sketchimage']/class[@name='SketchImage']/method[@name='getImageAs' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("getImageAs", "(II)Landroid/graphics/Bitmap;", "GetGetImageAs_IIHandler")]
		public virtual unsafe global::Android.Graphics.Bitmap GetImageAs (int type, int value)
		{
			const string __id = "getImageAs.(II)Landroid/graphics/Bitmap;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Both ints are passed unchanged; their valid ranges are decided by the Java code.
				__args [0] = new JniArgumentValue (type);
				__args [1] = new JniArgumentValue (value);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
