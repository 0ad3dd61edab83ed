// Stand-in for Java.Interop's JNI layer (no Android here): a small in-process "JVM" whose Java objects are the C# classes
// of the Java-side stand-ins (e.g. com.devs.sketchimage.SketchImage), reached through a handle table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Java.Interop
{
	[StructLayout(LayoutKind.Explicit)]
	public struct JniArgumentValue
	{
		[FieldOffset(0)] internal readonly int i;
		[FieldOffset(0)] internal readonly float f;
		[FieldOffset(0)] internal readonly IntPtr l;

		public JniArgumentValue(int value) : this() { i = value; }
		public JniArgumentValue(float value) : this() { f = value; }
		public JniArgumentValue(IntPtr value) : this() { l = value; }
	}

	public struct JniObjectReference
	{
		public JniObjectReference(IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; }
	}

	public class JniType
	{
		readonly string name;
		public JniType(string classname) { name = classname; }
		public JniObjectReference PeerReference => new JniObjectReference(Jvm.Ref(Jvm.FindClass(name)));
	}

	public class JniPeerMembers
	{
		public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerType = new JniType(jniPeerTypeName);
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods(jniPeerTypeName);
		}

		public JniType JniPeerType { get; }
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }

		public unsafe sealed class JniInstanceMethods
		{
			readonly string name;
			internal JniInstanceMethods(string jniPeerTypeName) { name = jniPeerTypeName; }

			// Allocates the Java object without running a constructor (JNI AllocObject).
			public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
				new JniObjectReference(Jvm.Ref(FormatterServices.GetUninitializedObject(Jvm.FindClass(name))));

			public void FinishCreateInstance(string constructorSignature, Lang.Object self, JniArgumentValue* parameters) =>
				Jvm.Call(Jvm.Deref(self.Handle), "<init>", constructorSignature, parameters);

			// Calls "name.signature"; returns a reference to the result (zero for null).
			public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, Lang.Object self, JniArgumentValue* parameters)
			{
				int dot = encodedMember.IndexOf('(') - 1;
				return new JniObjectReference(Jvm.Ref(Jvm.Call(Jvm.Deref(self.Handle), encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1), parameters)));
			}
		}
	}

	// The JVM stand-in: handles are indices into a table of Java objects; classes are C# types.
	static unsafe class Jvm
	{
		static readonly List<object> objects = new List<object> { null };
		static readonly ConditionalWeakTable<object, object> handles = new ConditionalWeakTable<object, object>();
		static readonly Dictionary<IntPtr, Lang.Object> peers = new Dictionary<IntPtr, Lang.Object>();
		static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static IntPtr Ref(object obj)
		{
			if (obj == null)
				return IntPtr.Zero;
			lock (objects)
			{
				if (handles.TryGetValue(obj, out var h))
					return (IntPtr)h;
				var handle = (IntPtr)objects.Count;
				objects.Add(obj);
				handles.Add(obj, handle);
				if (obj is Lang.Object peer)
					peers[handle] = peer;
				return handle;
			}
		}

		public static object Deref(IntPtr handle)
		{
			lock (objects)
				return objects[(int)handle];
		}

		public static Lang.Object Peer(IntPtr handle, Lang.Object peer = null)
		{
			lock (objects)
				return peer != null ? peers[handle] = peer : peers.TryGetValue(handle, out var p) ? p : null;
		}

		// com.devs.sketchimage.SketchImage+Builder: "com/devs/sketchimage/SketchImage$Builder"; Android.Graphics.Bitmap: "android/graphics/Bitmap".
		public static string JniName(Type t) =>
			t.Namespace.ToLowerInvariant().Replace('.', '/') + "/" + t.FullName.Substring(t.Namespace.Length + 1).Replace('+', '$');

		// Only the kinds that the bindings pass: other primitives never match, so they end in NoSuchMethodError.
		static string Sig(Type t) => t == typeof(void) ? "V" : t == typeof(int) ? "I" : t == typeof(float) ? "F" : "L" + JniName(t) + ";";

		static string Sig(MethodBase m) =>
			"(" + string.Concat(m.GetParameters().Select(p => Sig(p.ParameterType))) + ")" + Sig((m as MethodInfo)?.ReturnType ?? typeof(void));

		public static Type FindClass(string name)
		{
			lock (classes)
			{
				if (classes.TryGetValue(name, out var t))
					return t;
				var clrName = name.Replace('/', '.').Replace('$', '+');
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Concat(BaseDirectoryAssemblies()))
					if ((t = a.GetType(clrName, false, true)) != null && JniName(t) == name)
						return classes[name] = t;
				throw new TypeLoadException("java.lang.NoClassDefFoundError: " + name);
			}
		}

		// The compiler drops unused references, so the Java-side assembly may not be loaded yet.
		static IEnumerable<Assembly> BaseDirectoryAssemblies()
		{
			foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				Assembly a = null;
				try { a = Assembly.LoadFrom(file); } catch (BadImageFormatException) { }
				if (a != null)
					yield return a;
			}
		}

		// Calls the method (or "<init>" constructor) of the object's class that has this name and JNI signature.
		public static object Call(object obj, string name, string signature, JniArgumentValue* args)
		{
			var type = obj.GetType();
			var method = (name == "<init>" ? type.GetConstructors(All) : (MethodBase[])type.GetMethods(All))
				.FirstOrDefault(m => (name == "<init>" || m.Name == name) && Sig(m) == signature)
				?? throw new MissingMethodException("java.lang.NoSuchMethodError: " + JniName(type) + "." + name + signature);
			var ps = method.GetParameters();
			var values = new object[ps.Length];
			for (int k = 0; k < ps.Length; k++)
			{
				var t = ps[k].ParameterType;
				values[k] = t == typeof(int) ? args[k].i : t == typeof(float) ? args[k].f : Deref(args[k].l);
			}
			try { return method.Invoke(obj, values); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}
}
