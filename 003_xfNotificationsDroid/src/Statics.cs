namespace xfNotifications.Droid {
    public static class Statics {
        static NotificationLockScreen _nls;

        /// <summary>
        /// The lock screen page, made on first use, once Forms has been initialized.
        /// </summary>
        public static NotificationLockScreen nls => _nls ?? (_nls = new NotificationLockScreen());
    }
}
