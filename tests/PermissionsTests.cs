using Xunit;

public class PermissionsTests : PhoneTest
{
	[Fact]
	public void NewPhoneShowsPermissionsAndGrantedPhoneShowsConfiguration()
	{
		// Without grants the app opens on the permissions page. After StartGranted, the grants
		// persist for a plain Start.
		Assert.Contains("== SettingsPage ==", Start());
		Assert.Contains("== MainPage ==", StartGranted());
		Assert.Contains("== MainPage ==", Start());
		// The startup location shows no elements.
		Assert.DoesNotContain("[1]", Start("MainActivity", "location=startup"));
	}

	[Fact]
	public void GrantOpensTheSystemScreenAndTheSwitchFollowsTheAnswer()
	{
		Start();
		var screen = Do("tap", "Draw Over Other Apps", 2);
		Assert.Contains("System screen: android.settings.action.MANAGE_OVERLAY_PERMISSION lists com.xfnotifications.aod", screen);
		Phone.Do("deny");
		Phone.Do("back");
		// The switch is disabled and follows only the answer given on the system screen.
		Assert.EndsWith("Switch off (disabled)", Line("Draw Over Other Apps", 1));

		Do("tap", "Draw Over Other Apps", 2);
		Phone.Do("allow");
		Assert.Contains("== SettingsPage ==", Phone.Do("back"));
		Assert.EndsWith("Switch on (disabled)", Line("Draw Over Other Apps", 1));
	}

	[Fact]
	public void AccessibilityAsksConsentFirst()
	{
		Start();
		Do("tap", "Accessibility Service", 2);
		Assert.Contains("System screen: android.settings.ACCESSIBILITY_SETTINGS", Tap("Approve"));
		Phone.Do("back");

		Do("tap", "Accessibility Service", 2);
		// Denying consent shows the message and never opens the system screen. OK then closes the
		// message.
		var screen = Tap("Deny");
		Assert.Contains("We cannot continue if permission is not approved.", screen);
		Assert.DoesNotContain("System screen", screen);
		Assert.DoesNotContain("== CustomDisplayAlertMessage ==", Tap("OK"));
	}

	[Fact]
	public void ContinueWithAPermissionMissingShowsTheAlert()
	{
		Start();
		Do("tap", "Notification Access", 2);
		Phone.Do("allow");
		Phone.Do("back");
		// With only notification access granted, Continue is refused.
		var screen = Tap("Continue");
		Assert.Contains("== CustomDisplayAlertPopup ==", screen);
		Assert.Contains("Please make sure all permissions have been granted.", screen);
		screen = Tap("OK");
		Assert.DoesNotContain("CustomDisplayAlertPopup", screen);
		Assert.Contains("== SettingsPage ==", screen);
	}

	[Fact]
	public void BackClosesThePopupThenThePageThenTheActivity()
	{
		StartGranted();
		Tap("Customize Notification Light");
		Assert.Contains("== ColorPickerPopup ==", Do("tap", "Light Color", 1));
		Assert.DoesNotContain("ColorPickerPopup", Phone.Do("back"));
		Assert.Contains("== PositionAndSizePage ==", Tap("Set"));
		Assert.Contains("== NotificationLightSettingsPage ==", Phone.Do("back"));
		Assert.Contains("== MainPage ==", Phone.Do("back"));
		Assert.Contains("MainActivity finished", Phone.Do("back"));
	}
}
