// Stand-in for the phone (no device here): starts an activity as Android does, lays its screen out, shows it as
// numbered text lines (popups on top, a status line for the window) and takes the user's touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Views;
using View = Xamarin.Forms.View;
using FFImageLoading.Svg.Forms;
using Lottie.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using xfNotifications.Helpers;
using Settings = Android.Provider.Settings;

public class Phone
{
	readonly TextWriter _out;
	readonly List<Element> _elements = new List<Element>();
	string _status;
	bool _screenOff;

	public Phone(TextWriter output) { _out = output; }

	public Activity Activity => SystemServer.Foreground;

	/// <summary>The screen as last shown.</summary>
	public string Screen { get; private set; }

	public static void Main(string[] args)
	{
		var phone = new Phone(Console.Out);
		var name = args.FirstOrDefault(a => !a.Contains('='));
		try
		{
			phone.Start(name, args.Where(a => a.Contains('=')).ToArray());
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				phone.Do(line);
		}
		catch (Exception e)
		{
			Console.WriteLine("* the app has stopped: " + e);
			Environment.Exit(1);
		}
	}

	/// <summary>The phone's main thread: what the app posts to it runs at once, and what the app throws stops the app.</summary>
	class MainThread : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state) => d(state);
	}

	/// <summary>Starts the activity NAME (else the launcher's) with key=value extras, as "am start" does.</summary>
	public string Start(string activityName, params string[] extras)
	{
		SynchronizationContext.SetSynchronizationContext(new MainThread());
		SensorManager.Default = new SensorManager();
		PopupNavigation.Instance = new PopupNavigation();
		MainLoop.Reset();
		var app = Assembly.Load("xfNotifications.Android");
		SystemServer.Boot(app);
		_screenOff = false;
		var activities = app.GetTypes().Where(t => t.GetCustomAttribute<ActivityAttribute>() != null);
		var type = activities.Single(t => activityName == null ? t.GetCustomAttribute<ActivityAttribute>().MainLauncher : t.Name == activityName);
		var intent = new Intent(Android.App.Application.Context, type);
		foreach (var extra in extras.Select(e => e.Split(new[] { '=' }, 2)))
			intent.PutExtra(extra[0], extra[1]);
		_out.WriteLine("* start " + type.Name + string.Concat(extras.Select(e => " " + e)));
		SystemServer.Launch(intent);
		return Show();
	}

	/// <summary>One touch or key: tap N, toggle N, set N VALUE, check N, drag N DX DY, back, lift, allow, deny, lock, wait SECONDS,
	/// notify TITLE, dismiss TITLE.</summary>
	public string Do(string command)
	{
		var words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		var touchesElement = new[] { "tap", "toggle", "check", "set", "drag" }.Contains(words.FirstOrDefault());
		var element = touchesElement && words.Length > 1 && int.TryParse(words[1], out var n) && n >= 1 && n <= _elements.Count ? _elements[n - 1] : null;
		if (element == null && touchesElement)
			_out.WriteLine("* no element " + words.ElementAtOrDefault(1) + " on the screen");
		else if (element is VisualElement v && !IsEnabled(v))
			_out.WriteLine("* [" + words[1] + "] is disabled");
		else
			switch (words.FirstOrDefault())
			{
				case "tap": Tap(element); break;
				case "toggle": ((Switch)element).IsToggled = !((Switch)element).IsToggled; break;
				case "check": ((CheckBox)element).IsChecked = !((CheckBox)element).IsChecked; break;
				case "set": Set(element, double.Parse(words[2], CultureInfo.InvariantCulture)); break;
				case "drag": Drag((View)element, double.Parse(words[2], CultureInfo.InvariantCulture), double.Parse(words[3], CultureInfo.InvariantCulture)); break;
				case "back": if (Settings.ScreenShown != null) Settings.Close(); else Activity.OnBackPressed(); break;
				case "lift": _out.WriteLine("* significant motion: " + SensorManager.Default.Trigger(SensorType.SignificantMotion) + " listener(s)"); break;
				case "allow": case "deny": if (Settings.ScreenShown != null) Settings.Answer(words[0] == "allow"); break;
				case "lock": Lock(); break;
				case "wait": MainLoop.Pass(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture))); break;
				case "notify": case "dismiss":
					var heard = SystemServer.Notify(string.Join(" ", words.Skip(1)), words[0] == "notify");
					_out.WriteLine("* notification " + (words[0] == "notify" ? "posted" : "removed") + ": " + heard + " listener(s)");
					break;
				default: _out.WriteLine("* unknown input: " + command); break;
			}
		return Show();
	}

	/// <summary>The number of the first line of the screen that holds TEXT.</summary>
	public int Find(string text) =>
		Screen.Split('\n').Where(l => l.Contains(text) && l.StartsWith("[")).Select(l => int.Parse(l.Substring(1, l.IndexOf(']') - 1))).First();

	/// <summary>The screen turns off: the activity on it pauses and the screen-off broadcast goes out; an activity
	/// that the app starts from there shows in place of the one before.</summary>
	void Lock()
	{
		var before = Activity;
		if (before.IsResumed)
			before.PerformPause();
		_out.WriteLine("* screen off: " + SystemServer.Broadcast(new Intent(Intent.ActionScreenOff)) + " receiver(s)");
		_screenOff = Activity == before;
	}

	void Tap(Element element)
	{
		if (element is Button button)
			button.SendClicked();
		else if (element is AnimationView animation && animation.Command != null)
			animation.Click();
		else
			foreach (var tap in ((View)element).GestureRecognizers.OfType<TapGestureRecognizer>())
				tap.SendTapped((View)element);
	}

	void Set(Element element, double value)
	{
		if (element is Stepper stepper)
		{
			stepper.Value = value;
			return;
		}
		var slider = (ISliderController)element;
		slider.SendDragStarted();
		Note();
		((Slider)element).Value = value;
		slider.SendDragCompleted();
	}

	void Drag(View view, double dx, double dy)
	{
		foreach (IPanGestureController pan in view.GestureRecognizers.OfType<PanGestureRecognizer>())
		{
			pan.SendPanStarted(view, 1);
			pan.SendPan(view, dx, dy, 1);
			pan.SendPanCompleted(view, 1);
		}
	}

	static bool IsEnabled(VisualElement element) =>
		element == null || element.IsEnabled && !element.InputTransparent && IsEnabled(element.Parent as VisualElement);

	/// <summary>Prints what the phone did since the last look: the window's state, a system screen, a finished activity.</summary>
	void Note()
	{
		var window = Activity.Window;
		var brightness = window.Attributes.ScreenBrightness;
		var status = "Window: brightness " + (brightness < 0 ? "system" : brightness.ToString("0.00", CultureInfo.InvariantCulture))
			+ " | full screen " + ((window.Flags & WindowManagerFlags.Fullscreen) != 0 ? "on" : "off")
			+ " | navigation bar " + (((SystemUiFlags)window.DecorView.SystemUiVisibility & SystemUiFlags.HideNavigation) != 0 ? "hidden" : "shown");
		if (Settings.ScreenShown != null)
			status += "\nSystem screen: " + Settings.ScreenShown.Action + " lists " + (Settings.ScreenEntry ?? "nothing of the app") + " (allow / deny / back)";
		if (Activity.IsFinishing)
			status += "\n" + Activity.GetType().Name + " finished: the home screen shows";
		if (status != _status)
			_out.WriteLine("* " + status.Replace("\n", "\n* "));
		_status = status;
	}

	string Show()
	{
		(Activity as FormsAppCompatActivity)?.ShowCurrentPage();
		Note();
		_elements.Clear();
		var screen = new StringBuilder(_status + "\n");
		var page = (Activity as FormsAppCompatActivity)?.CurrentPage ?? Pages(Activity.ContentView).FirstOrDefault();
		if (Activity.IsFinishing || Settings.ScreenShown != null || _screenOff)
			page = null;
		if (page == null)
			screen.AppendLine("(" + (_screenOff ? "screen off" : Activity.IsFinishing || Settings.ScreenShown != null ? "not shown" : "empty screen") + ")");
		// Only the top layer takes touches: the layers under a popup are shown without numbers.
		var layers = page == null ? new Page[0] : new[] { page }.Concat(PopupNavigation.Instance.PopupStack).ToArray();
		foreach (var shown in layers)
		{
			var content = shown is NavigationPage navigation ? navigation.CurrentPage : shown;
			screen.AppendLine("== " + content.GetType().Name + " ==");
			Render(shown);
			shown.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize));
			Write(content, screen, shown == layers.Last());
		}
		Screen = screen.ToString();
		_out.Write(Screen);
		return Screen;
	}

	/// <summary>Each element gets its place on the screen, as a renderer gives it a native view.</summary>
	static void Render(Element element)
	{
		if (element is VisualElement visual)
			visual.IsPlatformEnabled = true;
		foreach (var child in ((IElementController)element).LogicalChildren)
			Render(child);
	}

	static IEnumerable<Page> Pages(Android.Views.View view) =>
		view is PageView p ? new[] { p.Page } : view is ViewGroup g ? g.Children.SelectMany(Pages) : Enumerable.Empty<Page>();

	void Write(Element element, StringBuilder screen, bool numbered)
	{
		if (element is VisualElement visual && !visual.IsVisible)
			return;
		var line = Describe(element);
		if (line != null)
		{
			if (numbered)
				_elements.Add(element);
			var opacity = Opacity((VisualElement)element);
			if (opacity != 1)
				line += " opacity " + opacity.ToString("0.##", CultureInfo.InvariantCulture);
			screen.AppendLine((numbered ? "[" + _elements.Count + "] " : "    ") + line + (IsEnabled((VisualElement)element) ? "" : " (disabled)"));
		}
		foreach (var child in ((IElementController)element).LogicalChildren)
			Write(child, screen, numbered);
	}

	static string Describe(Element e)
	{
		switch (e)
		{
			case Label l: return "Label \"" + (l.FormattedText?.ToString() ?? l.Text)?.Replace("\n", " ") + "\"" + (l.TextColor.IsDefault ? "" : " " + l.TextColor.ToHex()) + Placed(l);
			case Button b: return "Button \"" + b.Text + "\"";
			case Switch s: return "Switch " + (s.IsToggled ? "on" : "off");
			case CheckBox c: return "CheckBox " + (c.IsChecked ? "checked" : "unchecked");
			case Slider s: return "Slider " + s.Value.ToString("0.##") + " (" + s.Minimum + " to " + s.Maximum + ")";
			case Stepper s: return "Stepper " + s.Value + " (" + s.Minimum + " to " + s.Maximum + ")";
			case BoxView b when b.HeightRequest > 2: return "BoxView " + (b.Color.IsDefault ? b.BackgroundColor : b.Color).ToHex()
				+ (b.Rotation != 0 ? " rotated " + b.Rotation.ToString("0.#", CultureInfo.InvariantCulture) + "°" : "") + Placed(b);
			case Frame frame when !frame.BorderColor.IsDefault && frame.GestureRecognizers.Count == 0: return "Frame border " + frame.BorderColor.ToHex() + Placed(frame);
			case AnimationView a: return "Animation " + Path.GetFileName(a.Animation) + (a.AnimationJson != null ? " (loaded)" : "") + Where(a);
			case SvgCachedImage i: return "Image " + (i.Source as UriImageSource)?.Uri.OriginalString + (i.Svg != null ? " (loaded)" : "") + Where(i);
			case View v when v.GestureRecognizers.Count > 0: return v.GetType().Name + (v is Frame f && !f.BorderColor.IsDefault ? " border " + f.BorderColor.ToHex() : "") + " (tap)";
			default: return null;
		}
	}

	/// <summary>Where a view that the app put at a place of its own (in an AbsoluteLayout, or stacked in a layout there) is.</summary>
	static string Placed(View v) => IsPlaced(v) ? Where(v) : "";

	static bool IsPlaced(Element e) => e.Parent is AbsoluteLayout || e.Parent is StackLayout && IsPlaced(e.Parent);

	/// <summary>How opaque an element shows: its own opacity times its containers'.</summary>
	static double Opacity(VisualElement e) => e.Opacity * (e.Parent is VisualElement parent ? Opacity(parent) : 1);

	static string Where(View v)
	{
		var (x, y) = v.GetScreenCoordinates();
		return " at " + Math.Round(x) + "," + Math.Round(y) + " size " + Math.Round(v.Width) + "x" + Math.Round(v.Height);
	}
}
