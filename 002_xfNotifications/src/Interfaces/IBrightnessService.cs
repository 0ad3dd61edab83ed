namespace xfNotifications.Interfaces
{
    /// <summary>
    /// Sets the screen brightness from 0 to 1; -1 gives it back to the system.
    /// </summary>
    public interface IBrightnessService
    {
        void SetBrightness(float brightness);
    }
}
