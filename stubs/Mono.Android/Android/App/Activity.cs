// Stand-in for Android's activities (Mono.Android; no Android here): the lifecycle that the phone stand-in runs.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	public class Activity : Context
	{
		public Intent Intent { get; set; } = new Intent();
		public Window Window { get; } = new Window();
		public View ContentView { get; private set; }
		public bool IsFinishing { get; private set; }
		public bool IsResumed { get; private set; }
		public Context ApplicationContext => Application.Context;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnPostCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		public virtual void OnBackPressed() => Finish();

		public void SetContentView(View view) => ContentView = view;
		public virtual View FindViewById(int id) => ContentView?.FindViewById(id);
		/// <summary>
		/// This stub pauses at once, while Android runs onPause and onStop later, after finish
		/// returns.
		/// </summary>
		public void Finish() { if (IsResumed) PerformPause(); IsFinishing = true; }
		public void FinishAndRemoveTask() => Finish();

		/// <summary>An activity opens the system screens that the app asks for.</summary>
		public override void StartActivity(Intent intent)
		{
			PerformPause();
			Provider.Settings.Open(intent, this);
		}

		// Called by the system (the phone stand-in), as Android's ActivityThread does.
		public void PerformCreate(Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
			OnPostCreate(savedInstanceState);
			PerformResume();
		}

		public void PerformResume() { OnStart(); OnResume(); IsResumed = true; }
		public void PerformPause() { OnPause(); OnStop(); IsResumed = false; }
	}

	public class Application : Context
	{
		public static Context Context { get; } = new Context();
	}
}
