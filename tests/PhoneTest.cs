using System;
using System.IO;
using System.Linq;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new phone (its own data folder) that a test starts and touches as a user would.</summary>
public abstract class PhoneTest
{
	protected readonly StringWriter Output = new StringWriter();
	protected readonly Phone Phone;

	protected PhoneTest()
	{
		Environment.SetEnvironmentVariable("PHONE_DATA", Path.Combine(Path.GetTempPath(), "phone-tests", Guid.NewGuid().ToString("N")));
		Phone = new Phone(Output);
	}

	protected string Start(string activity = null, params string[] extras) => Phone.Start(activity, extras);

	/// <summary>Does COMMAND on the first element whose line holds TEXT, or on the OFFSET-th element after it.</summary>
	protected string Do(string command, string text, int offset = 0, string arguments = "") =>
		Phone.Do(command + " " + (Phone.Find(text) + offset) + " " + arguments);

	protected string Tap(string text) => Do("tap", text);

	/// <summary>The screen line of the first element that holds TEXT, or of the OFFSET-th element after it.</summary>
	protected string Line(string text, int offset = 0)
	{
		var number = "[" + (Phone.Find(text) + offset) + "]";
		return Phone.Screen.Split('\n').First(l => l.StartsWith(number));
	}

	protected static string Saved(string key) => Preferences.Get(key, (string)null);

	/// <summary>Starts a new phone and grants the four permissions on the permissions screen, then continues.</summary>
	protected string StartGranted()
	{
		Start();
		foreach (var row in new[] { "Notification Access", "Ignore Battery Optimization", "Draw Over Other Apps" })
		{
			Do("tap", row, 2);
			Phone.Do("allow");
			Phone.Do("back");
		}
		Do("tap", "Accessibility Service", 2);
		Tap("Approve");
		Phone.Do("allow");
		Phone.Do("back");
		return Tap("Continue");
	}
}
