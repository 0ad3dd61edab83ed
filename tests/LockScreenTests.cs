using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xunit;

public class LockScreenTests : PhoneTest
{
	/// <summary>
	/// Sets every preference the lock screen reads, so each test's expectations rest on its own
	/// values rather than on an earlier test's.
	/// </summary>
	static void Choose(bool clock, bool light, bool wakeOnLift)
	{
		Preferences.Set("IsClockEnabled", clock);
		Preferences.Set("TextColor", "#FF00FF00");
		Preferences.Set("IsEnabled", light);
		Preferences.Set("NotificationLightStyle", "NotificationLightStyles/notification_circle_pulse_2.json");
		Preferences.Set("HorizontalPosition", 120);
		Preferences.Set("SliderVerticalValue", 90);
		Preferences.Set("NotificationLightSize", 50);
		Preferences.Set("EnableOnScreenFingerPrintImage", true);
		Preferences.Set("FingerprintX", 10d);
		Preferences.Set("WakeOnLift", wakeOnLift);
	}

	[Fact]
	public void TheLockScreenShowsWhatTheSettingsChose()
	{
		Choose(clock: true, light: true, wakeOnLift: false);
		var screen = Start("MainActivity", "location=notifications");
		Assert.Contains("== NotificationLockScreen ==", screen);
		// The 12-hour clock allows a one-digit hour, while the 24-hour check below needs two
		// digits.
		Assert.Matches(@"\[1\] Label ""\d{1,2}:\d\d [AP]M"" #FF00FF00", screen);
		// The expected y of 40 is SliderVerticalValue 90 less 50. NotificationLightTests shows the
		// same offset, with 80 giving 30.
		Assert.Contains("[2] Animation notification_circle_pulse_2.json (loaded) at 120,40 size 50x50", screen);
		Assert.Contains("[3] Image resource://xfNotifications.Images.fingerprint.svg (loaded) at 196,386", screen);
	}

	[Fact]
	public void TheClockAndTheLightStayOffWhenTurnedOff()
	{
		Choose(clock: false, light: false, wakeOnLift: false);
		var screen = Start("MainActivity", "location=notifications");
		// With the clock and the light off, the fingerprint image moves up to element [1].
		Assert.DoesNotContain("Label", screen);
		Assert.DoesNotContain("Animation", screen);
		Assert.Contains("[1] Image", screen);
	}

	[Fact]
	public void LiftingThePhoneClosesTheLockScreenOnlyWithWakeOnLift()
	{
		Choose(clock: true, light: true, wakeOnLift: false);
		Start("MainActivity", "location=notifications");
		Assert.Contains("== NotificationLockScreen ==", Phone.Do("lift"));

		// Choose again before the second Start so the new WakeOnLift value is in place when the
		// screen is built.
		Choose(clock: true, light: true, wakeOnLift: true);
		Start("MainActivity", "location=notifications");
		Assert.Contains("MainActivity finished", Phone.Do("lift"));
	}

	[Fact]
	public void LockScreenActivityShowsTheLockScreenAsAFragment()
	{
		Choose(clock: true, light: true, wakeOnLift: false);
		Assert.Contains("[2] Animation notification_circle_pulse_2.json (loaded)", Start("LockScreenActivity"));
		Assert.Contains("(empty screen)", Start("ActivityLight"));
	}

