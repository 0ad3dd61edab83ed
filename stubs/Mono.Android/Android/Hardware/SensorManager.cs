// Stand-in for Android's sensors (Mono.Android; no Android here): trigger sensors that the phone stand-in fires.
using System.Collections.Generic;
using System.Linq;

namespace Android.Hardware
{
	public enum SensorType { SignificantMotion = 17 }

	public class Sensor : Java.Lang.Object
	{
		public SensorType Type { get; set; }
	}

	public class TriggerEvent : Java.Lang.Object
	{
		public Sensor Sensor { get; set; }
	}

	public abstract class TriggerEventListener : Java.Lang.Object
	{
		public abstract void OnTrigger(TriggerEvent e);
	}

	public class SensorManager : Java.Lang.Object
	{
		readonly List<(TriggerEventListener Listener, Sensor Sensor)> _requests = new List<(TriggerEventListener, Sensor)>();

		/// <summary>The phone's sensor service; a new phone starts with a new one.</summary>
		public static SensorManager Default { get; set; } = new SensorManager();

		public Sensor GetDefaultSensor(SensorType type) => new Sensor { Type = type };

		public bool RequestTriggerSensor(TriggerEventListener listener, Sensor sensor)
		{
			_requests.Add((listener, sensor));
			return true;
		}

		/// <summary>The sensor fires: each listener waiting on it is called once and then disarmed.</summary>
		public int Trigger(SensorType type)
		{
			var fired = _requests.Where(r => r.Sensor.Type == type).ToList();
			_requests.RemoveAll(fired.Contains);
			fired.ForEach(r => r.Listener.OnTrigger(new TriggerEvent { Sensor = r.Sensor }));
			return fired.Count;
		}
	}
}
