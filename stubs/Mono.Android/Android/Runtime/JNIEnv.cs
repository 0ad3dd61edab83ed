// Stand-in for Mono.Android's Android.Runtime (no Android here): the attributes and helpers that generated bindings use.
using System;
using System.Collections.Generic;
using System.Reflection;
using Java.Interop;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }

		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1 }

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
	}

	public static class JNIEnv
	{
		public static IntPtr ToLocalJniHandle(Java.Lang.Object value) => value?.Handle ?? IntPtr.Zero;
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Returns the delegate unchanged in this stub, while Mono.Android wraps it so that managed
		/// exceptions pass to Java.
		/// </summary>
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public static class TypeManager
	{
		static readonly List<(string Package, Converter<string, Type> Lookup)> lookups = new List<(string, Converter<string, Type>)>();
		static readonly HashSet<Assembly> registered = new HashSet<Assembly>();

		public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
		{
			lock (registered)
				for (int i = 0; i < packages.Length; i++)
					TypeManager.lookups.Add((packages[i], lookups[i]));
		}

		// Entries are "java/name:Managed.Type", nested types Outer/Inner; returns the name as Type.GetType reads it.
		public static string LookupTypeMapping(string[] mappings, string javaType)
		{
			foreach (var m in mappings)
				if (m.StartsWith(javaType + ":", StringComparison.Ordinal))
					return m.Substring(javaType.Length + 1).Replace('/', '+');
			return null;
		}

		// As the runtime does at start: the assembly's generated __TypeRegistrations registers its packages.
		internal static void RegisterAssembly(Assembly assembly)
		{
			lock (registered)
				if (!registered.Add(assembly))
					return;
			assembly.GetType("Java.Interop.__TypeRegistrations")?.GetMethod("RegisterPackages", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(null, null);
		}

		internal static Type Lookup(string javaType)
		{
			var package = javaType.Substring(0, Math.Max(0, javaType.LastIndexOf('/')));
			lock (registered)
				foreach (var l in lookups)
					if (l.Package == package && l.Lookup(javaType) is Type t)
						return t;
			return null;
		}
	}
}
