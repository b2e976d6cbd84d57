/*
 * Holds the monitor's user-scoped settings in one shared instance, Default, which the main window
 * reads on startup, on each refresh and after the settings dialog. Each property reads and writes
 * the base class's indexer under its own name and casts the stored object to its type. Defaults
 * are written as strings, and the settings infrastructure converts them to that type.
 */
using System.Configuration;
using System.Drawing;

namespace Jalberel.Bsap.DlmMonitor.Properties
{
    /// <summary>
    /// The user's settings of the DLM Monitor, kept between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access to its properties is synchronized across
        /// threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The string "LightYellow" becomes a Color through Color's type converter.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("LightYellow")]
        public Color RequestsColor
        {
            get { return (Color)this["RequestsColor"]; }
            set { this["RequestsColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("LightCyan")]
        public Color ResponsesColor
        {
            get { return (Color)this["ResponsesColor"]; }
            set { this["ResponsesColor"] = value; }
        }

        /// <summary>
        /// The live refresh interval in milliseconds.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1000")]
        public int RefreshRate
        {
            // ApplySettings assigns this to the Timer's Interval, which throws for values below 1.
            get { return (int)this["RefreshRate"]; }
            set { this["RefreshRate"] = value; }
        }

        /// <summary>
        /// RefreshMessageList walks back from the newest message until this many have passed the
        /// filter, so 0 lists nothing.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("500")]
        public int MaxDisplayedMessages
        {
            get { return (int)this["MaxDisplayedMessages"]; }
            set { this["MaxDisplayedMessages"] = value; }
        }

        /// <summary>
        /// This limit is passed to each BsapMessage.ReadLogFile call.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5000")]
        public int MaxReadMessages
        {
            get { return (int)this["MaxReadMessages"]; }
            set { this["MaxReadMessages"] = value; }
        }

        /// <summary>
        /// This only takes effect when the loaded log is an IP log.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool GroupByPacket
        {
            get { return (bool)this["GroupByPacket"]; }
            set { this["GroupByPacket"] = value; }
        }

        /// <summary>
        /// When this is off, the constructor clears FilteredTypes at startup and a filter change is
        /// not saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SaveFilters
        {
            get { return (bool)this["SaveFilters"]; }
            set { this["SaveFilters"] = value; }
        }

        /// <summary>
        /// The codes of the message types that the filter hides, separated by commas.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FilteredTypes
        {
            // Empty entries are dropped when the list is split, so "" hides no type.
            get { return (string)this["FilteredTypes"]; }
            set { this["FilteredTypes"] = value; }
        }
    }
}
