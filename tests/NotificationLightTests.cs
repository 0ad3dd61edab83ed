using System.Linq;
using Xunit;

public class NotificationLightTests : PhoneTest
{
	[Fact]
	public void LightSettingsAndTheChosenStyleAreSavedAndReadBack()
	{
		StartGranted();
		var screen = Tap("Customize Notification Light");
		// All 14 styles load, and exactly one has the #FF0094CC border that marks the chosen
		// style. Offset -1 reads the Frame line just above each animation.
		Assert.Equal(14, screen.Split('\n').Count(l => l.Contains("Animation notification_circle") && l.Contains("(loaded)")));
		Assert.Equal(1, screen.Split('\n').Count(l => l.Contains("border #FF0094CC")));
		Assert.EndsWith("Frame border #FF0094CC (tap)", Line("circle_default.json", -1));

		Do("tap", "notification_circle_waves.json", -1);
		Do("toggle", "Light Enabled", 1);
		Do("tap", "Charging Light Color", 1);
		// Only green is set, so the red FF and blue 00 in #FFFFFF00 come from the color already
		// there.
		Do("set", "Green", 1, "255");
		Tap("Done");

		// Start again so the checks read the values back from preferences rather than from the
		// open page.
		Start();
		screen = Tap("Customize Notification Light");
		Assert.Equal(1, screen.Split('\n').Count(l => l.Contains("border #FF0094CC")));
		Assert.EndsWith("Frame border #FF0094CC (tap)", Line("circle_waves.json", -1));
		Assert.EndsWith("Switch off", Line("Light Enabled", 1));
		Assert.EndsWith("BoxView #FFFFFF00", Line("Charging Light Color", 1));
		Assert.Equal("#FFFFFF00", Saved("ChargingLightColor"));
	}

	[Fact]
	public void TappingTheAnimationOrTheNameChoosesItsStyle()
	{
		StartGranted();
		Tap("Customize Notification Light");
		Tap("notification_circle_rings.json");
		Assert.Equal("NotificationLightStyles/notification_circle_rings.json", Saved("NotificationLightStyle"));
		// Choosing another style takes the border off the previous one.
		Assert.EndsWith("Frame (tap)", Line("circle_default.json", -1));

		Tap("\"circle waves\"");
		Assert.Equal("NotificationLightStyles/notification_circle_waves.json", Saved("NotificationLightStyle"));
		Assert.EndsWith("Frame border #FF0094CC (tap)", Line("circle_waves.json", -1));
	}

	[Fact]
	public void PositionAndSizeAreSavedOnDoneWithTheNavigationBarHiddenMeanwhile()
	{
		StartGranted();
		Tap("Customize Notification Light");
		var screen = Tap("Set");
		Assert.Contains("navigation bar hidden", screen);
		Assert.Contains("[1] Animation notification_circle_default.json (loaded) at 10,5 size 35x35", screen);
		// 376 is 411 less the default size of 35 shown above.
		Assert.EndsWith("(0 to 376)", Line("Horizontal Position", 1));
		Do("set", "Horizontal Position", 1, "100");
		Do("set", "Vertical Position", 1, "80");
		screen = Do("set", "Size", 1, "60");
		Assert.Contains("[1] Animation notification_circle_default.json (loaded) at 100,30 size 60x60", screen);
		// Nothing is saved until Done.
		Assert.Null(Saved("HorizontalPosition"));

		screen = Tap("Done");
		Assert.Contains("== NotificationLightSettingsPage ==", screen);
		Assert.Contains("navigation bar shown", screen);
		// Select(Saved) keeps the key order, so each key pairs with its expected value.
		Assert.Equal(new[] { "100", "80", "60" }, new[] { "HorizontalPosition", "SliderVerticalValue", "NotificationLightSize" }.Select(Saved));
	}

	[Fact]
	public void ClockSwitchesAreSavedAndReadBack()
	{
		StartGranted();
		Tap("Customize Clock");
		Do("toggle", "Show Clock", 1);
		Do("toggle", "Show Analog Clock", 1);
		Start();
		Tap("Customize Clock");
		Assert.EndsWith("Switch off", Line("Show Clock", 1));
		Assert.EndsWith("Switch on", Line("Show Analog Clock", 1));
	}
}
