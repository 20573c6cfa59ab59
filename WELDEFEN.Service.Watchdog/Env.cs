namespace WELDEFEN.Service.Watchdog
{
    /// <summary>
    /// Holds startup settings shared process-wide; both values start null until assigned.
    /// </summary>
    internal static class Env
    {
        /// <summary>
        /// Gets or sets startup application name.
        /// </summary>
        internal static string StartupAppName { get; set; }

        /// <summary>
        /// Gets or sets startup application location.
        /// </summary>
        internal static string StartupAppLocation { get; set; }
    }
}
