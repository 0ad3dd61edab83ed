using Xamarin.Essentials;
using Xunit;

public class LockScreenTests : PhoneTest
{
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
		Assert.Matches(@"\[1\] Label ""\d+:\d\d( [AP]M)?"" #FF00FF00", screen);
		Assert.Contains("[2] Animation notification_circle_pulse_2.json (loaded) at 120,40 size 50x50", screen);
		Assert.Contains("[3] Image resource://xfNotifications.Images.fingerprint.svg (loaded) at 196,386", screen);
	}

	[Fact]
	public void TheClockAndTheLightStayOffWhenTurnedOff()
	{
		Choose(clock: false, light: false, wakeOnLift: false);
		var screen = Start("MainActivity", "location=notifications");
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
}
