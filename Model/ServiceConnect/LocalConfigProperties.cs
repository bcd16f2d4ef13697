using System.Configuration;

namespace Model.ServiceConnect
{
    /// <summary>
    /// This workstation's own settings, from appSettings in the program's config file.
    /// </summary>
    public static class LocalConfigProperties
    {
        public static string GetLocalSettingBreakfastIsActived()
        {
            return ConfigurationManager.AppSettings["BreakfastIsActived"];
        }

        /// <summary>
        /// The ID-card reader's library file (key IdReaderType), e.g. Devices.dll for the
        /// stand-in reader; "" = no reader on this workstation.
        /// </summary>
        public static string GetLocalSettingIdReaderType()
        {
            return Setting("IdReaderType", "");
        }

        /// <summary>
        /// "1" when the door-lock card encoder is in use (key LockerIsActived).
        /// </summary>
        public static string GetLocalSettingLockerIsActived()
        {
            return Setting("LockerIsActived", "0");
        }

        /// <summary>
        /// The folder the police system shares its room records in (key PoliceShareFolder);
        /// a relative path is taken beside the program; "" = no police share.
        /// </summary>
        public static string GetLocalSettingPoliceShareFolder()
        {
            return Setting("PoliceShareFolder", "");
        }

        private static string Setting(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value == null ? defaultValue : value.Trim();
        }
    }
}
