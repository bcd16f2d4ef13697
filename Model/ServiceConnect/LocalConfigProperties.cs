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
    }
}