	/// <summary>The angle of the hand on the screen line of the OFFSET-th BoxView.</summary>
	double Angle(int offset)
	{
		// A hand line without "rotated" reads as 0 degrees. The invariant culture keeps "." as the
		// decimal point on any test machine.
		var rotated = Regex.Match(Line("BoxView", offset), @"rotated ([\d.]+)°");
		return rotated.Success ? double.Parse(rotated.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
	}

	/// <summary>
	/// Clockwise degrees from `from` to `to`, in [0, 360) for inputs in that range. The +360 keeps
	/// C#'s % from returning a negative, so 350 to 10 gives 20.
	/// </summary>
	static double Turn(double from, double to) => (to - from + 360) % 360;

	[Fact]
	public void TheClockIsAnAnalogFaceOrTwentyFourHourTimeKeptCurrent()
	{
		Choose(clock: true, light: false, wakeOnLift: false);
		Preferences.Set("IsClock24Hour", true);
		Assert.Matches(@"\[1\] Label ""\d\d:\d\d"" #FF00FF00", Start("MainActivity", "location=notifications"));

		Preferences.Set("IsClockAnalog", true);
		var screen = Start("MainActivity", "location=notifications");
		var now = DateTime.Now;
		Assert.Contains("[1] Frame border #FF00FF00", screen);
		Assert.DoesNotContain("Label", screen);
		// The hour hand moves 30 degrees per hour plus half a degree per minute, so 3:20 gives
		// 100. At 11:59 the expected angle is 359.5, and a hand at 0.2 still gives 0.7.
		Assert.InRange(Turn(now.Hour % 12 * 30 + now.Minute / 2.0, Angle(0)), 0, 1);
		var minuteHand = Angle(1);
		Phone.Do("wait 2");
		// The minute hand turns 0.1 degree per second, so the 2-second wait should move it about
		// 0.2. The lower bound proves that it moved.
		Assert.InRange(Turn(minuteHand, Angle(1)), 0.1, 0.5);
	}

	[Fact]
	public void ARandomPositionPutsTheWholeClockSomewhereElseOnTheScreenEachTime()
	{
		Choose(clock: true, light: false, wakeOnLift: false);
		Preferences.Set("RandomPosition", true);
		var places = new[] { 1, 2 }.Select(_ =>
		{
			Start("MainActivity", "location=notifications");
			// Skip(1) drops the whole match, leaving x, y, width and height in that order.
			var place = Regex.Match(Line("Label"), @"at (\d+),(\d+) size (\d+)x(\d+)").Groups.Cast<Group>().Skip(1).Select(g => int.Parse(g.Value)).ToArray();
			// The whole label must fit: x plus width stays within 411, and y plus height within
			// 823.
			Assert.InRange(place[0], 0, 411 - place[2]);
			Assert.InRange(place[1], 0, 823 - place[3]);
			return place[0] + "," + place[1];
		}).ToArray();
		Assert.NotEqual(places[0], places[1]);
	}

	[Fact]
	public void TheBrightnessDimsOnlyTheCheckedComponents()
	{
		Choose(clock: true, light: true, wakeOnLift: false);
		Preferences.Set("DimScreenTo", .4f);
		Preferences.Set("DimClock", true);
		Preferences.Set("DimNotificationLight", false);
		Start("MainActivity", "location=notifications");
		// DimScreenTo 0.4 reaches only the component whose Dim switch is on.
		Assert.EndsWith("opacity 0.4", Line("Label"));
		Assert.DoesNotContain("opacity", Line("Animation"));

		Preferences.Set("DimClock", false);
		Preferences.Set("DimNotificationLight", true);
		Start("MainActivity", "location=notifications");
		Assert.DoesNotContain("opacity", Line("Label"));
		Assert.EndsWith("opacity 0.4", Line("Animation"));
	}

	[Fact]
	public void LockingThePhoneShowsTheLockScreenOnceTheAccessibilityServiceIsEnabled()
	{
		// Without the grants, locking only turns the screen off.
		Start();
		var screen = Phone.Do("lock");
		Assert.Contains("(screen off)", screen);
		Assert.DoesNotContain("==", screen);

		StartGranted();
		Choose(clock: true, light: true, wakeOnLift: true);
		screen = Phone.Do("lock");
		// The service registers exactly one screen-off receiver.
		Assert.Contains("* screen off: 1 receiver(s)", Output.ToString());
		Assert.Contains("[2] Animation notification_circle_pulse_2.json (loaded) at 120,40 size 50x50", screen);
		Assert.Contains("MainActivity finished", Phone.Do("lift"));

		// A plain Start keeps the grants made by StartGranted, so locking still shows the lock
		// screen.
		Start();
		Assert.Contains("== NotificationLockScreen ==", Phone.Do("lock"));
	}
	[Fact]
	public void TheLockScreenListsTheNotificationsKeptCurrentAndDimmedAsChecked()
	{
		StartGranted();
		Preferences.Set("TextColor", "#FF00FF00");
		Preferences.Set("DimScreenTo", .4f);
		Preferences.Set("DimNotifications", true);
		Phone.Do("notify Mail from Ann");
		Phone.Do("lock");
		Assert.EndsWith("opacity 0.4", Line("Label \"Mail from Ann\" #FF00FF00"));
		// A notification posted while the phone is locked appears at once.
		Assert.Contains("Label \"Missed call\"", Phone.Do("notify Missed call"));
		var screen = Phone.Do("dismiss Mail from Ann");
		Assert.DoesNotContain("Mail from Ann", screen);
		Assert.Contains("Missed call", screen);

		Preferences.Set("DimNotifications", false);
		Start();
		Phone.Do("notify Build passed");
		Phone.Do("lock");
		Assert.DoesNotContain("opacity", Line("Build passed"));
	}

	[Fact]
	public void WithNoNotificationsTheContentHidesAfterTheSetSecondsOnlyWhenChosen()
	{
		StartGranted();
		Preferences.Set("HideWhenNoNotifications", true);
		// Content hides after 1 second with no notifications, and each "wait 2" outlasts that.
		Preferences.Set("HideAodAfter", 1);
		Preferences.Set("WakeOnLift", true);
		Assert.Contains("Label", Phone.Do("lock"));
		Assert.DoesNotContain("Label", Phone.Do("wait 2"));
		Assert.Contains("Label \"Ping\"", Phone.Do("notify Ping"));
		// Dismissing the last notification brings the content back and starts the wait anew.
		Assert.Contains("Label", Phone.Do("dismiss Ping"));
		Assert.DoesNotContain("Label", Phone.Do("wait 2"));
		Assert.Contains("MainActivity finished", Phone.Do("lift"));

		Preferences.Set("HideWhenNoNotifications", false);
		Preferences.Set("HideAodAfter", 0);
		Assert.Contains("Label", Start("MainActivity", "location=notifications"));
	}
}
