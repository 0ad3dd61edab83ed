// Stand-in for Mono.Android's Java.Lang.Object (no Android here): a managed peer of an object of the JVM stand-in (Jvm).
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object
	{
		static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));
		readonly bool self;
		IntPtr handle;

		// For Android framework objects: the managed object is itself the Java object.
		public Object() { self = true; }

		protected Object(IntPtr javaReference, JniHandleOwnership transfer)
		{
			if (javaReference != IntPtr.Zero)
				SetHandle(javaReference, transfer);
		}

		public IntPtr Handle => handle == IntPtr.Zero && self ? handle = Jvm.Ref(this) : handle;

		public virtual JniPeerMembers JniPeerMembers => members;
		protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
		protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			Jvm.Peer(value, this);
		}

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => GetObject<T>(handle, transfer);

		// The managed peer, made on first sight with the type that the bindings map the Java class to.
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			if (handle == IntPtr.Zero)
				return null;
			object peer = Jvm.Peer(handle);
			if (peer == null)
			{
				TypeManager.RegisterAssembly(typeof(T).Assembly);
				var type = TypeManager.Lookup(Jvm.JniName(Jvm.Deref(handle).GetType()));
				if (type == null || !typeof(T).IsAssignableFrom(type))
					type = typeof(T);
				peer = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
			}
			return (T)peer;
		}
	}
}
