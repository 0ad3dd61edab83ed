/*
 * Sensor trigger listener that, when fired, finishes the main activity and removes its task.
 */
using Android.App;
using Android.Hardware;

namespace xfNotifications.Droid {
    public class xfNTriggerEvent : TriggerEventListener {

        public override void OnTrigger(TriggerEvent e) {
            MainActivity.Instance.FinishAndRemoveTask();
        }
    }
}
