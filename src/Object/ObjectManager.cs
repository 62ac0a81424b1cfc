/*
 * Reads the supported languages as a comma-separated setting from the application configuration.
 */
using System.Configuration;

namespace Home.Object;

public static class ObjectManager
{
    public static string[] SupportedLanguages
    {
        get { return ConfigurationManager.AppSettings["SupportedLanguages"].Split(','); }
    }
}
