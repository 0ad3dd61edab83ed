// Stand-in for Xamarin.Essentials (its NuGet build throws for Preferences off a phone): preferences kept in a file
// of the phone's data folder (PHONE_DATA), as SharedPreferences are on the phone; Platform.Init.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
	public static class Preferences
	{
		static string FilePath => Path.Combine(Android.Provider.Settings.DataFolder, "preferences.txt");

		static Dictionary<string, string> Load() =>
			File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		static T Get<T>(string key, T defaultValue, Func<string, T> parse) => Load().TryGetValue(key, out var v) ? parse(v) : defaultValue;

		static void Store(string key, string value)
		{
			var all = Load();
			if (value == null)
				all.Remove(key);
			else
				all[key] = value;
			File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
		}

		public static string Get(string key, string defaultValue) => Get(key, defaultValue, v => v);
		public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, bool.Parse);
		public static int Get(string key, int defaultValue) => Get(key, defaultValue, v => int.Parse(v, CultureInfo.InvariantCulture));
		public static float Get(string key, float defaultValue) => Get(key, defaultValue, v => float.Parse(v, CultureInfo.InvariantCulture));
		public static double Get(string key, double defaultValue) => Get(key, defaultValue, v => double.Parse(v, CultureInfo.InvariantCulture));

		public static void Set(string key, string value) => Store(key, value);
		public static void Set(string key, bool value) => Store(key, value.ToString());
		public static void Set(string key, int value) => Store(key, value.ToString(CultureInfo.InvariantCulture));
		public static void Set(string key, float value) => Store(key, value.ToString("R", CultureInfo.InvariantCulture));
		public static void Set(string key, double value) => Store(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static class Platform
	{
		/// <summary>
		/// Does nothing in this stub, while Xamarin.Essentials keeps the activity for its other
		/// APIs.
		/// </summary>
		public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
	}
}
