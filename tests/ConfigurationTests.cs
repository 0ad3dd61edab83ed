using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

public class ConfigurationTests : PhoneTest
{
	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart()
	{
		StartGranted();
		Do("toggle", "Notification Light Enabled", 1);
		Do("toggle", "Only show when there are notifications", 1);
		Do("set", "Stepper", 0, "20");
		Do("toggle", "Wake On Lift", 1);
		Do("toggle", "Randomize Position", 1);
		Do("check", "CheckBox");
		Tap("\"Clock\"");

		Start();
		Assert.EndsWith("Switch on", Line("Notification Light Enabled", 1));
		Assert.Contains("Hide AOD After  20 seconds", Phone.Screen);
		Assert.EndsWith("Switch on", Line("Wake On Lift", 1));
		Assert.EndsWith("Switch on", Line("Randomize Position", 1));
		Assert.EndsWith("CheckBox checked", Line("\"Notification Light\"", -1));
		Assert.EndsWith("CheckBox unchecked", Line("\"Clock\"", -1));
	}

	[Fact]
	public void HidingOffAlsoTurnsWakeOnLiftOff()
	{
		StartGranted();
		Do("toggle", "Only show when there are notifications", 1);
		Do("toggle", "Wake On Lift", 1);
		Do("toggle", "Only show when there are notifications", 1);
		Assert.EndsWith("Switch off opacity 0.5 (disabled)", Line("Wake On Lift", 1));
		// Turning hiding off also saves Wake On Lift as off, not only disables its switch.
		Assert.Equal("False", Saved("WakeOnLift"));
	}

	[Fact]
	public void BrightnessIsPreviewedWhileDraggedAndSavedAsAFraction()
	{
		StartGranted();
		var screen = Do("set", "Slider", 0, "60");
		// While the slider is dragged, the window takes a preview brightness. After release it is
		// the system value again, and 60 is saved as 0.6.
		Assert.Contains("* Window: brightness 0.30", Output.ToString());
		Assert.Contains("Window: brightness system", screen);
		Assert.Equal("0.6", Saved("DimScreenTo"));
		Start();
		Assert.Contains("Slider 60 (25 to 100)", Phone.Screen);
	}

	[Fact]
	public void TheColourPickedBecomesTheTextColour()
	{
		StartGranted();
		Do("tap", "Text Color", 1);
		Do("set", "Red", 1, "0");
		Do("set", "Green", 1, "128");
		// #FF0080FF is alpha FF, red 0, green 128 (0x80) and blue 255.
		Assert.Contains("[1] BoxView #FF0080FF", Do("set", "Blue", 1, "255"));
		Tap("Done");
		Assert.Equal("#FF0080FF", Saved("TextColor"));
		Start();
		Assert.EndsWith("BoxView #FF0080FF", Line("Text Color", 1));
	}

	[Fact]
	public void TheFingerprintImageIsDraggedAndItsPlaceSaved()
	{
		StartGranted();
		Do("toggle", "On-screen Fingerprint Image", 1);
		var screen = Tap("Align Fingerprint Image");
		Assert.Contains("Window: brightness system | full screen on | navigation bar hidden", screen);
		Assert.Contains("Image resource://xfNotifications.Images.fingerprint.svg (loaded) at 186,386", screen);
		Do("drag", "Image", 0, "30 -40");
		Assert.Equal("30", Saved("FingerprintX"));
		Assert.Equal("-40", Saved("FingerprintY"));
		screen = Tap("Done");
		Assert.Contains("full screen off | navigation bar shown", screen);
		Assert.Contains("== MainPage ==", screen);
		// 186+30 and 386-40: the saved offset moves the image by the drag.
		Assert.Contains("(loaded) at 216,346", Tap("Align Fingerprint Image"));

		// Elsewhere than on Android a pan's total counts from where the image was when the drag began.
		Device.PlatformServices = OtherPlatform.Around(Device.PlatformServices);
		// From the saved 30,-40, another drag of 10,10 gives 40,-30.
		Do("drag", "Image", 0, "10 10");
		Assert.Equal("40", Saved("FingerprintX"));
		Assert.Equal("-30", Saved("FingerprintY"));
	}

	/// <summary>The phone's platform services, telling the app that it runs on iOS.</summary>
	public class OtherPlatform : DispatchProxy
	{
		IPlatformServices _phone;

		public static IPlatformServices Around(IPlatformServices phone)
		{
			var services = Create<IPlatformServices, OtherPlatform>();
			((OtherPlatform)(object)services)._phone = phone;
			return services;
		}

		/// <summary>
		/// Only the RuntimePlatform getter is changed, and every other member goes to the phone's
		/// services.
		/// </summary>
		protected override object Invoke(MethodInfo method, object[] args) =>
			method.Name == "get_RuntimePlatform" ? Device.iOS : method.Invoke(_phone, args);
	}
}
