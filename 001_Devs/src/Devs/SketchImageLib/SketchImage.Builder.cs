using System;
using Android.Runtime;
using Java.Interop;

namespace Devs.SketchImageLib {
	public partial class SketchImage {
		[global::Android.Runtime.Register ("com/devs/sketchimage/SketchImage$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {

			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/devs/sketchimage/SketchImage$Builder", typeof (Builder));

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

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.devs.sketchimage']/class[@name='SketchImage.Builder']/constructor[@name='SketchImage.Builder' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.graphics.Bitmap']]"
			[Register (".ctor", "(Landroid/content/Context;Landroid/graphics/Bitmap;)V", "")]
			public unsafe Builder (global::Android.Content.Context context, global::Android.Graphics.Bitmap bitmap) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a subclass or activation path already created the Java
				// object, so creating another would leak a second instance.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null context or bitmap becomes a Java null.
					__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
					// Creation is split: the Java object is allocated, the handle is bound to this
					// wrapper, then the constructor runs, so callbacks during construction find
					// this peer.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/graphics/Bitmap;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/graphics/Bitmap;)V", this, __args);
				} finally {
					// Context and bitmap must stay reachable until the Java constructor has read
					// their handles.
					GC.KeepAlive (context);
					GC.KeepAlive (bitmap);
				}
			}

			static Delegate cb_build;
#pragma warning disable 0169

			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Java-side callback for build; the result is returned as a fresh local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Devs.SketchImageLib.SketchImage.Builder __this = global::Java.Lang.Object.GetObject<global::Devs.SketchImageLib.SketchImage.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Devs.SketchImageLib.SketchImage __ret = __this.Build ();
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.devs.sketchimage']/class[@name='SketchImage.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/devs/sketchimage/SketchImage;", "GetBuildHandler")]
			public virtual unsafe global::Devs.SketchImageLib.SketchImage Build ()
			{
				const string __id = "build.()Lcom/devs/sketchimage/SketchImage;";
				try {
					// No arguments, so null is passed instead of an argument array.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Devs.SketchImageLib.SketchImage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
