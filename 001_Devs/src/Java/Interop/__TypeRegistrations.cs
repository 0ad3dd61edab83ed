using System;
using Android.Runtime;

namespace Java.Interop {
	/// <summary>
	/// Maps the Java package com/devs/sketchimage to managed types so Java objects of these classes
	/// get wrapped in the matching .NET peer.
	/// </summary>
	internal class __TypeRegistrations {
		static  string[] package_com_devs_sketchimage_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[] { "com/devs/sketchimage" }, new Converter <string, Type> [] { lookup_com_devs_sketchimage_package });
		}

		static Type Lookup (string [] mappings, string javaType)
		{
			// consider using a Dictionary instead of the LookupTypeMapping method if you need better
			// performance and don't mind the extra memory usage
			string managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java class absent from the table yields null rather than an exception.
			if (managedType == null)
				return null;
			return Type.GetType (managedType);
		}

		static Type lookup_com_devs_sketchimage_package (string klass)
		{
			// The mapping table is built lazily on first lookup; each entry is
			// "java/name:Managed.Type", with nested classes written as Outer/Inner.
			if (package_com_devs_sketchimage_mappings == null) {
				package_com_devs_sketchimage_mappings = new string [] {
					"com/devs/sketchimage/SketchImage:Devs.SketchImageLib.SketchImage", 
					"com/devs/sketchimage/SketchImage$Builder:Devs.SketchImageLib.SketchImage/Builder", 
				};
			}
			return Lookup (package_com_devs_sketchimage_mappings, klass);
		}
	}
}
