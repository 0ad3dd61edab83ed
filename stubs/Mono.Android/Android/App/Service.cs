// Stand-in for Android's services, broadcasts and notifications (Mono.Android; no Android here): the services that the app
// declares, the receivers that it registers, and the system side that starts activities, connects services, sends
// broadcasts and keeps the notifications that other apps post.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Provider;
using Android.Service.Notification;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Permission { get; set; }
	}

	/// <summary>A service of the app that the system binds, once the user enabled it.</summary>
	public abstract class Service : Context
	{
		internal abstract void Connect();
	}

	/// <summary>The system side of the phone: the installed app, the activity on the screen, the connected services,
	/// the receivers that the app registered and the notifications posted.</summary>
	public static class SystemServer
	{
		static readonly List<Service> Connected = new List<Service>();
		static readonly List<StatusBarNotification> Posted = new List<StatusBarNotification>();
		static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
		static Assembly _app;

		/// <summary>The activity on the screen.</summary>
		public static Activity Foreground { get; private set; }

		/// <summary>The phone starts with APP installed and no notifications, and connects its services that are enabled.</summary>
		public static void Boot(Assembly app)
		{
			_app = app;
			Foreground = null;
			Connected.Clear();
			Receivers.Clear();
			Posted.Clear();
			ConnectServices();
		}

		/// <summary>The app's services that the system binds for ACTION, declared with the PERMISSION that it needs.</summary>
		internal static IEnumerable<Type> Declared(string action, string permission) =>
			_app.GetTypes().Where(t => t.GetCustomAttribute<ServiceAttribute>()?.Permission == permission
				&& t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));

		internal static string ComponentName(Type type) => Application.Context.PackageName + "/" + type.FullName;

		/// <summary>Creates the intent's activity and shows it in place of the one before.</summary>
		public static void Launch(Intent intent)
		{
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Foreground = activity;
			activity.PerformCreate(null);
		}

		/// <summary>Connects each enabled service of the app (accessibility, notification listener), and drops a disabled
		/// one with its receivers.</summary>
		internal static void ConnectServices()
		{
			foreach (var (key, action, permission) in Settings.BoundServices)
			foreach (var type in Declared(action, permission))
			{
				var enabled = Settings.Contains(key, ComponentName(type));
				var service = Connected.FirstOrDefault(s => s.GetType() == type);
				if (enabled && service == null)
				{
					Connected.Add(service = (Service)Activator.CreateInstance(type));
					service.Connect();
				}
				else if (!enabled && service != null)
				{
					Connected.Remove(service);
					Receivers.RemoveAll(r => r.Context == service);
				}
			}
		}

		internal static void Register(Context context, BroadcastReceiver receiver, IntentFilter filter) => Receivers.Add((context, receiver, filter));

		/// <summary>Sends INTENT to each receiver registered for its action, and tells how many it reached.</summary>
		public static int Broadcast(Intent intent)
		{
			var reached = Receivers.Where(r => r.Filter.Action == intent.Action).ToList();
			reached.ForEach(r => r.Receiver.OnReceive(r.Context, intent));
			return reached.Count;
		}

		/// <summary>Another app posts a notification with TITLE, or removes the one with it; each connected notification
		/// listener hears of it. Tells how many heard.</summary>
		public static int Notify(string title, bool post)
		{
			var notification = post ? new StatusBarNotification(title) : Posted.FirstOrDefault(n => n.Notification.Extras.GetCharSequence(Notification.ExtraTitle) == title);
			if (notification == null)
				return 0;
			if (post)
				Posted.Add(notification);
			else
				Posted.Remove(notification);
			var listeners = Connected.OfType<NotificationListenerService>().ToList();
			foreach (var listener in listeners)
				if (post)
					listener.OnNotificationPosted(notification);
				else
					listener.OnNotificationRemoved(notification);
			return listeners.Count;
		}

		/// <summary>The notifications still posted, for a connected listener only.</summary>
		internal static StatusBarNotification[] Active(Service listener) => Connected.Contains(listener) ? Posted.ToArray() : new StatusBarNotification[0];
	}

	public class Notification : Java.Lang.Object
	{
		public const string ExtraTitle = "android.title";

		public OS.Bundle Extras { get; } = new OS.Bundle();
	}
}

namespace Android.Content
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter(string action) { Action = action; }
		public string Action { get; }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}
}

namespace Android.AccessibilityServices
{
	public abstract class AccessibilityService : App.Service
	{
		protected virtual void OnServiceConnected() { }
		public abstract void OnAccessibilityEvent(Views.Accessibility.AccessibilityEvent e);
		public abstract void OnInterrupt();

		internal override void Connect() => OnServiceConnected();
	}
}

namespace Android.Views.Accessibility
{
	public class AccessibilityEvent : Java.Lang.Object { }
}

namespace Android.Service.Notification
{
	public abstract class NotificationListenerService : App.Service
	{
		public virtual void OnListenerConnected() { }
		public virtual void OnNotificationPosted(StatusBarNotification sbn) { }
		public virtual void OnNotificationRemoved(StatusBarNotification sbn) { }
		public StatusBarNotification[] GetActiveNotifications() => App.SystemServer.Active(this);

		internal override void Connect() => OnListenerConnected();
	}

	public class StatusBarNotification : Java.Lang.Object
	{
		internal StatusBarNotification(string title) { Notification.Extras.PutString(App.Notification.ExtraTitle, title); }

		public App.Notification Notification { get; } = new App.Notification();
	}
}
