// Stand-in for Xamarin.Forms' Android platform (no Android here): Forms.Init puts platform services into Forms,
// FormsAppCompatActivity hosts the app's pages, and a page becomes a fragment. Nothing is drawn: the phone stand-in
// lays the pages out and shows them as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static void Init(Context activity, Bundle bundle)
		{
			Device.PlatformServices = new AndroidPlatformServices();
			Device.Info = new AndroidDeviceInfo();
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources() => new ResourceDictionary();
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	/// <summary>A phone of 1080 by 2160 pixels at a density of 2.625.</summary>
	class AndroidDeviceInfo : DeviceInfo
	{
		public override Size PixelScreenSize => new Size(1080, 2160);
		public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);
		public override double ScalingFactor => 2.625;
	}

	/// <summary>Platform services with the phone's main thread as the caller's thread and text measured by its length.</summary>
	class AndroidPlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => false;
		public string RuntimePlatform => Device.Android;
		public OSAppTheme RequestedTheme => OSAppTheme.Dark;

		public void BeginInvokeOnMainThread(Action action) => action();
		public Ticker CreateTicker() => new ManualTicker();
		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
		public string GetHash(string input) => GetMD5Hash(input);
		public string GetMD5Hash(string input) => string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
		public Color GetNamedColor(string name) => Color.Default;
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("The phone has no network.");
		public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();
		public void OpenUriAction(Uri uri) { }
		public void QuitApplication() { }
		public void StartTimer(TimeSpan interval, Func<bool> callback) => MainLoop.Timers.Add((DateTime.UtcNow + interval, interval, callback));

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
			size == NamedSize.Micro ? 10 : size == NamedSize.Small ? 14 : size == NamedSize.Medium ? 17 : size == NamedSize.Large ? 22 : 14;

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			string text = view is Label l ? l.FormattedText?.ToString() ?? l.Text : view is Button b ? b.Text : null;
			double fontSize = view is Label fl ? fl.FontSize : view is Button fb ? fb.FontSize : 14;
			if (text != null)
			{
				double width = text.Length * fontSize * 0.55 + (view is Button ? 32 : 0);
				int lines = text.Count(c => c == '\n') + Math.Max(1, (int)Math.Ceiling(width / Math.Max(1, widthConstraint)));
				var size = new Size(Math.Min(width, widthConstraint), lines * fontSize * 1.3 + (view is Button ? 24 : 0));
				return new SizeRequest(size);
			}
			var fixedSize = view is Switch ? new Size(51, 31) : view is CheckBox ? new Size(40, 40) : view is Stepper ? new Size(100, 40)
				: view is Slider ? new Size(Math.Min(widthConstraint, 200), 40) : new Size(40, 40);
			return new SizeRequest(new Size(view.WidthRequest >= 0 ? view.WidthRequest : fixedSize.Width, view.HeightRequest >= 0 ? view.HeightRequest : fixedSize.Height));
		}

		/// <summary>The app's own storage: a folder of the phone's data folder.</summary>
		class AppStorage : IIsolatedStorageFile
		{
			static string Full(string path) => Path.Combine(global::Android.Provider.Settings.DataFolder, "app_storage", path);

			public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
			public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
			public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
			public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTime(Full(path)));
			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
		}

		/// <summary>Animations end at once: the phone shows the screen between touches, not the frames.</summary>
		class ManualTicker : Ticker
		{
			protected override void EnableTimer() { }
			protected override void DisableTimer() { }
		}
	}

	/// <summary>The timers that the app started, run on the phone's main thread as the phone lets time pass.</summary>
	public static class MainLoop
	{
		internal static readonly List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> Timers = new List<(DateTime, TimeSpan, Func<bool>)>();

		/// <summary>A new phone runs none of the timers of the one before.</summary>
		public static void Reset() => Timers.Clear();

		/// <summary>Lets TIME pass: each timer runs when it is due, and again after its interval while it returns true.</summary>
		public static void Pass(TimeSpan time)
		{
			var end = DateTime.UtcNow + time;
			while (Timers.Count > 0)
			{
				var timer = Timers.OrderBy(t => t.Due).First();
				if (timer.Due > end)
					break;
				Thread.Sleep(Max(timer.Due - DateTime.UtcNow));
				Timers.Remove(timer);
				if (timer.Callback())
					Timers.Add((timer.Due + timer.Interval, timer.Interval, timer.Callback));
			}
			Thread.Sleep(Max(end - DateTime.UtcNow));
		}

		static TimeSpan Max(TimeSpan wait) => wait > TimeSpan.Zero ? wait : TimeSpan.Zero;
	}

	public class FormsAppCompatActivity : global::Android.App.Activity
	{
		Application _application;
		Page _shown;

		public void LoadApplication(Application application)
		{
			_application = application;
			ShowCurrentPage();
		}

		/// <summary>The page on the screen: the top modal page, else the application's main page.</summary>
		public Page CurrentPage => _application?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? _application?.MainPage;

		/// <summary>Makes the page on the screen the one that has appeared, as the renderer does when pages change.</summary>
		public void ShowCurrentPage()
		{
			var page = CurrentPage;
			if (page == _shown)
				return;
			_shown?.SendDisappearing();
			_shown = page;
			page?.SendAppearing();
		}

		protected override void OnStart()
		{
			base.OnStart();
			_application?.SendStart();
		}

		protected override void OnResume()
		{
			base.OnResume();
			_application?.SendResume();
		}

		protected override void OnPause()
		{
			_application?.SendSleep();
			base.OnPause();
		}

		/// <summary>Back closes the top modal page, else lets the main page pop its navigation, else closes the activity.</summary>
		public override void OnBackPressed()
		{
			var modal = _application?.MainPage?.Navigation.ModalStack.LastOrDefault();
			if (modal != null)
			{
				if (!modal.SendBackButtonPressed())
					_application.MainPage.Navigation.PopModalAsync();
			}
			else if (_application?.MainPage?.SendBackButtonPressed() != true)
				base.OnBackPressed();
		}
	}

	/// <summary>The fragment that shows a Forms page, and the view it puts into its container.</summary>
	public class FormsFragment : Fragment
	{
		public Page Page { get; }

		public FormsFragment(Page page) { Page = page; }

		public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			Page.SendAppearing();
			return new PageView { Page = Page };
		}
	}

	public class PageView : global::Android.Views.View
	{
		public Page Page { get; set; }
	}

	public static class PageExtensions
	{
		public static Fragment CreateSupportFragment(this ContentPage view, Context context) => new FormsFragment(view);
	}

	public static class ContextExtensions
	{
		public static FragmentManager GetFragmentManager(this Context context) => new FragmentManager((global::Android.App.Activity)context);
	}
}
